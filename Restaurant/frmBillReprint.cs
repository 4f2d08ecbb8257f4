/*
 * Lets a user pick an outlet, a date and a bill or kitchen-order number, then preview or print
 * that document again. The form's Text sets the mode: "KOT Reprint" or "Kitchen Reprint" works on
 * the order tables, and any other title works on the bill tables. Every handler checks Text
 * afresh. Load binds the outlet list and sets the date, then calls cboBillNo_Enter to fill the
 * number list, which reads both, so that order matters. The strPosCode field is shared:
 * cboBillNo_Enter and the Show and Print handlers set it, the help lookup reads it, and it is the
 * outlet passed on when the POS count is 1. Print in bill mode may demand a one-time code, and it
 * logs each reprint.
 */
using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.ComponentModel;
using System.Data;
using System.Windows.Forms;
using System.Data.SqlClient;
using System.Security.Cryptography;

using System.Linq;
using CyveVio;

namespace Restaurant
{
	public class frmBillReprint:System.Windows.Forms.Form
	{
		/// <summary>
		/// Outlet ID used when only one outlet is configured. In order mode cboBillNo_Enter sets it
		/// from the outlet list, and Show and Print replace it with the ID read back from
		/// POS_POS_MST.
		/// </summary>
		string strPosCode="";
		#region "windows"

		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.Label label2;
		private System.Windows.Forms.Label label3;
		private System.Windows.Forms.ComboBox cboPos;
		private System.Windows.Forms.DateTimePicker dtpDate;
		private System.Windows.Forms.ComboBox cboBillNo;
		private System.Windows.Forms.Button btnshow,btnPrint,btnclose;
        private Button btnBillHelp;
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;
		#endregion
		/// <summary>
		/// Only builds the controls. The caller must set Text to the wanted mode before Load runs,
		/// or label3 keeps its bill caption.
		/// </summary>
		public frmBillReprint()
		{
			InitializeComponent();
			
		}

		/// <summary>
		/// Closes at once, with no confirmation, unlike the Escape key in frmBillReprint_KeyPress.
		/// </summary>
		private void btnclose_Click(object sender, System.EventArgs e)
		{
			
			this.Close();		
		}

		
		/// <summary>
		/// Builds the button backgrounds as bitmaps. Print and Show share one vertical gradient in
		/// the theme's two button colours, and Close gets a red-to-dark-red gradient. Both bitmaps
		/// take btnclose's size, which matches the other two buttons (89 by 42). Runs on Load and
		/// each time any of the three buttons loses focus.
		/// </summary>
		private void ColorButton()
		{
			// The gradients drawn last time are released before new ones replace them (btnshow shares btnPrint's).
			btnclose.BackgroundImage?.Dispose();
			btnPrint.BackgroundImage?.Dispose();



			Bitmap bmp1=new Bitmap(btnclose.Width,btnclose.Height);
            using (Graphics g = Graphics.FromImage(bmp1))
            {

                Rectangle bounds = new Rectangle(0, 0, bmp1.Width, bmp1.Height);
                using (LinearGradientBrush brush = new LinearGradientBrush(bounds, @global.objmain.Get_btnbackcolor1(), @global.objmain.Get_btnbackcolor2(), LinearGradientMode.Vertical))
                {

                    g.FillRectangle(brush, bounds);

                }
            }
            Bitmap bmp = new Bitmap(btnclose.Width, btnclose.Height);
            using (Graphics g = Graphics.FromImage(bmp))
            {

                Rectangle bounds = new Rectangle(0, 0, bmp.Width, bmp.Height);
                using (LinearGradientBrush brush = new LinearGradientBrush(bounds, Color.Red, Color.DarkRed, LinearGradientMode.Vertical))
                {

                    g.FillRectangle(brush, bounds);

                }
            }
            btnclose.BackgroundImage = bmp;
			btnclose.ForeColor=Color.White;		

			btnPrint.BackgroundImage=bmp1;
			btnPrint.ForeColor=@global.objmain.Get_btnForecolor();


			btnshow.BackgroundImage=bmp1;
			btnshow.ForeColor=@global.objmain.Get_btnForecolor();


			
		}
		/// <summary>
		/// Left empty, so focusing a button changes nothing; only the Leave handlers repaint.
		/// </summary>
		private void ColorButtonfocus(System.Windows.Forms.Button btn)
		{
		}
		private void frmBillReprint_Load(object sender, System.EventArgs e)
		{
			// Only the caption changes here; the mode itself is read again from Text in each
			// handler.
			if (this.Text == "KOT Reprint" || this.Text=="Kitchen Reprint")
				label3.Text = "KOT No.";
			dtpDate.Value=@global.objmain.Get_SYSDATE();

			// A non-admin without the RD/S/AD user right cannot change the date, so only documents
			// for the system date can be picked.
			if (!@global.objmain.Get_AdminRights())
			{
				if (!@global.objmain.Get_UserRight(@global.objmain.GetUID(), "RD", "S", "AD"))
				{
					dtpDate.Enabled = false;
				}
			}
			@global.setFormLabel(this);
			DataTable tblTable1=new DataTable();
			// Lists only outlets with status 'A', sorted by description. The ID column becomes
			// SelectedValue, which every query on this form filters by.
			SqlDataAdapter adapter1=new SqlDataAdapter("Select ID ,POS_DESC  from POS_POS_MST where status='A' order by POS_DESC",@global.conn);
			adapter1.Fill(tblTable1);
			cboPos.DataSource=tblTable1;
			cboPos.DisplayMember="POS_DESC";
			cboPos.ValueMember="ID";

			// A second lock: for non-admins the global ReportDateLock setting also fixes the date,
			// whatever their user rights.
			if (!@global.objmain.Get_AdminRights())
			{
				if (@global.ReportDateLock)
				{
					dtpDate.Enabled=false;
				}
			}
			// Fills the number list for the first outlet and the system date. It must run after
			// the outlet binding because it reads cboPos.SelectedValue.
			cboBillNo_Enter(this, new EventArgs());
			ColorButton();



        }

