/*
 * Tests for two settings screens. frmNextSetting loads three POS_Config flags into check boxes and
 * writes them back on btnROK. frmagglink matches items by name against exported Zomato and Swiggy
 * menu JSON, then saves the item ids, outlet and settlement choices, and restaurant id. Results
 * are read back from POS_Config, POS_ITEM_LINK and the import text files in
 * Application.StartupPath.
 */
using System.IO;
using System.Windows.Forms;
using Main;
using Xunit;

namespace Tests
{
    public class SettingTests
    {
        [Fact]
        public void PosSettingShowsAndSavesTheThreeFlags()
        {
            Pos.Start("1");
            // The empty Add_Qty checks that an empty value loads as unchecked, the same as
            // 'False'.
            Pos.Sql("update POS_Config set D_Popup = 'True', B_BillMod = 'False', Add_Qty = ''");
            using (var form = Pos.Show(new frmNextSetting()))
            {
                Assert.True(Pos.Get<CheckBox>(form, "chkDayEndPopup").Checked);
                Assert.False(Pos.Get<CheckBox>(form, "chkBillLog").Checked);
                Assert.False(Pos.Get<CheckBox>(form, "chkAddQty").Checked);
                Pos.Get<CheckBox>(form, "chkDayEndPopup").Checked = false;
                Pos.Get<CheckBox>(form, "chkAddQty").Checked = true;
                // The Editor Config button only opens its dialog and does not change the flags.
                Assert.Equal(new[] { "Editor Config." }, Pos.Dialogs(() => Pos.Get<Button>(form, "btnEditorConfig").PerformClick()));
                Pos.Get<Button>(form, "btnROK").PerformClick();
            }
            // Unchecked saves as "False" and checked as "True". B_BillMod, which was left
            // untouched, stays "False".
            Assert.Equal("False|False|True", Pos.Scalar("select D_Popup || '|' || B_BillMod || '|' || Add_Qty from POS_Config"));
        }

        [Fact]
        public void AggLinkReadsBothExportsByNameAndSavesTheLinks()
        {
            Pos.Start("1");
            string zomato = Pos.TempFile("zomato.json"), swiggy = Pos.TempFile("swiggy.json");
            // Zomato names and ids sit at items.catalogueWrappers[].catalogue.name and
            // catalogueId. The lower-case "paneer tikka" still has to match the grid's "Paneer
            // Tikka".
            File.WriteAllText(zomato, "{\"items\":{\"catalogueWrappers\":[{\"catalogue\":{\"name\":\"paneer tikka\",\"catalogueId\":\"Z-1\"}},{\"catalogue\":{\"name\":\"Cold Coffee\",\"catalogueId\":\"Z-9\"}}]}}");
            // Swiggy names and ids sit at data.menu.items_vo[].item.name and a numeric id.
            File.WriteAllText(swiggy, "{\"data\":{\"menu\":{\"items_vo\":[{\"item\":{\"name\":\"Veg Biryani\",\"id\":2002}},{\"item\":{\"name\":\"Lassi\",\"id\":2009}}]}}}");
            // Old import files are deleted, so the asserts see only the unmatched names from this
            // run.
            File.Delete(Path.Combine(Application.StartupPath, "ZomatoItemImport.txt"));
            File.Delete(Path.Combine(Application.StartupPath, "SwiggyItemImport.txt"));
            using (var form = Pos.Show(new frmagglink()))
            {
                var grd = Pos.Get<DataGridView>(form, "grd");
                // Before any read, row 0 shows item Paneer Tikka with its stored ids Z101 and
                // S101.
                Assert.Equal("Paneer Tikka|Z101|S101", grd.Rows[0].Cells[1].Value + "|" + grd.Rows[0].Cells[2].Value + "|" + grd.Rows[0].Cells[3].Value);
                Pos.Get<TextBox>(form, "txtFileName").Text = zomato;
                Pos.Get<Button>(form, "btnread").PerformClick();
                // The radio button chooses which id column the next read fills.
                Pos.Get<RadioButton>(form, "optSwiggy").Checked = true;
                Pos.Get<TextBox>(form, "txtFileName").Text = swiggy;
                Pos.Get<Button>(form, "btnread").PerformClick();
                Assert.Equal("Z-1", grd.Rows[0].Cells[2].Value.ToString());
                Assert.Equal("2002", grd.Rows[1].Cells[3].Value.ToString());
                // With this seed data, list positions 0 and 1 save as 1 and 2.
                Pos.Get<ComboBox>(form, "cbozomatopos").SelectedIndex = 0;
                Pos.Get<ComboBox>(form, "cboswiggypos").SelectedIndex = 1;
                Pos.Get<ComboBox>(form, "cbozomatosett").SelectedIndex = 1;
                Pos.Get<ComboBox>(form, "cboswiggysett").SelectedIndex = 1;
                Pos.Get<TextBox>(form, "txtzomatorestid").Text = "R1";
                Pos.Get<Button>(form, "btnsave").PerformClick();
            }
            // Names that match no grid item are written to the import files: Cold Coffee for
            // Zomato and Lassi for Swiggy.
            Assert.Equal("Cold Coffee", File.ReadAllText(Path.Combine(Application.StartupPath, "ZomatoItemImport.txt")).Trim());
            Assert.Equal("Lassi", File.ReadAllText(Path.Combine(Application.StartupPath, "SwiggyItemImport.txt")).Trim());
            Assert.Equal("R1|1|2|2|2", Pos.Scalar("select Z_RestID || '|' || Z_POS || '|' || S_POS || '|' || Z_S || '|' || S_S from POS_Config"));
            Assert.Equal(3L, Pos.Scalar("select count(*) from POS_ITEM_LINK"));
            // Item 101 gets its Zomato id replaced but keeps S101, because only Swiggy's Veg
            // Biryani was read for the other column.
            Assert.Equal("Z-1|S101", Pos.Scalar("select ZOMATO_ID || '|' || SWIGGY_ID from POS_ITEM_LINK where ITEM_CODE = '101'"));
            // Item 102 had no Zomato id, so the empty value leaves only "|2002".
            Assert.Equal("|2002", Pos.Scalar("select ZOMATO_ID || '|' || SWIGGY_ID from POS_ITEM_LINK where ITEM_CODE = '102'"));
        }

