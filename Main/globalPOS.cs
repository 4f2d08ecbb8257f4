using System;
using System.Collections.Specialized;
using System.Data.SqlClient;
using System.Net;
using System.Windows.Forms;
using Main;

namespace CyveVio
{
    /// <summary>
    /// The members of the shared global class that only the POS uses.
    /// </summary>
    public partial class @global
    {
        public static frmMain objmain;
        /// <summary>
        /// POS_Config.Report_Lock, read at start: when true, only an admin may change a report date.
        /// </summary>
        public static bool ReportDateLock;

        public static void ExecuteNon(string strsql)
        {
            using (SqlCommand cmd = new SqlCommand(strsql, conn))
                cmd.ExecuteNonQuery();
        }

        /// <summary>
        /// Lets the form's painted background show behind its labels, in the main window's text colour.
        /// </summary>
        public static void setFormLabel(Form frm)
        {
            foreach (Control ctl in frm.Controls)
            {
                if (ctl is Label)
                {
                    ctl.BackColor = System.Drawing.Color.Transparent;
                    ctl.ForeColor = objmain.ForeColor;
                }
            }
        }

        public static void InsertTransactionLog(string trnType, string trnDesc, string oldValue, string refNo, string mode, string flag)
        {
            using (SqlCommand cmd = new SqlCommand("insert into POS_Transaction_Log(Trn_Type,Trn_Desc,Old_Value,Ref_No,Mode,Flag,UID,Machine,DT,TM) values(@Type,@Desc,@Old,@Ref,@Mode,@Flag,@UID,@Machine,@DT,@TM)", conn))
            {
                cmd.Parameters.AddWithValue("@Type", trnType);
                cmd.Parameters.AddWithValue("@Desc", trnDesc);
                cmd.Parameters.AddWithValue("@Old", oldValue);
                cmd.Parameters.AddWithValue("@Ref", refNo);
                cmd.Parameters.AddWithValue("@Mode", mode);
                cmd.Parameters.AddWithValue("@Flag", flag);
                cmd.Parameters.AddWithValue("@UID", objmain.GetUID());
                cmd.Parameters.AddWithValue("@Machine", MachineName);
                cmd.Parameters.AddWithValue("@DT", DateTime.Now.ToString("yyyy/MM/dd"));
                cmd.Parameters.AddWithValue("@TM", DateTime.Now.ToString("HH:mm:ss"));
                cmd.ExecuteNonQuery();
            }
        }

        /// <summary>
        /// Sends the bill reprint OTP by WhatsApp through the gateway named by POS_Config.WhatsApp_Url.
        /// A failure is logged and does not stop the reprint.
        /// </summary>
        public static void sendWhatsappBillReprint(string mobile, string branch, string billNo, string total, string uid, string otp)
        {
            try
            {
                string url = GetTable("select WhatsApp_Url from POS_Config").Rows[0][0].ToString();
                string text = "Bill reprint at " + branch + ": Bill No " + billNo + ", Total " + total + ", by user " + uid + ". OTP " + otp;
                using (WebClient client = new WebClient())
                    client.UploadValues(url, new NameValueCollection { { "number", mobile }, { "text", text } });
            }
            catch (Exception ex)
            {
                writelog("sendWhatsappBillReprint: " + ex.Message);
            }
        }
    }
}
