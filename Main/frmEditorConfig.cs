using System;
using System.Drawing;
using System.Windows.Forms;

namespace Main
{
    /// <summary>
    /// Opened from POS Setting. Nothing yet says what it edits, so it is a plain dialog that closes.
    /// </summary>
    public class frmEditorConfig : Form
    {
        public frmEditorConfig()
        {
            Button btnClose = new Button { Text = "Close", Location = new Point(190, 120), Size = new Size(88, 32) };
            btnClose.Click += (s, e) => Close();
            Controls.Add(btnClose);
            Text = "Editor Config.";
            ClientSize = new Size(290, 160);
            FormBorderStyle = FormBorderStyle.FixedToolWindow;
            StartPosition = FormStartPosition.CenterScreen;
        }
    }
}
