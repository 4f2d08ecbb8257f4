using System;
using System.Drawing;
using System.Windows.Forms;
using CyveVio;

namespace Restaurant
{
    /// <summary>
    /// A number pad dialog. Its caption says what is asked (objmain.Get_Numkey); OK stores the digits
    /// typed through objmain.Set_NumkeyVal.
    /// </summary>
    public class frmnumkey : Form
    {
        private TextBox txtValue = new TextBox { Location = new Point(10, 10), Size = new Size(170, 25), ReadOnly = true };

        public frmnumkey()
        {
            Controls.Add(txtValue);
            string[] keys = { "7", "8", "9", "4", "5", "6", "1", "2", "3", "Clear", "0", "OK" };
            for (int i = 0; i < keys.Length; i++)
            {
                Button btn = new Button { Text = keys[i], Name = "btn" + keys[i], Location = new Point(10 + i % 3 * 58, 42 + i / 3 * 42), Size = new Size(54, 38) };
                btn.Click += Key_Click;
                Controls.Add(btn);
            }
            // The caller names what is asked after making the pad, so the caption is set on load.
            Load += (s, e) => Text = @global.objmain.Get_Numkey();
            ClientSize = new Size(190, 214);
            FormBorderStyle = FormBorderStyle.FixedToolWindow;
            StartPosition = FormStartPosition.CenterScreen;
        }

        private void Key_Click(object sender, EventArgs e)
        {
            string key = ((Button)sender).Text;
            if (key == "Clear")
                txtValue.Text = "";
            else if (key == "OK")
            {
                @global.objmain.Set_NumkeyVal(txtValue.Text);
                Close();
            }
            else
                txtValue.Text += key;
        }
    }
}
