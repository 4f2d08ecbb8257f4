using System;
using System.Data;
using System.Drawing;
using System.Text;
using System.Windows.Forms;
using CyveVio;
using Restaurant;

namespace Main
{
    /// <summary>
    /// The POS's main window (@global.objmain): its menu opens the screens, and the screens ask it
    /// for the business date, the user, the user's rights and the colours.
    /// </summary>
    public class frmMain : Form
    {
        private string strUID;
        private string strNumkey = "";
        private string strNumkeyVal = "";
        private string strTrnType = "";

        public frmMain(string uid)
        {
            strUID = uid;
            MenuStrip menu = new MenuStrip();
            menu.Items.Add("POS Setting", null, (s, e) => new frmNextSetting().ShowDialog());
            menu.Items.Add("Bill Reprint", null, (s, e) => new frmBillReprint().ShowDialog());
            menu.Items.Add("KOT Reprint", null, (s, e) => new frmBillReprint { Text = "KOT Reprint" }.ShowDialog());
            Controls.Add(menu);
            MainMenuStrip = menu;
            Text = "POS";
            ClientSize = new Size(640, 400);
            StartPosition = FormStartPosition.CenterScreen;
        }

        public Color Get_btnbackcolor1() { return Color.SteelBlue; }
        public Color Get_btnbackcolor2() { return Color.MidnightBlue; }
        public Color Get_btnForecolor() { return Color.White; }
        public Color Get_FormBackColor1() { return Color.White; }
        public Color Get_FormBackColor2() { return Color.LightSteelBlue; }

        public string GetUID() { return strUID; }

        /// <summary>
        /// The business date, kept in POS_Config.SysDate as 'yyyy/MM/dd'.
        /// </summary>
        public DateTime Get_SYSDATE()
        {
            return DateTime.ParseExact(@global.GetTable("select SysDate from POS_Config").Rows[0][0].ToString(), "yyyy/MM/dd", System.Globalization.CultureInfo.InvariantCulture);
        }

        public bool Get_AdminRights()
        {
            DataTable tbl = @global.GetTable("select Admin from POS_USER_MST where ID = @p0", strUID);
            return tbl.Rows.Count > 0 && Convert.ToBoolean(tbl.Rows[0][0]);
        }

        /// <summary>
        /// A right is a POS_USER_RIGHTS row with the user and the three codes.
        /// </summary>
        public bool Get_UserRight(string uid, string menu, string type, string right)
        {
            return @global.GetTable("select UID from POS_USER_RIGHTS where UID = @p0 and R_Menu = @p1 and R_Type = @p2 and R_Right = @p3", uid, menu, type, right).Rows.Count > 0;
        }

        /// <summary>
        /// The number of active outlets.
        /// </summary>
        public int Get_POSCOUNT()
        {
            return @global.GetTable("select ID from POS_POS_MST where status = @p0", "A").Rows.Count;
        }

        /// <summary>
        /// Decodes a value that the POS stores encoded: Base64 of UTF-8 text.
        /// </summary>
        public string Dcr_Pass(string value)
        {
            return Encoding.UTF8.GetString(Convert.FromBase64String(value));
        }

        public void Set_Numkey(string value) { strNumkey = value; }
        public string Get_Numkey() { return strNumkey; }
        public void Set_NumkeyVal(string value) { strNumkeyVal = value; }
        public string Get_NumkeyVal() { return strNumkeyVal; }
        public void Set_TrnType(string value) { strTrnType = value; }

        /// <summary>
        /// A modal lookup of the column's values in the table under the where clause; returns the
        /// value picked (double-click or Enter), or "" when it is closed without a pick.
        /// </summary>
        public string Help_OneColum(string table, string column, string header, string title, int left, int top, string where)
        {
            ListView lst = new ListView { Dock = DockStyle.Fill, View = View.Details, FullRowSelect = true, MultiSelect = false };
            lst.Columns.Add(header, 200);
            foreach (DataRow dr in @global.GetTable("select " + column + " from " + table + " where " + where + " order by " + column).Rows)
                lst.Items.Add(dr[0].ToString());
            string picked = "";
            using (Form frm = new Form { Text = title, StartPosition = FormStartPosition.Manual, Location = new Point(left, top), ClientSize = new Size(220, 300) })
            {
                lst.ItemActivate += (s, e) => { picked = lst.SelectedItems[0].Text; frm.Close(); };
                frm.Controls.Add(lst);
                frm.ShowDialog();
            }
            return picked;
        }
    }
}