		/// <summary>
		/// Fills the whole client area with a gradient from the theme's two form colours at a
		/// 90-degree angle. Any drawing error is swallowed so a paint pass never throws.
		/// </summary>
		private void frmBillReprint_Paint(object sender, System.Windows.Forms.PaintEventArgs e)
		{
			try
			{
				
				
				using (LinearGradientBrush brush = new LinearGradientBrush(this.ClientRectangle, @global.objmain.Get_FormBackColor1(), @global.objmain.Get_FormBackColor2(), 90f))
				{
					
			
					e.Graphics.FillRectangle(brush, this.ClientRectangle);
				}
			}
			catch
			{
			}
			
		}

		private void dtpDate_Leave(object sender, System.EventArgs e)
		{
		}

		/// <summary>
		/// Previews the chosen document by calling the print class with the flag true, then shows
		/// frmShowBill modally. Unlike Print, nothing is logged and no code is asked for.
		/// </summary>
		private void btnshow_Click(object sender, System.EventArgs e)
		{

			if (this.Text == "KOT Reprint" || this.Text == "Kitchen Reprint")
			{
				int iBillFormat = 0;
                if (cboPos.Visible)
                {
                    // Reads the outlet's Bill_Format and ID. With several rows the last one wins;
                    // with none, strPosCode keeps its earlier value.
                    DataSet dsV = @global.GetDataset("select Bill_Format,ID from POS_POS_MST where ID='" + cboPos.SelectedValue.ToString() + "'", "tbl");
                    foreach (DataRow dr in dsV.Tables[0].Rows)
                    {
                        iBillFormat = Convert.ToInt32(dr[0]);
                        strPosCode = dr[1].ToString();


                    }
                }
                else
                {
                    DataSet dsV = @global.GetDataset("select Bill_Format,ID from POS_POS_MST where ID='" + strPosCode + "'", "tbl");
                    foreach (DataRow dr in dsV.Tables[0].Rows)
                    {
                        iBillFormat = Convert.ToInt32(dr[0]);
                        strPosCode = dr[1].ToString();
                    }
                }	

				// Only a blank number is rejected here; cboBillNo_Leave has already cleared
				// numbers that are not in the list.
				if (cboBillNo.Text == "")
				{
					MessageBox.Show("Order Number Can't be Blank","Bill Number");
				}
				else
				{
					OrderPrint myclass =new OrderPrint();            

                    // With one outlet, the ID from the lookup above is sent; otherwise the combo's
                    // current value is sent.
                    if (@global.objmain.Get_POSCOUNT() == 1)
                    {
                        myclass.PrintOrder(dtpDate.Value, strPosCode, cboBillNo.Text, true, "O");
                    }
                    else
                    {
                        myclass.PrintOrder(dtpDate.Value, cboPos.SelectedValue.ToString(), cboBillNo.Text, true,"O");
                    }
                    frmShowBill myobj = new frmShowBill();
					myobj.ShowDialog();
				}						
			}
			else
			{
				if (cboBillNo.Text == "")
				{
					MessageBox.Show("Bill Number Can't be Blank","Bill Number");
				}
				else
				{
					int iBillFormat = 0;
                    if (cboPos.Visible)
                    {
                        // Same outlet lookup as in the order branch, and the same last-row-wins
                        // rule applies.
                        DataSet dsV = @global.GetDataset("select Bill_Format,ID from POS_POS_MST where ID='" + cboPos.SelectedValue.ToString() + "'", "tbl");
                        foreach (DataRow dr in dsV.Tables[0].Rows)
                        {
                            iBillFormat = Convert.ToInt32(dr[0]);
                            strPosCode = dr[1].ToString();

                        }
                    }
                    else
                    {

                        DataSet dsV = @global.GetDataset("select Bill_Format,ID from POS_POS_MST where ID='" + strPosCode + "'", "tbl");
                        foreach (DataRow dr in dsV.Tables[0].Rows)
                        {
                            iBillFormat = Convert.ToInt32(dr[0]);
                            strPosCode = dr[1].ToString();
                        }
                    }
                    BillPrint myclass=new BillPrint();
					
                    if (@global.objmain.Get_POSCOUNT() == 1)
                    {
                        myclass.PrintBill(dtpDate.Value, strPosCode, cboBillNo.Text, true);
                    }
                    else
                    {
                        myclass.PrintBill(dtpDate.Value, cboPos.SelectedValue.ToString(), cboBillNo.Text, true);
                    }
                    // Formats 2, 5 and 6 skip the preview window. Any other value, including 0
                    // when no outlet row was found, opens frmShowBill.
                    switch (iBillFormat)
					{
						case 2:
						case 6:
						case 5:
							break;
						default:
							frmShowBill myobj=new frmShowBill();
							myobj.ShowDialog();
							break;
					}														
				}
			}
		}

