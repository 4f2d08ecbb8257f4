/*
 * Runs as a single instance that opens one shared SQL Server connection from settings in a
 * startup.sys file, then polls the POS_Print_Que table on a worker thread. Rows whose OB column is
 * "O" are printed through OrderPrint, and every row read is then deleted from the queue. Both the
 * connection step and the polling loop log their errors and retry without limit.
 */
using System;
using System.Collections;
using System.Data;
using System.Data.SqlClient;
using System.Diagnostics;
using System.IO;
using System.Linq;

namespace CyveVio
{
    class Program
    {
        static void Main(string[] args)
        {
            string thisprocessname = System.Diagnostics.Process.GetCurrentProcess().ProcessName;
            // The count includes this process, so any value above one means another copy with the
            // same process name is already running.
            if (Process.GetProcesses().Count(p => p.ProcessName == thisprocessname) > 1) return;
            // The connection must be open before the polling thread starts, since that thread
            // reads and deletes through the shared global.conn.
            checkconnection();

            // A new Thread is a foreground thread by default, so the process keeps running after
            // Main returns.
            System.Threading.Thread t2 = new System.Threading.Thread(new System.Threading.ThreadStart(PrintOrderBill));

            t2.Start();
        }
        private static void checkconnection()
        {
            retry:
            try
            {
                global.apppath = System.Reflection.Assembly.GetExecutingAssembly().Location;
                // Drops the last 15 characters of the assembly's full path, and the rest becomes
                // the prefix for "\\startup.sys" below.
                global.apppath = global.apppath.Substring(0, global.apppath.Length - 15);
                ArrayList arrline = new ArrayList();

                string server, user, password;
                string line, initialcat;
                using (StreamReader sr = new StreamReader(global.apppath + "\\startup.sys"))
                {
                    while ((line = sr.ReadLine()) != null)
                    {
                        arrline.Add(line);
                    }
                }
                initialcat = arrline[1].ToString();
                server = arrline[2].ToString();
                user = arrline[3].ToString();
                password = arrline[4].ToString();

                global.MachineName = System.Net.Dns.GetHostName();
                // With SqlClient, a Connect Timeout of 0 makes Open wait with no time limit.
                global.connectionstring = "Server= " + server + " ;Initial Catalog=" + initialcat + ";user id = " + user + " ;password=" + password + ";Connect Timeout=0";

                // The logged text is the connection string without the password.
                global.writelog("Server= " + server + " ;Initial Catalog=" + initialcat + ";user id = " + user + ";Connect Timeout=0");
                if (global.conn.State == System.Data.ConnectionState.Closed)
                {
                    global.conn.ConnectionString = global.connectionstring;
                    global.conn.Open();
                }
                if (global.conn != null && global.conn.State == System.Data.ConnectionState.Closed)
                {
                    System.Threading.Thread.Sleep(2000);
                }
            }
            catch (Exception ex)
            {
                System.Threading.Thread.Sleep(3000);
                global.writelog(ex.Message);
                // Retries every three seconds with no limit, on the same stack frame however long
                // the outage lasts.
                goto retry;
            }
        }
        private static void PrintOrderBill()
        {
            poll:
            try
            {
                while (true)
                {
                    // Each pass reads the whole queue into a new DataSet.
                    SqlDataAdapter DA = new SqlDataAdapter("Select * from POS_Print_Que", global.conn);
                    DataSet DS = new DataSet();
                    DA.Fill(DS);
                    foreach (DataRow dr in DS.Tables[0].Rows)
                    {
                        if (dr["OB"].ToString() == "O")
                        {
                            string rev = dr["Flag"].ToString();
                            // A Flag of "O" is passed to PrintOrder as an empty string, and any
                            // other Flag value is passed unchanged.
                            if (rev == "O")
                            rev = "";

                            Console.WriteLine("KOT Number: " + dr["REF_No"].ToString() + " Printed");
                            global.writelog("KOT Number: " + dr["REF_No"].ToString() + " Printed");
                            OrderPrint orderPrint = new OrderPrint();
                            orderPrint.PrintOrder(Convert.ToDateTime(dr["DT"]), dr["POS_CODE"].ToString(), dr["REF_No"].ToString(), false, rev);
                        }
                        #region Delete
                        SqlCommand cmd = new SqlCommand();
                        // Deletion runs for every row, printed or not; if PrintOrder throws first,
                        // the row stays and is read again on the next poll.
                        cmd.CommandText = "Delete From POS_Print_Que where POS_CODE=@PosCode and Ref_No=@RefNo and OB=@OB ";
                        cmd.Parameters.AddWithValue("@PosCode", dr["POS_CODE"].ToString());
                        cmd.Parameters.AddWithValue("@RefNo", dr["REF_No"].ToString());
                        cmd.Parameters.AddWithValue("@OB", dr["OB"].ToString());
                        cmd.Connection = global.conn;
                        cmd.ExecuteNonQuery();
                        #endregion
                    }
                    Console.WriteLine("Running.....");
                    System.Threading.Thread.Sleep(2000);
                }
            }
            catch (Exception ex)
            {
                global.writelog("PrintOrderBill: " + ex.Message);
                // After reconnecting, polling resumes on this thread, one poll every two seconds
                // while a print keeps failing.
                checkconnection();
                System.Threading.Thread.Sleep(2000);
                goto poll;
            }
        }
    }

   
}
