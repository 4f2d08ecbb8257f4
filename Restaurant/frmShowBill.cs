/*
 * A form that reads OrderPrint.PreviewFile once, in its constructor, into a read-only monospaced
 * text box with a Close button. Reopening the form is the only way to see later output.
 */
using System;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using CyveVio;

namespace Restaurant
{
    /// <summary>
    /// Shows the preview file that BillPrint and OrderPrint write, read-only.
    /// </summary>
    public class frmShowBill : Form
    {
        public frmShowBill()
        {
            // The monospaced font keeps the padded columns of bills and tickets aligned.
            TextBox txtBill = new TextBox { Multiline = true, ReadOnly = true, ScrollBars = ScrollBars.Vertical, Dock = DockStyle.Fill, Font = new Font(FontFamily.GenericMonospace, 9F), Text = File.ReadAllText(OrderPrint.PreviewFile) };
            Button btnClose = new Button { Text = "Close", Dock = DockStyle.Bottom, Height = 32 };
            btnClose.Click += (s, e) => Close();
            // The fill box is added first, so the bottom-docked button is laid out first and the
            // box fills only the space left above it.
            Controls.Add(txtBill);
            Controls.Add(btnClose);
            Text = "Bill";
            ClientSize = new Size(360, 480);
            StartPosition = FormStartPosition.CenterScreen;
        }
    }
}