		/// <summary>
		/// Typed text that matches no list item (SelectedIndex -1) is rejected and cleared; an
		/// empty box is allowed.
		/// </summary>
		private void cboPos_Leave(object sender, System.EventArgs e)
		{
			if (cboPos.Text != "")
			{
				if (cboPos.SelectedIndex == -1)
				{
					MessageBox.Show("Incorrect Outlet","Wrong Input");
					cboPos.Text = "";							
				}
			}
		}

		/// <summary>
		/// Same check for the number box, so Show and Print only get a listed number or an empty
		/// one.
		/// </summary>
		private void cboBillNo_Leave(object sender, System.EventArgs e)
		{
			if (cboBillNo.Text != "")
			{
				if (cboBillNo.SelectedIndex == -1)
				{
					MessageBox.Show("Incorrect Bill Number","Wrong Input");
					cboBillNo.Text = "";				
				}
			}
		}

		private void frmBillReprint_Activated(object sender, System.EventArgs e)
		{
		}

		/// <summary>
		/// Prints directly, with the flag false and no preview window. Order mode logs a KOT
		/// reprint and prints at once. Bill mode reads the bill total and the OTP settings, may
		/// require a matching one-time code, and only then logs and prints.
		/// </summary>
		private void btnPrint_Click(object sender, System.EventArgs e)
		{
			int iBillFormat = 0;

            if (this.Text == "KOT Reprint" || this.Text == "Kitchen Reprint")
			{
                if (cboPos.Visible)
                {
                    DataSet dsV = @global.GetDataset("select Bill_Format,ID from POS_POS_MST where ID='" + cboPos.SelectedValue.ToString() + "'", "tbl");
                    foreach (DataRow dr in dsV.Tables[0].Rows)
                    {
                        iBillFormat = Convert.ToInt32(dr[0]);
                        strPosCode = dr[1].ToString();


                    }
                }
                else
                {
                    DataSet dsV = @global.GetDataset("select Bill_Format,ID from POS_POS_MST where ID='" + strPosCode + "'", "tbl");
                    foreach (DataRow dr in dsV.Tables[0].Rows)
                    {
                        iBillFormat = Convert.ToInt32(dr[0]);
                        strPosCode = dr[1].ToString();
                    }
                }
					OrderPrint myclass =new OrderPrint();            

                    // The log entry is written before the print call, so it already exists if
                    // printing throws.
                    @global.InsertTransactionLog("REPRINT", "KOT REPRINT", "", cboBillNo.Text, "S", "T");


                    if (@global.objmain.Get_POSCOUNT() == 1)
                    {
                        myclass.PrintOrder(dtpDate.Value, strPosCode, cboBillNo.Text, false,"O");
                    }
                    else
                    {
                        myclass.PrintOrder(dtpDate.Value, cboPos.SelectedValue.ToString(), cboBillNo.Text, false, "O");
                    }

			}
			else
			{
                if (cboPos.Visible)
                {
                    DataSet dsV = @global.GetDataset("select Bill_Format,ID from POS_POS_MST where ID='" + cboPos.SelectedValue.ToString() + "'", "tbl");
                    foreach (DataRow dr in dsV.Tables[0].Rows)
                    {
                        iBillFormat = Convert.ToInt32(dr[0]);
                        strPosCode = dr[1].ToString();

                    }
                }
                else
                {

                    DataSet dsV = @global.GetDataset("select Bill_Format,ID from POS_POS_MST where ID='" + strPosCode + "'", "tbl");
                    foreach (DataRow dr in dsV.Tables[0].Rows)
                    {
                        iBillFormat = Convert.ToInt32(dr[0]);
                        strPosCode = dr[1].ToString();
                    }
                }

                bool bauth = false;
                bool boperation = false;
                string strMobNo = "";
                // Stays 0 when no bill row or an empty total is found, so the message then shows
                // "0.00".
                double dTotal = 0.0;
                string branch_name = "";

				// The date is formatted yyyy/MM/dd and quotes in the bill number are doubled. This
				// query uses cboPos.SelectedValue even with one outlet, and if several rows match,
				// the last total wins.
				DataSet dstotal = @global.GetDataset("select Total from POS_Bill_Trn_Data where DT='" + dtpDate.Value.ToString("yyyy/MM/dd") + "' and Bill_No='" + cboBillNo.Text.Replace("'", "''") + "' and POSID='"+cboPos.SelectedValue.ToString()+"'", "tbl");
				foreach (DataRow dr in dstotal.Tables[0].Rows)
				{
                    
                    if (dr["Total"].ToString() != "") dTotal = Convert.ToDouble(dr["Total"]);

				}


				// If POS_config has several rows, the last row's values win. An empty column keeps
				// the default: OTP off and no mobile numbers.
				DataSet dsConfig = @global.GetDataset("select * from POS_config", "tbl");
				foreach (DataRow dr in dsConfig.Tables[0].Rows)
				{


                    if (dr["Otp_Auth"].ToString() != "") bauth = Convert.ToBoolean(dr["Otp_Auth"]);

                    if (dr["Otp_Operation"].ToString() != "")
                    {
                        // The decrypted value is split on '#' and its third field is parsed as an
                        // integer, where any nonzero number means on. A value with fewer than
                        // three fields throws IndexOutOfRangeException.
                        string strValue = @global.objmain.Dcr_Pass(dr["Otp_Operation"].ToString());
                        string[] data = strValue.Split('#');
                        boperation = Convert.ToBoolean(Convert.ToInt32(data[2]));
                    }

                    if (dr["Otp_Mobile"].ToString() != "") strMobNo = @global.objmain.Dcr_Pass(dr["Otp_Mobile"].ToString());

                    branch_name = dr["Branch_Name"].ToString();


                }


                // A code is demanded only when both the Otp_Auth setting and the Otp_Operation
                // flag are on.
                if (bauth)
                {
                    string strrandom;
                    using (RandomNumberGenerator crandom = RandomNumberGenerator.Create())
                    {
                        byte[] rbytes = new byte[4];
                        crandom.GetBytes(rbytes);
                        // Four random bytes form an unsigned integer, which is cut to six digits
                        // with leading zeros. For example, 1234567890 % 1000000 = 567890 gives
                        // "567890", and 42 gives "000042".
                        strrandom = (BitConverter.ToUInt32(rbytes, 0) % 1000000).ToString("D6");
                    }
                    if (boperation)
                    {
                        // Otp_Mobile may hold several numbers separated by commas. The call runs
                        // once per number, with the branch name, bill number, total to two
                        // decimals, user ID and the code.
                        string[] strMob=strMobNo.Split(',');
                        foreach(string vmob in strMob){
                        @global.sendWhatsappBillReprint(vmob, branch_name, cboBillNo.Text, dTotal.ToString("0.00"), @global.objmain.GetUID(), strrandom);
                        }
                        // The shared keypad value is cleared and the keypad set to OTP mode before
                        // it opens, so an old entry cannot match. The entry is read back once the
                        // modal dialog closes.
                        @global.objmain.Set_NumkeyVal("");
                        frmnumkey myobjM = new frmnumkey();
                        @global.objmain.Set_TrnType("OTP");
                        @global.objmain.Set_Numkey("OTP");
                        myobjM.ShowDialog();
                        // On a mismatch the method returns here, so nothing is logged or printed.
                        if (strrandom != @global.objmain.Get_NumkeyVal())
                        {
                            MessageBox.Show("Incorrect Otp", "Try Again..");
                            return;
                        }
                    }
                }

                BillPrint myclass=new BillPrint();
                    // As in order mode, the reprint is logged before the print call.
                    @global.InsertTransactionLog("REPRINT", "BILL REPRINT", "", cboBillNo.Text, "S", "T");
                    if (@global.objmain.Get_POSCOUNT() == 1)
                    {
                        myclass.PrintBill(dtpDate.Value, strPosCode, cboBillNo.Text, false);
                    }
                    else
                    {
                        myclass.PrintBill(dtpDate.Value, cboPos.SelectedValue.ToString(), cboBillNo.Text, false);
                    }
			}
		}

