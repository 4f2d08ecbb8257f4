/*
 * Drives frmBillReprint in bill mode and, with the title "KOT Reprint" or "Kitchen Reprint", in
 * KOT mode. Printers, shared with OtpTests, points outlet 1's printers at temp files named per
 * test, turns OTP off and empties the transaction log, so each test sees only its own output and
 * log row. Show opens frmShowBill, and Preview reads its text and closes it.
 */
using System;
using System.IO;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using Restaurant;
using Xunit;

namespace Tests
{
    public class ReprintTests
    {
        /// <summary>
        /// Returns name unchanged, so a caller can write Printers("bill") + "-bill.prn" to name the
        /// same file that was set here.
        /// </summary>
        public static string Printers(string name)
        {
            string kot = Pos.TempFile(name + "-kot.prn"), bill = Pos.TempFile(name + "-bill.prn");
            Pos.Sql("update POS_POS_MST set KOT_Printer = @p0, Bill_Printer = @p1 where ID = '1'", kot, bill);
            Pos.Sql("update POS_Config set Otp_Auth = 'False'");
            Pos.Sql("delete from POS_Transaction_Log");
            return name;
        }

        static string Preview(Form shown)
        {
            // Single throws unless exactly one TextBox exists, which holds for frmShowBill.
            string text = shown.Controls.OfType<TextBox>().Single().Text;
            shown.Close();
            return text;
        }

        [Fact]
        public void BillReprintShowsAndPrintsTheBill()
        {
            Pos.Start("1");
            string bill = Pos.TempFile(Printers("bill") + "-bill.prn");
            using (var form = Pos.Show(new frmBillReprint()))
            {
                // The seed data makes 12 the preselected bill for today's date.
                Assert.Equal("12", Pos.Get<ComboBox>(form, "cboBillNo").Text);
                string shown = null;
                Pos.Dialogs(() => Pos.Get<Button>(form, "btnshow").PerformClick(), d => shown = Preview(d));
                Assert.Contains("Main Branch", shown);
                Assert.Contains("Paneer Tikka", shown);
                Assert.Contains("Veg Biryani", shown);
                Assert.Contains("800.00", shown);
                // Show writes only the preview file and never the printer file.
                Assert.False(File.Exists(bill));

                // With the outlet box hidden, Print takes the outlet that Show found.
                Pos.Get<ComboBox>(form, "cboPos").Visible = false;
                Pos.Get<Button>(form, "btnPrint").PerformClick();
                string printed = File.ReadAllText(bill);
                // The printer copy is the preview body with ESC '@' before it and GS 'V' NUL after
                // it.
                Assert.Equal("\x1b@" + shown + "\x1dV\0", printed);
            }
            // One log row: type REPRINT, description BILL REPRINT, the bill number as Ref_No and
            // user 1 as UID.
            Assert.Equal("REPRINT|BILL REPRINT|12|1", Pos.Scalar("select Trn_Type || '|' || Trn_Desc || '|' || Ref_No || '|' || UID from POS_Transaction_Log"));
        }

        [Fact]
        public void BillReprintRefusesABlankOrUnknownNumber()
        {
            Pos.Start("1");
            string bill = Pos.TempFile(Printers("blank") + "-bill.prn");
            using (var form = Pos.Show(new frmBillReprint()))
            {
                var cboBillNo = Pos.Get<ComboBox>(form, "cboBillNo");
                cboBillNo.Text = "";
                // A blank number is refused with a message before any lookup.
                Assert.Equal(new[] { "Bill Number: Bill Number Can't be Blank" }, Pos.Dialogs(() => Pos.Get<Button>(form, "btnshow").PerformClick()));
                // As on Windows, text typed that matches no bill leaves no bill selected (Mono keeps the last one).
                cboBillNo.SelectedIndex = -1;
                cboBillNo.Text = "99";
                // Leaving the box with a number that matches no bill shows the error and clears
                // the text.
                Assert.Equal(new[] { "Wrong Input: Incorrect Bill Number" }, Pos.Dialogs(() => Pos.Call(form, "cboBillNo_Leave")));
                Assert.Equal("", cboBillNo.Text);
            }
            Assert.False(File.Exists(bill));
        }

        [Fact]
        public void BillReprintListsAnEarlierDayFromHistoryAndHelpPicksABill()
        {
            Pos.Start("1");
            using (var form = Pos.Show(new frmBillReprint()))
            {
                var cboBillNo = Pos.Get<ComboBox>(form, "cboBillNo");
                Pos.Get<DateTimePicker>(form, "dtpDate").Value = new DateTime(2026, 7, 31);
                // Entering the box after a date change reloads the list for that day and
                // preselects its first bill, 11.
                Pos.Call(form, "cboBillNo_Enter");
                Assert.Equal("11", cboBillNo.Text);
                cboBillNo.Text = "";
                // The help dialog lists that day's bills under "Bill Number". Selecting one and
                // invoking the protected OnItemActivate by reflection acts like activating it,
                // which copies the number back into the box.
                var help = Pos.Dialogs(() => Pos.Call(form, "btnBillHelp_Click"), lookup =>
                {
                    var list = lookup.Controls.OfType<ListView>().Single();
                    Assert.Equal("Bill Number", list.Columns[0].Text);
                    Assert.Equal(new[] { "11" }, list.Items.Cast<ListViewItem>().Select(i => i.Text));
                    list.Items[0].Selected = true;
                    list.GetType().GetMethod("OnItemActivate", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).Invoke(list, new object[] { EventArgs.Empty });
                });
                Assert.Equal(new[] { "Bill Help" }, help);
                Assert.Equal("11", cboBillNo.Text);
            }
        }

        [Theory]
        [InlineData("KOT Reprint")]
        [InlineData("Kitchen Reprint")]
        public void KotReprintShowsAndPrintsTheOrder(string title)
        {
            Pos.Start("1");
            string kot = Pos.TempFile(Printers("kotreprint") + "-kot.prn");
            using (var form = Pos.Show(new frmBillReprint { Text = title }))
            {
                // In KOT mode the list holds KOT numbers, and 5 is preselected.
                Assert.Equal("5", Pos.Get<ComboBox>(form, "cboBillNo").Text);
                string shown = null;
                Pos.Dialogs(() => Pos.Get<Button>(form, "btnshow").PerformClick(), d => shown = Preview(d));
                Assert.Contains("KOT No: 5", shown);
                Assert.Contains("Veg Biryani", shown);
                Pos.Get<ComboBox>(form, "cboPos").Visible = false;
                Pos.Get<Button>(form, "btnPrint").PerformClick();
                Assert.Equal("\x1b@" + shown + "\x1dV\0", File.ReadAllText(kot));
            }
            // The KOT reprint is logged with its own description and the KOT number as Ref_No.
            Assert.Equal("REPRINT|KOT REPRINT|5", Pos.Scalar("select Trn_Type || '|' || Trn_Desc || '|' || Ref_No from POS_Transaction_Log"));
        }
    }
}
