/*
 * Maps each item in POS_ITEM_MST to a Zomato and a Swiggy ID and edits the aggregator settings in
 * POS_config. On load, the form binds four combos from POS_Pos_mst and POS_SETTLEMENT_MST, adds
 * one grid row per item with its stored link IDs, and then restores the saved config values. Read
 * fills the ID columns from a Zomato or Swiggy JSON export, matching menu names to item names.
 * Save checks the combos, writes the config, replaces every POS_ITEM_LINK row with the grid's
 * contents and closes the form. All of these handlers address grid cells by column index, so the
 * column order is shared state they all rely on.
 */
using System;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using Newtonsoft.Json;
using Main.Swiggy;
using CyveVio;

namespace Main
{
    /// <summary>
    /// Links each row of POS_ITEM_MST to its Zomato and Swiggy IDs in POS_ITEM_LINK. It also edits
    /// the POS, payment-mode, restaurant-ID and activation fields in POS_config.
    /// </summary>
    public class frmagglink : Form
    {
        /// <summary>
        /// The columns are, by index: 0 Code, 1 Item Name, 2 Zomato ID, 3 Swiggy ID. This order
        /// comes from AddRange in InitializeComponent, and load, Read and Save all use these
        /// numbers, so reordering the columns breaks all three.
        /// </summary>
        private DataGridView grd;
        private DataGridViewTextBoxColumn Code;
        private DataGridViewTextBoxColumn ItemName;
        private DataGridViewTextBoxColumn ZomatoID;
        private DataGridViewTextBoxColumn SwiggyID;
        private Label label1;
        private TextBox txtFileName;
        private Button btnfile;
        private Panel panel1;
        private Button btnread;
        private RadioButton optSwiggy;
        private RadioButton optZomato;
        private Button btnsave;
        private Button btnclose;
        private Label label2;
        private Label label3;
        private ComboBox cbozomatopos;
        private ComboBox cboswiggypos;
        private Label label4;
        private Label label5;
        private ComboBox cbozomatosett;
        private ComboBox cboswiggysett;
        private Label label6;
        private TextBox txtzomatorestid;
        private TextBox txtswiggyrestid;
        private Label label7;
        private CheckBox chkActivate;
        /// <summary>
        /// Dispose releases this container only when it is non-null.
        /// </summary>
        private IContainer components = null;

        /// <summary>
        /// Only the controls are built here. The grid and combos stay empty until the Load handler
        /// runs when the form is first shown.
        /// </summary>
        public frmagglink() => this.InitializeComponent();

        /// <summary>
        /// Doubles single quotes so the value can sit inside a '...' SQL literal. A null value
        /// throws.
        /// </summary>
        private static string SqlText(string value) => value.Replace("'", "''");

        private void btnfile_Click(object sender, EventArgs e)
        {
            // The dialog sets no filter, so any file can be picked. Read then parses it as JSON
            // and reports a failure in a message box.
            OpenFileDialog openFileDialog = new OpenFileDialog();
            if (openFileDialog.ShowDialog() != DialogResult.OK)
                return;
            // Choosing a file only fills the text box, which can also be typed into directly.
            // Nothing is read until Read is clicked.
            this.txtFileName.Text = openFileDialog.FileName;
        }