		/// <summary>
		/// KeyPreview is on, so Escape pressed in any control reaches this handler, which asks
		/// before closing.
		/// </summary>
		private void frmBillReprint_KeyPress(object sender, System.Windows.Forms.KeyPressEventArgs e)
		{
			if (e.KeyChar == AsciiControlChars.Escape)
			{						
				if (MessageBox.Show("Sure to Exit", "Exit", MessageBoxButtons.YesNo) == DialogResult.Yes)			
					this.Close();
			}
		}

		/// <summary>
		/// Opens a one-column lookup and writes the chosen number into cboBillNo.Text. Dates are
		/// compared as yyyy/MM/dd text, so the time is ignored. When the date equals the system
		/// date, it searches the live table filtered by outlet only; otherwise it searches the _His
		/// table filtered by outlet and date.
		/// </summary>
		private void btnBillHelp_Click(object sender, EventArgs e)
		{
			if (this.Text == "KOT Reprint" || this.Text=="Kitchen Reprint")
			{
                // With one outlet the filter is strPosCode, so it needs a value that an earlier
                // Enter, Show or Print has set.
                if (@global.objmain.Get_POSCOUNT() == 1)
                {

                    if (dtpDate.Value.ToString("yyyy/MM/dd") == @global.objmain.Get_SYSDATE().ToString("yyyy/MM/dd"))
                        cboBillNo.Text = @global.objmain.Help_OneColum("POS_Order_Trn", "Order_No", "KOT Number", "KOT Help", 100, 100, "POSID='" + strPosCode + "' ");
                    else
                        cboBillNo.Text = @global.objmain.Help_OneColum("POS_Order_Trn_His", "Order_No", "KOT Number", "KOT Help", 100, 100, "POSID='" + strPosCode + "' and DT='" + dtpDate.Value.ToString("yyyy/MM/dd") + "'");
                }
                else
                {
                    // With several outlets and none chosen, the filter becomes POSID=''.
                    string strBVal = "";
                    if (cboPos.Text != "")
                        strBVal = cboPos.SelectedValue.ToString();

                    if (dtpDate.Value.ToString("yyyy/MM/dd") == @global.objmain.Get_SYSDATE().ToString("yyyy/MM/dd"))
                        cboBillNo.Text = @global.objmain.Help_OneColum("POS_Order_Trn", "Order_No", "Order Number", "Order Help", 100, 100, "POSID='" + strBVal + "' ");
                    else
                        cboBillNo.Text = @global.objmain.Help_OneColum("POS_Order_Trn_His", "Order_No", "Order Number", "Order Help", 100, 100, "POSID='" + strBVal + "' and DT='" + dtpDate.Value.ToString("yyyy/MM/dd") + "'");
                }
			}
			else
			{
                if (@global.objmain.Get_POSCOUNT() == 1)
                {
                    if (dtpDate.Value.ToString("yyyy/MM/dd") == @global.objmain.Get_SYSDATE().ToString("yyyy/MM/dd"))
                        cboBillNo.Text = @global.objmain.Help_OneColum("POS_Bill_Trn", "Bill_No", "Bill Number", "Bill Help", 100, 100, "POSID='" + strPosCode + "' ");
                    else
                        cboBillNo.Text = @global.objmain.Help_OneColum("POS_Bill_Trn_His", "Bill_No", "Bill Number", "Bill Help", 100, 100, "POSID='" + strPosCode + "' and DT='" + dtpDate.Value.ToString("yyyy/MM/dd") + "'");
                }
                else
                {
                    string strBVal = "";
                    if (cboPos.Text != "")
                        strBVal = cboPos.SelectedValue.ToString();
                    if (dtpDate.Value.ToString("yyyy/MM/dd") == @global.objmain.Get_SYSDATE().ToString("yyyy/MM/dd"))
                        cboBillNo.Text = @global.objmain.Help_OneColum("POS_Bill_Trn", "Bill_No", "Bill Number", "Bill Help", 100, 100, "POSID='" + strBVal + "' ");
                    else
                        cboBillNo.Text = @global.objmain.Help_OneColum("POS_Bill_Trn_His", "Bill_No", "Bill Number", "Bill Help", 100, 100, "POSID='" + strBVal + "' and DT='" + dtpDate.Value.ToString("yyyy/MM/dd") + "'");
                }
			}
		}

