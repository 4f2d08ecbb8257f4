/*
 * Builds a plain-text bill for one outlet, date and bill number, then hands it to
 * OrderPrint.WriteTicket, which writes it to the outlet's bill printer or to the preview file. The
 * header query goes through OrderPrint.FromTrnOrHis with "POS_Bill_Trn" as its table name. The
 * item and total queries go straight to @global.GetTable with the same three parameters.
 */
using System;
using System.Data;
using System.Text;
using CyveVio;

namespace Restaurant
{
    /// <summary>
    /// Prints a bill to its outlet's bill printer, or to the preview file that frmShowBill shows.
    /// </summary>
    public class BillPrint
    {
        public void PrintBill(DateTime dt, string posCode, string billNo, bool preview)
        {
            // DT is matched in the stored yyyy/MM/dd form, while the printed date is dd/MM/yyyy: 1
            // Aug 2026 is queried as "2026/08/01" and printed as "01/08/2026".
            string date = dt.ToString("yyyy/MM/dd");
            // FromTrnOrHis fills {0} with a table name, and @p0, @p1 and @p2 bind posCode, date
            // and billNo in that order.
            string sql = "select p.POS_DESC, p.Bill_Printer from {0} b join POS_POS_MST p on p.ID = b.POSID where b.POSID = @p0 and b.DT = @p1 and b.Bill_No = @p2";
            DataTable bill = OrderPrint.FromTrnOrHis(sql, "POS_Bill_Trn", posCode, date, billNo);
            // An unknown bill is only logged, so neither the printer nor the preview file is
            // written.
            if (bill.Rows.Count == 0)
            {
                @global.writelog("Bill Number: " + billNo + " not found");
                return;
            }

            StringBuilder text = new StringBuilder();
            // This reads row 0 of POS_Config without a check, so that table needs at least one
            // row.
            text.AppendLine(@global.GetTable("select Branch_Name from POS_Config").Rows[0][0].ToString());
            text.AppendLine(bill.Rows[0]["POS_DESC"].ToString());
            text.AppendLine("Bill No: " + billNo);
            text.AppendLine("Date   : " + dt.ToString("dd/MM/yyyy"));
            text.AppendLine(new string('-', 40));
            // The columns are 18+5+8+9 = 40 wide, which matches the dashed rules. A quantity of 2
            // prints "2" and 1.5 prints "1.5". A name longer than 18 characters is not cut, so it
            // pushes that row past 40.
            foreach (DataRow dr in @global.GetTable("select m.ITEM_desc, i.Qty, i.Rate, i.Amount from POS_Bill_Item i join POS_ITEM_MST m on m.ID = i.ITEM_CODE where i.POSID = @p0 and i.DT = @p1 and i.Bill_No = @p2", posCode, date, billNo).Rows)
                text.AppendLine(dr["ITEM_desc"].ToString().PadRight(18) + Convert.ToDouble(dr["Qty"]).ToString("0.##").PadLeft(5)
                    + Convert.ToDouble(dr["Rate"]).ToString("0.00").PadLeft(8) + Convert.ToDouble(dr["Amount"]).ToString("0.00").PadLeft(9));
            text.AppendLine(new string('-', 40));
            // One Total line is written per matching row, so no row means no total line. The line
            // is 31+9 = 40 wide.
            foreach (DataRow dr in @global.GetTable("select Total from POS_Bill_Trn_Data where POSID = @p0 and DT = @p1 and Bill_No = @p2", posCode, date, billNo).Rows)
                text.AppendLine("Total".PadRight(31) + Convert.ToDouble(dr["Total"]).ToString("0.00").PadLeft(9));
            OrderPrint.WriteTicket(text.ToString(), bill.Rows[0]["Bill_Printer"].ToString(), preview);
        }
    }
}
