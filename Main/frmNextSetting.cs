/*
 * A settings form that loads three on/off flags from the POS_Config table into check boxes when it
 * opens and writes them back when Save is pressed. Both paths go through the @global helpers:
 * GetDataset on load and ExecuteNon on save, after which the form closes. The Close button skips
 * the write, so edits are dropped. Two further buttons open separate configuration dialogs
 * modally.
 */
using CyveVio;
using System;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;

namespace Main
{
    public class frmNextSetting : Form
    {
        CheckBox chkDayEndPopup;
        private CheckBox chkBillLog;
        private Button btnRClose;
        private Button btnROK;
        private Button btnAggLink;
        private CheckBox chkAddQty;
        private Button btnEditorConfig;
        private IContainer components = null;

        public frmNextSetting()
        {
            InitializeComponent();
        }



        /// <summary>
        /// Closing here leaves POS_Config unchanged, so any check box edits are lost.
        /// </summary>
        private void btnRClose_Click(object sender, EventArgs e)
        {
            this.Close();
        }

        private void btnROK_Click(object sender, EventArgs e)
        {
            // The statement has no WHERE clause, so every row of POS_Config gets the same three
            // flags. bool.ToString writes "True" or "False", which Convert.ToBoolean reads back on
            // load.
            @global.ExecuteNon(@"update POS_Config set Add_Qty='" + chkAddQty.Checked.ToString() + "',D_Popup='" + chkDayEndPopup.Checked.ToString() + "',B_BillMod='" + chkBillLog.Checked.ToString() + "'");
            Close();
        }

        private void frmNextSetting_Load(object sender, EventArgs e)
        {
            // The dataset holds only this query's table, so the loop below can read it as
            // Tables[0].
            DataSet ds = @global.GetDataset(@"Select D_Popup,B_BillMod,Add_Qty from POS_Config ","tbl");
            // With several rows, the last row's values win. With no rows, every box keeps its
            // unchecked designer default.
            foreach (DataRow dr in ds.Tables[0].Rows)
            {

                // Empty text, including a DB null, leaves the box unchanged. Text other than
                // "True" or "False" makes Convert.ToBoolean throw.
                if (dr["B_BillMod"].ToString() != "") chkBillLog.Checked = Convert.ToBoolean(dr["B_BillMod"]);
                // These two lines pass the text, while the line above passes the raw value; for
                // stored text such as "True" or "False" both give the same result.
                if (dr["D_Popup"].ToString() != "") chkDayEndPopup.Checked = Convert.ToBoolean(dr["D_Popup"].ToString());
                if (dr["Add_Qty"].ToString() != "") chkAddQty.Checked = Convert.ToBoolean(dr["Add_Qty"].ToString());


            }
        }

        private void btnAggLink_Click(object sender, EventArgs e)
        {
            frmagglink frm = new frmagglink();
            // Modal, so this form waits until the link dialog closes; a closed modal dialog is not
            // disposed by itself.
            frm.ShowDialog();
            frm.Dispose();
        }