		/// <summary>
		/// F1 opens the lookup, and Return moves focus to Show.
		/// </summary>
		private void cboBillNo_KeyDown(object sender, KeyEventArgs e)
		{
			if (e.KeyCode == Keys.F1)
				btnBillHelp_Click(this, new EventArgs());
			if (e.KeyCode == Keys.Return)
				btnshow.Focus();
		}

		/// <summary>
		/// Rebinds the number list each time the box gets focus, so a changed outlet or date shows
		/// up. The system date reads the live table, and any other date reads the _His table. Both
		/// are filtered by outlet and date and sorted by number. Order_No is aliased Bill_No so one
		/// DisplayMember serves both modes.
		/// </summary>
		private void cboBillNo_Enter(object sender, EventArgs e)
		{
			DataTable tblBill=new DataTable();
			SqlDataAdapter adap1;
			if (this.Text == "KOT Reprint" || this.Text=="Kitchen Reprint")
			{
				// Order mode also stores the outlet in strPosCode. SelectedValue is read directly,
				// so an outlet must be selected.
				strPosCode = cboPos.SelectedValue.ToString();
                if (@global.objmain.Get_POSCOUNT() == 1)
                {
                    if (dtpDate.Value.ToString("yyyy/MM/dd") == @global.objmain.Get_SYSDATE().ToString("yyyy/MM/dd"))
                        adap1 = new SqlDataAdapter("Select Order_No as[Bill_No] from POS_Order_TRN where POSID='" + strPosCode + "' and dt='" + dtpDate.Value.ToString("yyyy/MM/dd") + "' order by Order_No", @global.conn);
                    else
                        adap1 = new SqlDataAdapter("Select Order_No as[Bill_No] from POS_Order_TRN_HIS where POSID='" + strPosCode + "' and dt='" + dtpDate.Value.ToString("yyyy/MM/dd") + "' order by Order_No", @global.conn);
                }
                else
                {
                    if (dtpDate.Value.ToString("yyyy/MM/dd") == @global.objmain.Get_SYSDATE().ToString("yyyy/MM/dd"))
                        adap1 = new SqlDataAdapter("Select Order_No as[Bill_No] from POS_Order_TRN where POSID='" + cboPos.SelectedValue.ToString() + "' and dt='" + dtpDate.Value.ToString("yyyy/MM/dd") + "' order by Order_No", @global.conn);
                    else
                        adap1 = new SqlDataAdapter("Select Order_No as[Bill_No] from POS_Order_TRN_HIS where POSID='" + cboPos.SelectedValue.ToString() + "' and dt='" + dtpDate.Value.ToString("yyyy/MM/dd") + "' order by Order_No", @global.conn);
                }
			}
			else  
			{
                if (dtpDate.Value.ToString("yyyy/MM/dd") == @global.objmain.Get_SYSDATE().ToString("yyyy/MM/dd"))
                    adap1 = new SqlDataAdapter("Select Bill_No from POS_BILL_TRN where POSID='" + cboPos.SelectedValue.ToString() + "' and dt='" + dtpDate.Value.ToString("yyyy/MM/dd") + "' order by Bill_No", @global.conn);
                else
                    adap1 = new SqlDataAdapter("Select Bill_No from POS_BILL_TRN_HIS where POSID='" + cboPos.SelectedValue.ToString() + "' and dt='" + dtpDate.Value.ToString("yyyy/MM/dd") + "' order by Bill_No", @global.conn);
			}
			adap1.Fill(tblBill);

			cboBillNo.DataSource=tblBill;
			cboBillNo.DisplayMember="Bill_No";
			cboBillNo.ValueMember="Bill_No";
            // Preselects the last number in sort order. With an empty list Count - 1 is -1, which
            // leaves nothing selected.
            cboBillNo.SelectedIndex = cboBillNo.Items.Count - 1;
			cboBillNo.Text=cboBillNo.GetItemText(cboBillNo.SelectedItem);
		}

