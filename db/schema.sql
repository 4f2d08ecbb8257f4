-- The POS database: the tables and columns that the POS and the KOT service read and write,
-- with a few sample rows to try the program. IDs are text; dates are 'yyyy/MM/dd' text.

-- One row. Flags are 'True' or 'False'; SysDate is the business date; Otp_Operation and
-- Otp_Mobile are stored encoded (Base64); WhatsApp_Url is the message gateway's address.
CREATE TABLE POS_Config (Add_Qty nvarchar(10), D_Popup nvarchar(10), B_BillMod nvarchar(10),
  Act_Agg nvarchar(10), Z_RestID nvarchar(50), S_RestID nvarchar(50), Z_POS nvarchar(20), S_POS nvarchar(20),
  Z_S nvarchar(20), S_S nvarchar(20), Otp_Auth nvarchar(10), Otp_Operation nvarchar(100), Otp_Mobile nvarchar(200),
  Branch_Name nvarchar(100), SysDate nvarchar(10), Report_Lock nvarchar(10), WhatsApp_Url nvarchar(200));

-- Outlets. A printer is a path: a shared printer's or port's name, or here a file, relative to
-- the program's folder.
CREATE TABLE POS_POS_MST (ID nvarchar(20), POS_DESC nvarchar(100), status nvarchar(1), Bill_Format int,
  KOT_Printer nvarchar(200), Bill_Printer nvarchar(200));
CREATE TABLE POS_SETTLEMENT_MST (ID nvarchar(20), SETT_DESC nvarchar(100));
CREATE TABLE POS_ITEM_MST (ID nvarchar(20), ITEM_desc nvarchar(100));
CREATE TABLE POS_ITEM_LINK (ITEM_CODE nvarchar(20), ZOMATO_ID nvarchar(50), SWIGGY_ID nvarchar(50));

CREATE TABLE POS_Print_Que (POS_CODE nvarchar(20), REF_No nvarchar(20), DT nvarchar(10), OB nvarchar(1), Flag nvarchar(1));

CREATE TABLE POS_Order_Trn (POSID nvarchar(20), DT nvarchar(10), Order_No nvarchar(20));
CREATE TABLE POS_Order_Trn_His (POSID nvarchar(20), DT nvarchar(10), Order_No nvarchar(20));
CREATE TABLE POS_Order_Item (POSID nvarchar(20), DT nvarchar(10), Order_No nvarchar(20), ITEM_CODE nvarchar(20), Qty float);

CREATE TABLE POS_Bill_Trn (POSID nvarchar(20), DT nvarchar(10), Bill_No nvarchar(20));
CREATE TABLE POS_Bill_Trn_His (POSID nvarchar(20), DT nvarchar(10), Bill_No nvarchar(20));
CREATE TABLE POS_Bill_Item (POSID nvarchar(20), DT nvarchar(10), Bill_No nvarchar(20), ITEM_CODE nvarchar(20),
  Qty float, Rate float, Amount float);
CREATE TABLE POS_Bill_Trn_Data (POSID nvarchar(20), DT nvarchar(10), Bill_No nvarchar(20), Total float);

-- Users and their rights: a right is a row with the user and three codes.
CREATE TABLE POS_USER_MST (ID nvarchar(20), User_Name nvarchar(50), Admin nvarchar(10));
CREATE TABLE POS_USER_RIGHTS (UID nvarchar(20), R_Menu nvarchar(10), R_Type nvarchar(10), R_Right nvarchar(10));

CREATE TABLE POS_Transaction_Log (Trn_Type nvarchar(20), Trn_Desc nvarchar(50), Old_Value nvarchar(100),
  Ref_No nvarchar(20), Mode nvarchar(1), Flag nvarchar(1), UID nvarchar(20), Machine nvarchar(50),
  DT nvarchar(10), TM nvarchar(8));

INSERT INTO POS_Config VALUES ('False', 'False', 'False', 'False', '', '', '', '', '', '', 'False',
  'MSMxIzE=', 'OTE5MDAwMDAwMDAxLDkxOTAwMDAwMDAwMg==', 'Main Branch', '2026/08/01', 'False', 'http://127.0.0.1:8081/');
INSERT INTO POS_POS_MST VALUES ('1', 'Dining Hall', 'A', 1, 'KOT_1.prn', 'BILL_1.prn'),
  ('2', 'Take Away', 'A', 1, 'KOT_2.prn', 'BILL_2.prn');
INSERT INTO POS_SETTLEMENT_MST VALUES ('1', 'Cash'), ('2', 'Online');
INSERT INTO POS_ITEM_MST VALUES ('101', 'Paneer Tikka'), ('102', 'Veg Biryani'), ('103', 'Masala Dosa');
INSERT INTO POS_ITEM_LINK VALUES ('101', 'Z101', 'S101');

INSERT INTO POS_Order_Trn VALUES ('1', '2026/08/01', '5');
INSERT INTO POS_Order_Trn_His VALUES ('1', '2026/07/31', '4');
INSERT INTO POS_Order_Item VALUES ('1', '2026/08/01', '5', '101', 2), ('1', '2026/08/01', '5', '102', 1),
  ('1', '2026/07/31', '4', '103', 1);

INSERT INTO POS_Bill_Trn VALUES ('1', '2026/08/01', '12');
INSERT INTO POS_Bill_Trn_His VALUES ('1', '2026/07/31', '11');
INSERT INTO POS_Bill_Item VALUES ('1', '2026/08/01', '12', '101', 2, 250, 500), ('1', '2026/08/01', '12', '102', 1, 300, 300),
  ('1', '2026/07/31', '11', '103', 1, 150, 150);
INSERT INTO POS_Bill_Trn_Data VALUES ('1', '2026/08/01', '12', 800), ('1', '2026/07/31', '11', 150);

INSERT INTO POS_USER_MST VALUES ('1', 'admin', 'True'), ('2', 'cashier', 'False');
