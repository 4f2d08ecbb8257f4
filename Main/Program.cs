using System;
using System.IO;
using System.Windows.Forms;
using CyveVio;

namespace Main
{
    static class Program
    {
        /// <summary>
        /// Starts the POS on its main window for the user id given on the command line.
        /// </summary>
        [STAThread]
        static void Main(string[] args)
        {
            // startup.sys beside the program: line 0 unused, then catalog, server, user and password.
            string[] arrline = File.ReadAllLines(Path.Combine(Path.GetDirectoryName(@global.apppath), "startup.sys"));
            @global.connectionstring = "Server= " + arrline[2] + " ;Initial Catalog=" + arrline[1] + ";user id = " + arrline[3] + " ;password=" + arrline[4];
            @global.conn.ConnectionString = @global.connectionstring;
            @global.conn.Open();
            @global.MachineName = Environment.MachineName;
            @global.ReportDateLock = Convert.ToBoolean(@global.GetTable("select Report_Lock from POS_Config").Rows[0][0]);

            Application.EnableVisualStyles();
            @global.objmain = new frmMain(args.Length > 0 ? args[0] : "");
            Application.Run(@global.objmain);
        }
    }
}
