/*
 * Tests the OTP check run by frmBillReprint's Print button. PrintWithOtp turns OTP on in
 * POS_Config and points WhatsApp_Url at a Pos.Stub gateway that appends each message it receives
 * to an outbox file. It then clicks Print and answers the number pad with digits built from the
 * last OTP sent. It returns the dialog titles shown and passes out the messages and the bill
 * printer file.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using Restaurant;
using Xunit;

namespace Tests
{
    public class OtpTests
    {
        const string Port = "18081";

        static List<string> PrintWithOtp(string operation, Func<string, string> typed, out string[] messages, out string bill)
        {
            Pos.Start("1");
            // Printers turns Otp_Auth off and clears the transaction log, so the update below has
            // to switch OTP back on after it.
            bill = Pos.TempFile(ReprintTests.Printers("otp") + "-bill.prn");
            string outbox = Pos.TempFile("outbox.txt");
            // Otp_Operation is stored Base64-encoded. The tests show that a last field of 0
            // ("1#1#0") skips the OTP for reprints.
            Pos.Sql("update POS_Config set Otp_Auth = 'True', Otp_Operation = @p0, WhatsApp_Url = @p1",
                Convert.ToBase64String(Encoding.UTF8.GetBytes(operation)), "http://127.0.0.1:" + Port + "/");
            using (var gateway = Pos.Stub("WhatsApp", Port, outbox))
            using (var form = Pos.Show(new frmBillReprint()))
            {
                // Waits for the gateway's first output line before anything is sent to it.
                gateway.StandardOutput.ReadLine();
                try
                {
                    Action<Form> pad = numkey =>
                    {
                        // Any dialog other than the number pad, such as the "Try Again" message,
                        // is just closed.
                        if (!(numkey is frmnumkey)) { numkey.Close(); return; }
                        // The OTP is the last word of the last outbox line. Each character of
                        // typed(otp) clicks the pad button named "btn" plus that digit.
                        string otp = File.ReadAllLines(outbox).Last().Split(' ').Last();
                        foreach (char digit in typed(otp)) ((Button)numkey.Controls["btn" + digit]).PerformClick();
                        ((Button)numkey.Controls["btnOK"]).PerformClick();
                    };
                    return Pos.Dialogs(() => Pos.Get<Button>(form, "btnPrint").PerformClick(), pad);
                }
                finally
                {
                    // This runs in finally, so messages are captured even when an action throws,
                    // and the gateway is killed so its port is free for the next test.
                    messages = File.Exists(outbox) ? File.ReadAllLines(outbox) : new string[0];
                    gateway.Kill();
                }
            }
        }

        [Fact]
        public void TheRightOtpPrintsTheBill()
        {
            var dialogs = PrintWithOtp("1#1#1", otp => otp, out string[] messages, out string bill);

            // One OTP goes to every number, and is asked for once.
            Assert.Equal(new[] { "OTP" }, dialogs);
            // Fields are tab-separated with the phone number first. Both numbers receive the same
            // code.
            Assert.Equal(new[] { "919000000001", "919000000002" }, messages.Select(m => m.Split('\t')[0]));
            string otp = messages[0].Split(' ').Last();
            Assert.Matches("^[0-9]{6}$", otp);
            Assert.All(messages, m => Assert.EndsWith("OTP " + otp, m));
            Assert.Contains("Bill No 12, Total 800.00", messages[0]);
            Assert.Contains("Bill No: 12", File.ReadAllText(bill));
            Assert.Equal("BILL REPRINT", Pos.Scalar("select Trn_Desc from POS_Transaction_Log"));
        }

        [Fact]
        public void AWrongOtpPrintsAndLogsNothing()
        {
            // Always six digits that differ from the real OTP: "000000" unless the OTP itself is
            // "000000".
            var dialogs = PrintWithOtp("1#1#1", otp => otp == "000000" ? "111111" : "000000", out string[] messages, out string bill);

            // After a wrong code there is a retry message but no second OTP prompt. The two
            // messages show that no new OTP is sent.
            Assert.Equal(new[] { "OTP", "Try Again..: Incorrect Otp" }, dialogs);
            Assert.Equal(2, messages.Length);
            Assert.False(File.Exists(bill));
            Assert.Null(Pos.Scalar("select Trn_Desc from POS_Transaction_Log"));
        }

        [Fact]
        public void WithTheOperationOffTheBillPrintsWithNoOtp()
        {
            var dialogs = PrintWithOtp("1#1#0", otp => otp, out string[] messages, out string bill);

            Assert.Empty(dialogs);
            Assert.Empty(messages);
            Assert.Contains("Bill No: 12", File.ReadAllText(bill));
        }
    }
}