        [Fact]
        public void AggLinkRefusesABlankComboAndABadFile()
        {
            Pos.Start("1");
            string bad = Pos.TempFile("bad.json");
            File.WriteAllText(bad, "not json");
            // The link count is taken before the form opens, so the end of the test can show that
            // nothing was written.
            object links = Pos.Scalar("select count(*) from POS_ITEM_LINK");
            using (var form = Pos.Show(new frmagglink()))
            {
                Pos.Get<TextBox>(form, "txtFileName").Text = bad;
                // Unparseable JSON gives exactly one dialog, whose text starts with "Parse Error".
                Assert.StartsWith("Parse Error", Assert.Single(Pos.Dialogs(() => Pos.Get<Button>(form, "btnread").PerformClick())));
                Pos.Get<ComboBox>(form, "cbozomatopos").SelectedIndex = 0;
                Pos.Get<ComboBox>(form, "cboswiggypos").SelectedIndex = 0;
                // Both the index and the text are cleared, so the settlement counts as blank.
                Pos.Get<ComboBox>(form, "cbozomatosett").SelectedIndex = -1;
                Pos.Get<ComboBox>(form, "cbozomatosett").Text = "";
                Pos.Get<ComboBox>(form, "cboswiggysett").SelectedIndex = 0;
                Pos.Get<TextBox>(form, "txtzomatorestid").Text = "CHANGED";
                Assert.Equal(new[] { "Zomato Settlement: Zomato Settlement Can't be Blank" }, Pos.Dialogs(() => Pos.Get<Button>(form, "btnsave").PerformClick()));
                // Text typed that matches no entry leaves none selected (as on Windows: Mono's Text
                // setter may select one), and is refused as blank.
                Pos.Get<ComboBox>(form, "cbozomatosett").SelectedIndex = -1;
                Pos.Get<ComboBox>(form, "cbozomatosett").Text = "Card";
                Assert.Equal(new[] { "Zomato Settlement: Zomato Settlement Can't be Blank" }, Pos.Dialogs(() => Pos.Get<Button>(form, "btnsave").PerformClick()));
            }
            // The restaurant id is still unchanged, which shows the blank check runs before
            // anything is saved.
            Assert.NotEqual("CHANGED", Pos.Scalar("select Z_RestID from POS_Config"));
            Assert.Equal(links, Pos.Scalar("select count(*) from POS_ITEM_LINK"));
        }
    }
}
