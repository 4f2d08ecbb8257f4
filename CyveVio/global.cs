/*
 * Shared static state and helpers: one SqlConnection in conn serves both query methods, which fill
 * a DataSet or DataTable through SqlDataAdapter, and a logger appends timestamped lines to a daily
 * file beside the executable. conn needs a connection string before either query runs.
 */
using System;
using System.Data;
using System.Reflection;

namespace CyveVio
{
	public partial class @global
	{
		public static System.Data.SqlClient.SqlConnection conn = new System.Data.SqlClient.SqlConnection();
		public static string connectionstring = "";
		public static string connString = "";
		public static string MachineName = "";
		public static string CompName = "";
		public static string apppath = System.Reflection.Assembly.GetEntryAssembly().Location;

		public static System.Data.DataSet GetDataset(string strsql, string tbl)
		{
			// Any exception, including a bad query or closed server, yields null, so callers must
			// check for null.
			try
			{
				System.Data.SqlClient.SqlDataAdapter adapter = new System.Data.SqlClient.SqlDataAdapter(strsql, conn);
				System.Data.DataSet ds = new System.Data.DataSet();
				adapter.Fill(ds, tbl);
				return ds;
			}
			catch (Exception)
			{
				return null;
			}
		}

		/// <summary>
		/// Runs a query whose values are passed as @p0, @p1, ... parameters.
		/// </summary>
		public static System.Data.DataTable GetTable(string strsql, params object[] values)
		{
			using (System.Data.SqlClient.SqlCommand cmd = new System.Data.SqlClient.SqlCommand(strsql, conn))
			{
				// Parameters bind by position: values[0] becomes @p0, values[1] becomes @p1.
				for (int i = 0; i < values.Length; i++) cmd.Parameters.AddWithValue("@p" + i, values[i]);
				System.Data.DataTable tbl = new System.Data.DataTable();
				// Unlike GetDataset, errors here propagate to the caller.
				new System.Data.SqlClient.SqlDataAdapter(cmd).Fill(tbl);
				return tbl;
			}
		}

		public static void writelog(string msg)
		{
			// Logging failures are swallowed, so writelog never throws.
			try
			{
				// Logs go to a Doc folder beside the executable, one file per day.
				string logdir = System.IO.Path.GetDirectoryName(apppath) + "/Doc";
				if (System.IO.Directory.Exists(logdir) == false) System.IO.Directory.CreateDirectory(logdir); //create the folder

				//Open the file.
				System.IO.StreamWriter sw = new System.IO.StreamWriter(logdir + "/CyveVio" + System.DateTime.Now.ToString("ddMMyyyy") + ".txt", true);
				sw.WriteLine(System.DateTime.Now.ToString("dd/MM/yyyy HH:mm:ss") + " " + msg);
				sw.Close();
			}
			catch (Exception)
			{
			}
		}
	}
}