        /// <summary>
        /// Fills the Zomato ID column (cell 2) or the Swiggy ID column (cell 3) from the chosen
        /// export file. It matches menu names against the Item Name column (cell 1), ignoring case.
        /// </summary>
        private void btnread_Click(object sender, EventArgs e)
        {
            try
            {
                // Both radio buttons sit in panel1, so they exclude each other. Zomato starts
                // checked, so the Swiggy branch runs only after optSwiggy is picked.
                if (this.optZomato.Checked)
                {
                    using (StreamReader streamReader = new StreamReader(this.txtFileName.Text))
                    {
                        // The Zomato export is read as dynamic JSON and must have
                        // items.catalogueWrappers, each with a catalogue holding name and
                        // catalogueId. A missing member throws at run time and lands in the catch
                        // below.
                        dynamic json = JsonConvert.DeserializeObject(streamReader.ReadToEnd());
                        foreach (dynamic wrapper in json.items.catalogueWrappers)
                        {
                            dynamic catalogue = wrapper.catalogue;
                            bool flag = false;
                            // Both sides are upper-cased, so "Paneer Tikka" matches "PANEER
                            // TIKKA". A name with an extra space does not match.
                            for (int index = 0; index <= this.grd.Rows.Count - 1; ++index)
                            {
                                // Every grid row with this name gets the ID, not just the first
                                // one.
                                if (catalogue.name.ToString().ToUpper() == this.grd.Rows[index].Cells[1].FormattedValue.ToString().ToUpper())
                                {
                                    // This overwrites any ID already in the cell, including one
                                    // loaded from POS_ITEM_LINK. Nothing reaches the database
                                    // until Save.
                                    this.grd.Rows[index].Cells[2].Value = catalogue.catalogueId;
                                    flag = true;
                                }
                            }
                            if (!flag)
                            {
                                // The log is opened in append mode in the startup folder, so
                                // unmatched names build up across reads until the file is deleted.
                                using (StreamWriter streamWriter = new StreamWriter(Application.StartupPath + "/ZomatoItemImport.txt", true))
                                    streamWriter.WriteLine(catalogue.name.ToString());
                            }
                        }
                    }
                }
                else
                {
                    using (StreamReader streamReader = new StreamReader(this.txtFileName.Text))
                    {
                        // The Swiggy export is deserialized into the typed SwiggyRoot and walked
                        // through data.menu.items_vo. Each entry's item supplies the name and id.
                        foreach (ItemsVo itemsVo in JsonConvert.DeserializeObject<SwiggyRoot>(streamReader.ReadToEnd()).data.menu.items_vo)
                        {
                            Main.Swiggy.Item item = itemsVo.item;
                            bool flag = false;
                            for (int index = 0; index <= this.grd.Rows.Count - 1; ++index)
                            {
                                if (item.name.ToUpper() == this.grd.Rows[index].Cells[1].FormattedValue.ToString().ToUpper())
                                {
                                    // Swiggy IDs go to cell 3, beside the Zomato IDs in cell 2, so
                                    // reading one export never clears the other's IDs.
                                    this.grd.Rows[index].Cells[3].Value = item.id;
                                    flag = true;
                                }
                            }
                            if (!flag)
                            {
                                using (StreamWriter streamWriter = new StreamWriter(Application.StartupPath + "/SwiggyItemImport.txt", true))
                                    streamWriter.WriteLine(item.name);
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // A missing file, bad JSON or an unexpected shape stops the read at that point.
                // IDs already written to the grid before the error stay in place.
                MessageBox.Show(ex.Message, "Parse Error");
            }
        }

        private void bindzpos()
        {
            // Each combo runs its own query and gets its own DataTable. If two combos shared one
            // table, they would share a binding position and change selection together.
            DataSet dataset = @global.GetDataset("select ID,pos_desc from POS_Pos_mst", "tbl");
            this.cbozomatopos.DataSource = dataset.Tables[0];
            this.cbozomatopos.DisplayMember = "pos_desc";
            this.cbozomatopos.ValueMember = "ID";
            // Index -1 starts the combo with no selection, so Save can tell that nothing was
            // picked.
            this.cbozomatopos.SelectedIndex = -1;
        }

        private void bindspos()
        {
            DataSet dataset = @global.GetDataset("select ID,pos_desc from POS_Pos_mst", "tbl");
            this.cboswiggypos.DataSource = dataset.Tables[0];
            this.cboswiggypos.DisplayMember = "pos_desc";
            this.cboswiggypos.ValueMember = "ID";
            this.cboswiggypos.SelectedIndex = -1;
        }

        private void bindzsett()
        {
            DataSet dataset = @global.GetDataset("select ID,SETT_DESC FROM POS_SETTLEMENT_MST", "TBL");
            this.cbozomatosett.DataSource = dataset.Tables[0];
            this.cbozomatosett.DisplayMember = "SETT_DESC";
            this.cbozomatosett.ValueMember = "ID";
            this.cbozomatosett.SelectedIndex = -1;
        }

        private void bindswiggysett()
        {
            DataSet dataset = @global.GetDataset("select ID,SETT_DESC FROM POS_SETTLEMENT_MST", "TBL");
            this.cboswiggysett.DataSource = dataset.Tables[0];
            this.cboswiggysett.DisplayMember = "SETT_DESC";
            this.cboswiggysett.ValueMember = "ID";
            this.cboswiggysett.SelectedIndex = -1;
        }

        private void frmagglink_Load(object sender, EventArgs e)
        {
            // The combos are bound before the config loop below, because SelectedValue can only
            // select an entry that is already in the bound table.
            this.bindzpos();
            this.bindspos();
            this.bindzsett();
            this.bindswiggysett();
            // A separate link query runs for each item, so load time grows with the item count.
            DataSet dataset = @global.GetDataset("select * from POS_ITEM_MST", "TBL");
            foreach (DataRow itemRow in dataset.Tables[0].Rows)
            {
                string zomatoId = "";
                string swiggyId = "";
                // If an item has several link rows, the last one read wins. An item with no link
                // row shows empty Zomato and Swiggy cells.
                foreach (DataRow linkRow in @global.GetDataset("Select * from POS_ITEM_LINK where ITEM_CODE='" + SqlText(itemRow["ID"].ToString()) + "'", "tbl").Tables[0].Rows)
                {
                    zomatoId = linkRow["zomato_id"].ToString();
                    swiggyId = linkRow["swiggy_id"].ToString();
                }
                // The four values follow the column order: code, description, Zomato ID, Swiggy
                // ID.
                this.grd.Rows.Add(new string[4]
                {
          itemRow["ID"].ToString(),
          itemRow["ITEM_desc"].ToString(),
          zomatoId,
          swiggyId
                });
            }
            // If POS_config holds more than one row, the values from the last row stay on screen.
            foreach (DataRow row in @global.GetDataset("select * from POS_config", "tbl").Tables[0].Rows)
            {
                // An empty Act_Agg leaves the checkbox unchecked. Convert.ToBoolean accepts
                // "True"/"False" text, which is the form Save writes.
                if (row["Act_Agg"].ToString() != "")
                    this.chkActivate.Checked = Convert.ToBoolean(row["Act_Agg"]);
                if (row["z_pos"].ToString() != "")
                {
                    // SelectedValue is set from the stored ID. Text is then set to the matching
                    // item's display text.
                    this.cbozomatopos.SelectedValue = row["Z_POS"].ToString();
                    this.cbozomatopos.Text = this.cbozomatopos.GetItemText(this.cbozomatopos.SelectedItem);
                }
                if (row["S_pos"].ToString() != "")
                {
                    this.cboswiggypos.SelectedValue = row["S_POS"].ToString();
                    this.cboswiggypos.Text = this.cboswiggypos.GetItemText(this.cboswiggypos.SelectedItem);
                }
                if (row["Z_S"].ToString() != "")
                {
                    this.cbozomatosett.SelectedValue = row["Z_S"].ToString();
                    this.cbozomatosett.Text = this.cbozomatosett.GetItemText(this.cbozomatosett.SelectedItem);
                }
                if (row["S_S"].ToString() != "")
                {
                    this.cboswiggysett.SelectedValue = row["S_S"].ToString();
                    this.cboswiggysett.Text = this.cboswiggysett.GetItemText(this.cboswiggysett.SelectedItem);
                }
                // The restaurant IDs are shown as plain text. Unlike the combos, they are not
                // checked on Save, so blanks are stored as empty strings.
                this.txtzomatorestid.Text = row["Z_RestID"].ToString();
                this.txtswiggyrestid.Text = row["S_RestID"].ToString();
            }
        }

        /// <summary>
        /// Closing discards any grid IDs or settings that have not been saved.
        /// </summary>
        private void btnclose_Click(object sender, EventArgs e) => this.Close();

        private void brnsave_Click(object sender, EventArgs e)
        {
            // A combo must hold one of its entries: blank text, or text typed that matches no entry
            // (no SelectedValue), fails here. The bind methods leave each combo on index -1, so an
            // untouched combo fails too.
            if (this.cbozomatopos.Text == "" || this.cbozomatopos.SelectedValue == null)
            {
                MessageBox.Show("Zomato POS Can't be Blank", "Zomato POS");
            }
            else if (this.cboswiggypos.Text == "" || this.cboswiggypos.SelectedValue == null)
            {
                MessageBox.Show("Swiggy POS Can't be Blank", "Swiggy POS");
            }
            else if (this.cbozomatosett.Text == "" || this.cbozomatosett.SelectedValue == null)
            {
                MessageBox.Show("Zomato Settlement Can't be Blank", "Zomato Settlement");
            }
            else if (this.cboswiggysett.Text == "" || this.cboswiggysett.SelectedValue == null)
            {
                MessageBox.Show("Swiggy Settlement Can't be Blank", "Swiggy Settlement");
            }
            else
            {
                // There is no WHERE clause, so every POS_Config row gets these values. Act_Agg is
                // saved as "True" or "False", which Convert.ToBoolean in the load handler reads
                // back.
                @global.ExecuteNon("update POS_Config set Act_Agg='" + this.chkActivate.Checked.ToString() + "', Z_RestID='" + SqlText(this.txtzomatorestid.Text) + "',S_RestID='" + SqlText(this.txtswiggyrestid.Text) + "', Z_POS='" + SqlText(this.cbozomatopos.SelectedValue.ToString()) + "',S_POS='" + SqlText(this.cboswiggypos.SelectedValue.ToString()) + "',Z_S='" + SqlText(this.cbozomatosett.SelectedValue.ToString()) + "',S_S='" + SqlText(this.cboswiggysett.SelectedValue.ToString()) + "'");
                // Links are rebuilt from the grid: every stored link is deleted, then one row per
                // item code is inserted. A failure after this delete leaves only the rows inserted
                // so far.
                @global.ExecuteNon("Delete From POS_ITEM_LINK");
                // The loop covers every grid row, including the new-entry row at the bottom, which
                // the check below filters out.
                for (int index = 0; index <= this.grd.Rows.Count - 1; ++index)
                {
                    // Rows with a blank code are skipped, which also drops the grid's empty
                    // new-entry row at the bottom.
                    if (this.grd.Rows[index].Cells[0].FormattedValue.ToString() != "")
                        @global.ExecuteNon("insert into POS_ITEM_LINK(ITEM_CODE,ZOMATO_ID,SWIGGY_ID) VALUES('" + SqlText(this.grd.Rows[index].Cells[0].FormattedValue.ToString()) + "','" + SqlText(this.grd.Rows[index].Cells[2].FormattedValue.ToString()) + "','" + SqlText(this.grd.Rows[index].Cells[3].FormattedValue.ToString()) + "')");
                }
                // The form closes only after the config update and all inserts have run. A failed
                // check above shows its message and leaves the form open for correction.
                this.Close();
            }
        }

        /// <summary>
        /// The designer-built controls are disposed through the Form base class. The extra
        /// container is disposed only when disposing is true.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && this.components != null)
                this.components.Dispose();
            base.Dispose(disposing);
        }

        /// <summary>
        /// The designer sets up the layout. Code and Item Name are read-only, so only the two ID
        /// columns can be edited by hand. The Save button is wired to brnsave_Click, and Load to
        /// frmagglink_Load, which fills the form.
        /// </summary>
        private void InitializeComponent()
        {
            this.grd = new DataGridView();
            this.Code = new DataGridViewTextBoxColumn();
            this.ItemName = new DataGridViewTextBoxColumn();
            this.ZomatoID = new DataGridViewTextBoxColumn();
            this.SwiggyID = new DataGridViewTextBoxColumn();
            this.label1 = new Label();
            this.txtFileName = new TextBox();
            this.btnfile = new Button();
            this.panel1 = new Panel();
            this.btnread = new Button();
            this.optSwiggy = new RadioButton();
            this.optZomato = new RadioButton();
            this.btnsave = new Button();
            this.btnclose = new Button();
            this.label2 = new Label();
            this.label3 = new Label();
            this.cbozomatopos = new ComboBox();
            this.cboswiggypos = new ComboBox();
            this.label4 = new Label();
            this.label5 = new Label();
            this.cbozomatosett = new ComboBox();
            this.cboswiggysett = new ComboBox();
            this.label6 = new Label();
            this.txtzomatorestid = new TextBox();
            this.txtswiggyrestid = new TextBox();
            this.label7 = new Label();
            this.chkActivate = new CheckBox();
            ((ISupportInitialize)this.grd).BeginInit();
            this.panel1.SuspendLayout();
            this.SuspendLayout();
            this.grd.BackgroundColor = Color.White;
            this.grd.ColumnHeadersHeightSizeMode = DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.grd.Columns.AddRange(this.Code, this.ItemName, this.ZomatoID, this.SwiggyID);
            this.grd.GridColor = Color.White;
            this.grd.Location = new Point(8, 103);
            this.grd.Margin = new Padding(4);
            this.grd.Name = "grd";
            this.grd.Size = new Size(561, 483);
            this.grd.TabIndex = 0;
            this.Code.HeaderText = "Code";
            this.Code.Name = "Code";
            this.Code.ReadOnly = true;
            this.ItemName.HeaderText = "Item Name";
            this.ItemName.Name = "ItemName";
            this.ItemName.ReadOnly = true;
            this.ItemName.Width = 200;
            this.ZomatoID.HeaderText = "Zomato ID";
            this.ZomatoID.Name = "ZomatoID";
            this.SwiggyID.HeaderText = "Swiggy ID";
            this.SwiggyID.Name = "SwiggyID";
            this.label1.AutoSize = true;
            this.label1.Location = new Point(14, 35);
            this.label1.Name = "label1";
            this.label1.Size = new Size(134, 17);
            this.label1.TabIndex = 1;
            this.label1.Text = "Select Json File Name";
            this.txtFileName.Location = new Point(155, 35);
            this.txtFileName.Name = "txtFileName";
            this.txtFileName.Size = new Size(375, 25);
            this.txtFileName.TabIndex = 2;
            this.btnfile.Location = new Point(533, 34);
            this.btnfile.Name = "btnfile";
            this.btnfile.Size = new Size(34, 27);
            this.btnfile.TabIndex = 3;
            this.btnfile.Text = "F1";
            this.btnfile.UseVisualStyleBackColor = true;
            this.btnfile.Click += new EventHandler(this.btnfile_Click);
            this.panel1.Controls.Add(this.btnread);
            this.panel1.Controls.Add(this.optSwiggy);
            this.panel1.Controls.Add(this.optZomato);
            this.panel1.Location = new Point(59, 64);
            this.panel1.Name = "panel1";
            this.panel1.Size = new Size(471, 34);
            this.panel1.TabIndex = 4;
            this.btnread.Location = new Point(279, 4);
            this.btnread.Name = "btnread";
            this.btnread.Size = new Size(88, 25);
            this.btnread.TabIndex = 2;
            this.btnread.Text = "Read";
            this.btnread.UseVisualStyleBackColor = true;
            this.btnread.Click += new EventHandler(this.btnread_Click);
            this.optSwiggy.AutoSize = true;
            this.optSwiggy.Location = new Point(167, 6);
            this.optSwiggy.Name = "optSwiggy";
            this.optSwiggy.Size = new Size(73, 21);
            this.optSwiggy.TabIndex = 1;
            this.optSwiggy.Text = "SWIGGY";
            this.optSwiggy.UseVisualStyleBackColor = true;
            this.optZomato.AutoSize = true;
            this.optZomato.Checked = true;
            this.optZomato.Location = new Point(50, 5);
            this.optZomato.Name = "optZomato";
            this.optZomato.Size = new Size(78, 21);
            this.optZomato.TabIndex = 0;
            this.optZomato.TabStop = true;
            this.optZomato.Text = "ZOMATO";
            this.optZomato.UseVisualStyleBackColor = true;
            this.btnsave.Location = new Point(391, 660);
            this.btnsave.Name = "btnsave";
            this.btnsave.Size = new Size(88, 32);
            this.btnsave.TabIndex = 5;
            this.btnsave.Text = "Save";
            this.btnsave.UseVisualStyleBackColor = true;
            this.btnsave.Click += new EventHandler(this.brnsave_Click);
            this.btnclose.Location = new Point(482, 660);
            this.btnclose.Name = "btnclose";
            this.btnclose.Size = new Size(88, 32);
            this.btnclose.TabIndex = 6;
            this.btnclose.Text = "Close";
            this.btnclose.UseVisualStyleBackColor = true;
            this.btnclose.Click += new EventHandler(this.btnclose_Click);
            this.label2.AutoSize = true;
            this.label2.Location = new Point(8, 595);
            this.label2.Name = "label2";
            this.label2.Size = new Size(81, 17);
            this.label2.TabIndex = 7;
            this.label2.Text = "Zomato POS";
            this.label3.AutoSize = true;
            this.label3.Location = new Point(8, 630);
            this.label3.Name = "label3";
            this.label3.Size = new Size(77, 17);
            this.label3.TabIndex = 8;
            this.label3.Text = "Swiggy POS";
            this.cbozomatopos.FormattingEnabled = true;
            this.cbozomatopos.Location = new Point(92, 594);
            this.cbozomatopos.Name = "cbozomatopos";
            this.cbozomatopos.Size = new Size(164, 25);
            this.cbozomatopos.TabIndex = 9;
            this.cboswiggypos.FormattingEnabled = true;
            this.cboswiggypos.Location = new Point(92, 626);
            this.cboswiggypos.Name = "cboswiggypos";
            this.cboswiggypos.Size = new Size(164, 25);
            this.cboswiggypos.TabIndex = 10;
            this.label4.AutoSize = true;
            this.label4.Location = new Point(267, 597);
            this.label4.Name = "label4";
            this.label4.Size = new Size(149, 17);
            this.label4.TabIndex = 11;
            this.label4.Text = "Zomato Payment  Mode";
            this.label5.AutoSize = true;
            this.label5.Location = new Point(267, 630);
            this.label5.Name = "label5";
            this.label5.Size = new Size(145, 17);
            this.label5.TabIndex = 12;
            this.label5.Text = "Swiggy Payment  Mode";
            this.cbozomatosett.FormattingEnabled = true;
            this.cbozomatosett.Location = new Point(420, 595);
            this.cbozomatosett.Name = "cbozomatosett";
            this.cbozomatosett.Size = new Size(150, 25);
            this.cbozomatosett.TabIndex = 13;
            this.cboswiggysett.FormattingEnabled = true;
            this.cboswiggysett.Location = new Point(420, 627);
            this.cboswiggysett.Name = "cboswiggysett";
            this.cboswiggysett.Size = new Size(150, 25);
            this.cboswiggysett.TabIndex = 14;
            this.label6.AutoSize = true;
            this.label6.Location = new Point(10, 663);
            this.label6.Name = "label6";
            this.label6.Size = new Size(98, 17);
            this.label6.TabIndex = 15;
            this.label6.Text = "Zomato Rest ID";
            this.txtzomatorestid.Location = new Point(108, 660);
            this.txtzomatorestid.Name = "txtzomatorestid";
            this.txtzomatorestid.Size = new Size(79, 25);
            this.txtzomatorestid.TabIndex = 16;
            this.txtswiggyrestid.Location = new Point(295, 660);
            this.txtswiggyrestid.Name = "txtswiggyrestid";
            this.txtswiggyrestid.Size = new Size(82, 25);
            this.txtswiggyrestid.TabIndex = 18;
            this.label7.AutoSize = true;
            this.label7.Location = new Point(200, 663);
            this.label7.Name = "label7";
            this.label7.Size = new Size(94, 17);
            this.label7.TabIndex = 17;
            this.label7.Text = "Swiggy Rest ID";
            this.chkActivate.AutoSize = true;
            this.chkActivate.Location = new Point(238, 6);
            this.chkActivate.Name = "chkActivate";
            this.chkActivate.Size = new Size(72, 21);
            this.chkActivate.TabIndex = 19;
            this.chkActivate.Text = "Activate";
            this.chkActivate.UseVisualStyleBackColor = true;
            this.AutoScaleDimensions = new SizeF(7f, 17f);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.ClientSize = new Size(576, 697);
            this.Controls.Add(this.chkActivate);
            this.Controls.Add(this.txtswiggyrestid);
            this.Controls.Add(this.label7);
            this.Controls.Add(this.txtzomatorestid);
            this.Controls.Add(this.label6);
            this.Controls.Add(this.cboswiggysett);
            this.Controls.Add(this.cbozomatosett);
            this.Controls.Add(this.label5);
            this.Controls.Add(this.label4);
            this.Controls.Add(this.cboswiggypos);
            this.Controls.Add(this.cbozomatopos);
            this.Controls.Add(this.label3);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.btnclose);
            this.Controls.Add(this.btnsave);
            this.Controls.Add(this.panel1);
            this.Controls.Add(this.btnfile);
            this.Controls.Add(this.txtFileName);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.grd);
            this.Font = new Font("Segoe UI", 9.75f, FontStyle.Regular, GraphicsUnit.Point, (byte)0);
            this.FormBorderStyle = FormBorderStyle.FixedToolWindow;
            this.Margin = new Padding(4);
            this.Name = nameof(frmagglink);
            this.StartPosition = FormStartPosition.CenterScreen;
            this.Text = "Agg. Item Link";
            this.Load += new EventHandler(this.frmagglink_Load);
            ((ISupportInitialize)this.grd).EndInit();
            this.panel1.ResumeLayout(false);
            this.panel1.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
