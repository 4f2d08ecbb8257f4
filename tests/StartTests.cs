/*
 * Tests startup and the rule for changing the date. The first test calls the private static Main
 * of Main.Program by reflection with user "2", then opens the first three menu items of the main
 * window and records each screen's title. The second test changes POS_USER_RIGHTS and
 * @global.ReportDateLock and checks whether frmBillReprint's date picker is enabled.
 */
using System.Collections.Generic;
using System.Reflection;
using System.Windows.Forms;
using CyveVio;
using Main;
using Restaurant;
using Xunit;

namespace Tests
{
    public class StartTests
    {
        [Fact]
        public void StartOpensTheMainWindowForTheUserAndItsScreens()
        {
            @global.conn.Close();
            var screens = new List<string>();
            var shown = Pos.Dialogs(() => typeof(frmMain).Assembly.GetType("Main.Program").GetMethod("Main", BindingFlags.NonPublic | BindingFlags.Static).Invoke(null, new object[] { new[] { "2" } }),
                main =>
                {
                    // The argument to Main becomes the logged-in user id.
                    Assert.Equal("2", @global.objmain.GetUID());
                    ToolStripItemCollection menu = ((MenuStrip)main.Controls[0]).Items;
                    screens.AddRange(Pos.Dialogs(() => menu[0].PerformClick()));
                    screens.AddRange(Pos.Dialogs(() => menu[1].PerformClick()));
                    screens.AddRange(Pos.Dialogs(() => menu[2].PerformClick(), kot => { Assert.Equal("KOT No.", Pos.Get<Label>(kot, "label3").Text); kot.Close(); }));
                    main.Close();
                });
            Assert.Equal(new[] { "POS" }, shown);
            Assert.Equal(new[] { "POS Setting", "Bill Reprint", "KOT Reprint" }, screens);
        }

        [Fact]
        public void OnlyAnAdminOrAUserWithTheRightMayChangeTheDate()
        {
            Pos.Start("2");
            Pos.Sql("delete from POS_USER_RIGHTS");
            Assert.False(DateEnabled());

            // A rights row for user 2 enables the date, but a set ReportDateLock disables it again
            // for that user.
            Pos.Sql("insert into POS_USER_RIGHTS values ('2', 'RD', 'S', 'AD')");
            Assert.True(DateEnabled());
            @global.ReportDateLock = true;
            Assert.False(DateEnabled());

            Pos.Start("1");
            // User 1 can change the date even with the lock set.
            Assert.True(DateEnabled());
            // ReportDateLock and the rights table are shared state, so both are reset here for
            // later tests.
            @global.ReportDateLock = false;
            Pos.Sql("delete from POS_USER_RIGHTS");
        }

        static bool DateEnabled()
        {
            // Builds and disposes a new form for each check, reading the picker while the form is
            // shown.
            using (var form = Pos.Show(new frmBillReprint()))
                return Pos.Get<DateTimePicker>(form, "dtpDate").Enabled;
        }
    }
}
