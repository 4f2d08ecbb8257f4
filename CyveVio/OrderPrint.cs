using System;
using System.Data;
using System.IO;
using System.Text;

namespace CyveVio
{
    /// <summary>
    /// Prints an order's KOT (kitchen order ticket) to its outlet's KOT printer, or to the preview
    /// file that frmShowBill shows.
    /// </summary>
    public class OrderPrint
    {
        /// <summary>
        /// The file a preview is written to; relative printer paths are taken from the same folder.
        /// </summary>
        public static string PreviewFile = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Preview.txt");

        public void PrintOrder(DateTime dt, string posCode, string orderNo, bool preview, string rev)
        {
            string date = dt.ToString("yyyy/MM/dd");
            string sql = "select p.POS_DESC, p.KOT_Printer from {0} o join POS_POS_MST p on p.ID = o.POSID where o.POSID = @p0 and o.DT = @p1 and o.Order_No = @p2";
            DataTable order = FromTrnOrHis(sql, "POS_Order_Trn", posCode, date, orderNo);
            if (order.Rows.Count == 0)
            {
                @global.writelog("KOT Number: " + orderNo + " not found");
                return;
            }

            StringBuilder kot = new StringBuilder();
            kot.AppendLine(order.Rows[0]["POS_DESC"].ToString());
            kot.AppendLine("KOT No: " + orderNo);
            kot.AppendLine("Date  : " + dt.ToString("dd/MM/yyyy"));
            if (rev != "") kot.AppendLine(rev);
            kot.AppendLine(new string('-', 32));
            foreach (DataRow dr in @global.GetTable("select m.ITEM_desc, i.Qty from POS_Order_Item i join POS_ITEM_MST m on m.ID = i.ITEM_CODE where i.POSID = @p0 and i.DT = @p1 and i.Order_No = @p2", posCode, date, orderNo).Rows)
                kot.AppendLine(dr["ITEM_desc"].ToString().PadRight(26) + Convert.ToDouble(dr["Qty"]).ToString("0.##").PadLeft(6));
            kot.AppendLine(new string('-', 32));
            WriteTicket(kot.ToString(), order.Rows[0]["KOT_Printer"].ToString(), preview);
        }

        /// <summary>
        /// Runs the query on the day's table, or on its _His table when the day has moved there.
        /// </summary>
        public static DataTable FromTrnOrHis(string sql, string table, params object[] values)
        {
            DataTable tbl = @global.GetTable(string.Format(sql, table), values);
            return tbl.Rows.Count > 0 ? tbl : @global.GetTable(string.Format(sql, table + "_His"), values);
        }

        /// <summary>
        /// A preview replaces the preview file's text; a print appends the ticket, framed by the
        /// printer's initialise and cut codes, to the printer's path.
        /// </summary>
        public static void WriteTicket(string text, string printer, bool preview)
        {
            if (preview)
                File.WriteAllText(PreviewFile, text);
            else
                File.AppendAllText(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, printer),
                    AsciiControlChars.Escape + "@" + text + AsciiControlChars.GroupSeparator + "V" + AsciiControlChars.Nul);
        }
    }
}