        private void btnEditorConfig_Click(object sender, EventArgs e)
        {
            // Same modal open-then-dispose pattern as the link dialog, so this form resumes only
            // after the editor dialog closes.
            frmEditorConfig frm = new frmEditorConfig();
            frm.ShowDialog();
            frm.Dispose();
        }

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            // components is null unless the designer adds container-owned components; base.Dispose
            // still disposes the form's child controls.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            ComponentResourceManager resources = new ComponentResourceManager(typeof(frmNextSetting));
            this.chkDayEndPopup = new System.Windows.Forms.CheckBox();
            this.chkBillLog = new System.Windows.Forms.CheckBox();
            this.btnRClose = new System.Windows.Forms.Button();
            this.btnROK = new System.Windows.Forms.Button();
            this.btnAggLink = new System.Windows.Forms.Button();
            this.chkAddQty = new System.Windows.Forms.CheckBox();
            this.btnEditorConfig = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // chkDayEndPopup
            // 
            this.chkDayEndPopup.CheckAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.chkDayEndPopup.Location = new System.Drawing.Point(12, 12);
            this.chkDayEndPopup.Name = "chkDayEndPopup";
            this.chkDayEndPopup.Size = new System.Drawing.Size(233, 21);
            this.chkDayEndPopup.TabIndex = 0;
            this.chkDayEndPopup.Text = "1. Deactivate Day End Popup";
            this.chkDayEndPopup.UseVisualStyleBackColor = true;
            // 
            // chkBillLog
            // 
            this.chkBillLog.CheckAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.chkBillLog.Location = new System.Drawing.Point(12, 39);
            this.chkBillLog.Name = "chkBillLog";
            this.chkBillLog.Size = new System.Drawing.Size(233, 21);
            this.chkBillLog.TabIndex = 1;
            this.chkBillLog.Text = "2. Do Not Log Bill Modify";
            this.chkBillLog.UseVisualStyleBackColor = true;
            // 
            // btnRClose
            // 
            this.btnRClose.Font = new System.Drawing.Font("Segoe UI", 9.75F, System.Drawing.FontStyle.Bold);
            this.btnRClose.Image = ((System.Drawing.Image)(resources.GetObject("btnRClose.Image")));
            this.btnRClose.ImageAlign = System.Drawing.ContentAlignment.TopCenter;
            this.btnRClose.Location = new System.Drawing.Point(647, 474);
            this.btnRClose.Name = "btnRClose";
            this.btnRClose.Size = new System.Drawing.Size(102, 42);
            this.btnRClose.TabIndex = 94;
            this.btnRClose.Text = "Close";
            this.btnRClose.TextAlign = System.Drawing.ContentAlignment.BottomCenter;
            this.btnRClose.UseVisualStyleBackColor = true;
            this.btnRClose.Click += new System.EventHandler(this.btnRClose_Click);
            // 
            // btnROK
            // 
            this.btnROK.Font = new System.Drawing.Font("Segoe UI", 9.75F, System.Drawing.FontStyle.Bold);
            this.btnROK.Image = ((System.Drawing.Image)(resources.GetObject("btnROK.Image")));
            this.btnROK.ImageAlign = System.Drawing.ContentAlignment.TopCenter;
            this.btnROK.Location = new System.Drawing.Point(543, 474);
            this.btnROK.Name = "btnROK";
            this.btnROK.Size = new System.Drawing.Size(102, 42);
            this.btnROK.TabIndex = 93;
            this.btnROK.Text = "Save";
            this.btnROK.TextAlign = System.Drawing.ContentAlignment.BottomCenter;
            this.btnROK.UseVisualStyleBackColor = true;
            this.btnROK.Click += new System.EventHandler(this.btnROK_Click);
            // 
            // btnAggLink
            // 
            this.btnAggLink.Location = new System.Drawing.Point(576, 7);
            this.btnAggLink.Name = "btnAggLink";
            this.btnAggLink.Size = new System.Drawing.Size(170, 32);
            this.btnAggLink.TabIndex = 95;
            this.btnAggLink.Text = "Agg. Link";
            this.btnAggLink.UseVisualStyleBackColor = true;
            this.btnAggLink.Click += new System.EventHandler(this.btnAggLink_Click);
            // 
            // chkAddQty
            // 
            this.chkAddQty.CheckAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.chkAddQty.Location = new System.Drawing.Point(12, 66);
            this.chkAddQty.Name = "chkAddQty";
            this.chkAddQty.Size = new System.Drawing.Size(233, 21);
            this.chkAddQty.TabIndex = 96;
            this.chkAddQty.Text = "3. Add Qty";
            this.chkAddQty.UseVisualStyleBackColor = true;
            // 
            // btnEditorConfig
            // 
            this.btnEditorConfig.Location = new System.Drawing.Point(576, 45);
            this.btnEditorConfig.Name = "btnEditorConfig";
            this.btnEditorConfig.Size = new System.Drawing.Size(170, 32);
            this.btnEditorConfig.TabIndex = 97;
            this.btnEditorConfig.Text = "Editor Config.";
            this.btnEditorConfig.UseVisualStyleBackColor = true;
            this.btnEditorConfig.Click += new System.EventHandler(this.btnEditorConfig_Click);
            // 
            // frmNextSetting
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(7F, 17F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(753, 521);
            this.Controls.Add(this.btnEditorConfig);
            this.Controls.Add(this.chkAddQty);
            this.Controls.Add(this.btnAggLink);
            this.Controls.Add(this.btnRClose);
            this.Controls.Add(this.btnROK);
            this.Controls.Add(this.chkBillLog);
            this.Controls.Add(this.chkDayEndPopup);
            this.Font = new System.Drawing.Font("Segoe UI", 9.75F);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedToolWindow;
            this.Margin = new System.Windows.Forms.Padding(4);
            this.Name = "frmNextSetting";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "POS Setting";
            this.Load += new System.EventHandler(this.frmNextSetting_Load);
            this.ResumeLayout(false);

        }

        #endregion
    }
}