		/// <summary>
		/// Each Enter handler calls the empty ColorButtonfocus, so focusing a button has no visible
		/// effect.
		/// </summary>
		private void btnshow_Enter(object sender, EventArgs e)
		{
			ColorButtonfocus(btnshow);
		}

		private void btnPrint_Enter(object sender, EventArgs e)
		{
			ColorButtonfocus(btnPrint);
		}

		private void btnclose_Enter(object sender, EventArgs e)
		{
			ColorButtonfocus(btnclose);
		}

		/// <summary>
		/// Leaving any button rebuilds all three gradients, and ColorButton disposes the previous
		/// bitmaps first.
		/// </summary>
		private void btnshow_Leave(object sender, EventArgs e)
		{
			ColorButton();
		}

		private void btnPrint_Leave(object sender, EventArgs e)
		{
			ColorButton();
		}

		private void btnclose_Leave(object sender, EventArgs e)
		{
			ColorButton();
		}

		/// <summary>
		/// Return moves focus from outlet to date, and dtpDate_KeyDown moves it on to the number
		/// box.
		/// </summary>
		private void cboPos_KeyDown(object sender, KeyEventArgs e)
		{
			if (e.KeyCode == Keys.Return)
				dtpDate.Focus();
		}

		private void dtpDate_KeyDown(object sender, KeyEventArgs e)
		{
			if (e.KeyCode == Keys.Return)
				cboBillNo.Focus();
		}

        /// <summary>
        /// Draws a 3-pixel outset border in ControlLightLight on all four sides over the button's
        /// own painting; Print and Close use the same border.
        /// </summary>
        private void btnshow_Paint(object sender, PaintEventArgs e)
        {
            ControlPaint.DrawBorder(e.Graphics, btnshow.ClientRectangle,
          SystemColors.ControlLightLight, 3, ButtonBorderStyle.Outset,
          SystemColors.ControlLightLight, 3, ButtonBorderStyle.Outset,
          SystemColors.ControlLightLight, 3, ButtonBorderStyle.Outset,
       SystemColors.ControlLightLight, 3, ButtonBorderStyle.Outset);
        }

        private void btnPrint_Paint(object sender, PaintEventArgs e)
        {

            ControlPaint.DrawBorder(e.Graphics, btnPrint.ClientRectangle,
           SystemColors.ControlLightLight, 3, ButtonBorderStyle.Outset,
           SystemColors.ControlLightLight, 3, ButtonBorderStyle.Outset,
           SystemColors.ControlLightLight, 3, ButtonBorderStyle.Outset,
        SystemColors.ControlLightLight, 3, ButtonBorderStyle.Outset);
        }

        private void btnclose_Paint(object sender, PaintEventArgs e)
        {

            ControlPaint.DrawBorder(e.Graphics, btnclose.ClientRectangle,
          SystemColors.ControlLightLight, 3, ButtonBorderStyle.Outset,
          SystemColors.ControlLightLight, 3, ButtonBorderStyle.Outset,
          SystemColors.ControlLightLight, 3, ButtonBorderStyle.Outset,
       SystemColors.ControlLightLight, 3, ButtonBorderStyle.Outset);
        }

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			// Only the designer's component container is disposed here, and only on an explicit
			// dispose; the button bitmaps are not.
			if( disposing && components != null )
			{
				components.Dispose();
			}
			base.Dispose( disposing );
		}

        #region "Component Designer generated code"
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(frmBillReprint));
            this.label1 = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();
            this.label3 = new System.Windows.Forms.Label();
            this.cboPos = new System.Windows.Forms.ComboBox();
            this.dtpDate = new System.Windows.Forms.DateTimePicker();
            this.cboBillNo = new System.Windows.Forms.ComboBox();
            this.btnshow = new System.Windows.Forms.Button();
            this.btnPrint = new System.Windows.Forms.Button();
            this.btnclose = new System.Windows.Forms.Button();
            this.btnBillHelp = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.BackColor = System.Drawing.Color.Transparent;
            this.label1.Font = new System.Drawing.Font("Verdana", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label1.ForeColor = System.Drawing.Color.Black;
            this.label1.Location = new System.Drawing.Point(127, 80);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(34, 16);
            this.label1.TabIndex = 0;
            this.label1.Text = "POS";
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.BackColor = System.Drawing.Color.Transparent;
            this.label2.Font = new System.Drawing.Font("Verdana", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label2.ForeColor = System.Drawing.Color.Black;
            this.label2.Location = new System.Drawing.Point(127, 113);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(38, 16);
            this.label2.TabIndex = 1;
            this.label2.Text = "Date";
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.BackColor = System.Drawing.Color.Transparent;
            this.label3.Font = new System.Drawing.Font("Verdana", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label3.ForeColor = System.Drawing.Color.Black;
            this.label3.Location = new System.Drawing.Point(127, 144);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(46, 16);
            this.label3.TabIndex = 2;
            this.label3.Text = "Bill No";
            // 
            // cboPos
            // 
            this.cboPos.BackColor = System.Drawing.Color.White;
            this.cboPos.Font = new System.Drawing.Font("Arial", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.cboPos.ForeColor = System.Drawing.Color.Black;
            this.cboPos.FormattingEnabled = true;
            this.cboPos.Location = new System.Drawing.Point(187, 77);
            this.cboPos.Name = "cboPos";
            this.cboPos.Size = new System.Drawing.Size(123, 23);
            this.cboPos.TabIndex = 3;
            this.cboPos.KeyDown += new System.Windows.Forms.KeyEventHandler(this.cboPos_KeyDown);
            this.cboPos.Leave += new System.EventHandler(this.cboPos_Leave);
            // 
            // dtpDate
            // 
            this.dtpDate.Font = new System.Drawing.Font("Arial", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.dtpDate.Format = System.Windows.Forms.DateTimePickerFormat.Short;
            this.dtpDate.Location = new System.Drawing.Point(187, 110);
            this.dtpDate.Name = "dtpDate";
            this.dtpDate.Size = new System.Drawing.Size(123, 21);
            this.dtpDate.TabIndex = 4;
            this.dtpDate.KeyDown += new System.Windows.Forms.KeyEventHandler(this.dtpDate_KeyDown);
            this.dtpDate.Leave += new System.EventHandler(this.dtpDate_Leave);
            // 
            // cboBillNo
            // 
            this.cboBillNo.BackColor = System.Drawing.Color.White;
            this.cboBillNo.Font = new System.Drawing.Font("Arial", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.cboBillNo.ForeColor = System.Drawing.Color.Black;
            this.cboBillNo.FormattingEnabled = true;
            this.cboBillNo.Location = new System.Drawing.Point(187, 141);
            this.cboBillNo.MaxDropDownItems = 16;
            this.cboBillNo.Name = "cboBillNo";
            this.cboBillNo.Size = new System.Drawing.Size(123, 23);
            this.cboBillNo.TabIndex = 5;
            this.cboBillNo.Enter += new System.EventHandler(this.cboBillNo_Enter);
            this.cboBillNo.KeyDown += new System.Windows.Forms.KeyEventHandler(this.cboBillNo_KeyDown);
            this.cboBillNo.Leave += new System.EventHandler(this.cboBillNo_Leave);
            // 
            // btnshow
            // 
            this.btnshow.Font = new System.Drawing.Font("Verdana", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btnshow.Image = ((System.Drawing.Image)(resources.GetObject("btnshow.Image")));
            this.btnshow.ImageAlign = System.Drawing.ContentAlignment.TopCenter;
            this.btnshow.Location = new System.Drawing.Point(92, 380);
            this.btnshow.Name = "btnshow";
            this.btnshow.Size = new System.Drawing.Size(89, 42);
            this.btnshow.TabIndex = 6;
            this.btnshow.Text = "Show";
            this.btnshow.TextAlign = System.Drawing.ContentAlignment.BottomCenter;
            this.btnshow.UseVisualStyleBackColor = true;
            this.btnshow.Click += new System.EventHandler(this.btnshow_Click);
            this.btnshow.Paint += new System.Windows.Forms.PaintEventHandler(this.btnshow_Paint);
            this.btnshow.Enter += new System.EventHandler(this.btnshow_Enter);
            this.btnshow.Leave += new System.EventHandler(this.btnshow_Leave);
            // 
            // btnPrint
            // 
            this.btnPrint.Font = new System.Drawing.Font("Verdana", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btnPrint.Image = ((System.Drawing.Image)(resources.GetObject("btnPrint.Image")));
            this.btnPrint.ImageAlign = System.Drawing.ContentAlignment.TopCenter;
            this.btnPrint.Location = new System.Drawing.Point(183, 380);
            this.btnPrint.Name = "btnPrint";
            this.btnPrint.Size = new System.Drawing.Size(89, 42);
            this.btnPrint.TabIndex = 7;
            this.btnPrint.Text = "Print";
            this.btnPrint.TextAlign = System.Drawing.ContentAlignment.BottomCenter;
            this.btnPrint.UseVisualStyleBackColor = true;
            this.btnPrint.Click += new System.EventHandler(this.btnPrint_Click);
            this.btnPrint.Paint += new System.Windows.Forms.PaintEventHandler(this.btnPrint_Paint);
            this.btnPrint.Enter += new System.EventHandler(this.btnPrint_Enter);
            this.btnPrint.Leave += new System.EventHandler(this.btnPrint_Leave);
            // 
            // btnclose
            // 
            this.btnclose.Font = new System.Drawing.Font("Verdana", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btnclose.Image = ((System.Drawing.Image)(resources.GetObject("btnclose.Image")));
            this.btnclose.ImageAlign = System.Drawing.ContentAlignment.TopCenter;
            this.btnclose.Location = new System.Drawing.Point(275, 380);
            this.btnclose.Name = "btnclose";
            this.btnclose.Size = new System.Drawing.Size(89, 42);
            this.btnclose.TabIndex = 8;
            this.btnclose.Text = "Close";
            this.btnclose.TextAlign = System.Drawing.ContentAlignment.BottomCenter;
            this.btnclose.UseVisualStyleBackColor = true;
            this.btnclose.Click += new System.EventHandler(this.btnclose_Click);
            this.btnclose.Paint += new System.Windows.Forms.PaintEventHandler(this.btnclose_Paint);
            this.btnclose.Enter += new System.EventHandler(this.btnclose_Enter);
            this.btnclose.Leave += new System.EventHandler(this.btnclose_Leave);
            // 
            // btnBillHelp
            // 
            this.btnBillHelp.BackColor = System.Drawing.Color.White;
            this.btnBillHelp.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btnBillHelp.ForeColor = System.Drawing.Color.Black;
            this.btnBillHelp.Image = ((System.Drawing.Image)(resources.GetObject("btnBillHelp.Image")));
            this.btnBillHelp.Location = new System.Drawing.Point(312, 140);
            this.btnBillHelp.Name = "btnBillHelp";
            this.btnBillHelp.Size = new System.Drawing.Size(30, 24);
            this.btnBillHelp.TabIndex = 96;
            this.btnBillHelp.UseVisualStyleBackColor = false;
            this.btnBillHelp.Click += new System.EventHandler(this.btnBillHelp_Click);
            // 
            // frmBillReprint
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 14F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(444, 428);
            this.Controls.Add(this.btnBillHelp);
            this.Controls.Add(this.btnclose);
            this.Controls.Add(this.btnPrint);
            this.Controls.Add(this.btnshow);
            this.Controls.Add(this.cboBillNo);
            this.Controls.Add(this.dtpDate);
            this.Controls.Add(this.cboPos);
            this.Controls.Add(this.label3);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.label1);
            this.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedToolWindow;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.KeyPreview = true;
            this.Name = "frmBillReprint";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "Bill Reprint";
            this.Activated += new System.EventHandler(this.frmBillReprint_Activated);
            this.Load += new System.EventHandler(this.frmBillReprint_Load);
            this.Paint += new System.Windows.Forms.PaintEventHandler(this.frmBillReprint_Paint);
            this.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.frmBillReprint_KeyPress);
            this.ResumeLayout(false);
            this.PerformLayout();

		}
		#endregion

	}
}
