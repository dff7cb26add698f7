using System;
using System.Collections.Generic;
using System.Windows.Forms;
using PELDEBEX.ServerCluster.Event.EventLog;
namespace Event.LogPanel
{
  partial class frmFilter
  {
    /// <summary>
    /// Required designer variable.
    /// </summary>
    private System.ComponentModel.IContainer components = null;

    /// <summary>
    /// Clean up any resources being used.
    /// </summary>
    /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
    protected override void Dispose(bool disposing)
    {
        if (disposing)
        {
            PELDEBEX.Client.Language.LanguageService.OnLanguageChanged -= new PELDEBEX.Client.Language.LanguageChangedDlg(LanguageService_OnLanguageChanged);
            if (components != null)
            {
                components.Dispose();
            }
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(frmFilter));
            this.lblTimestamp = new System.Windows.Forms.Label();
            this.cmbTimestamp = new DevExpress.XtraEditors.ComboBoxEdit();
            this.lblType = new System.Windows.Forms.Label();
            this.lstType = new DevExpress.XtraEditors.CheckedComboBoxEdit();
            this.cmdCancel = new DevExpress.XtraEditors.SimpleButton();
            this.cmdOK = new DevExpress.XtraEditors.SimpleButton();
            this.lblUser = new System.Windows.Forms.Label();
            this.lstUser = new DevExpress.XtraEditors.CheckedComboBoxEdit();
            ((System.ComponentModel.ISupportInitialize)(this.cmbTimestamp.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.lstType.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.lstUser.Properties)).BeginInit();
            this.SuspendLayout();
            // 
            // lblTimestamp
            // 
            this.lblTimestamp.AutoSize = true;
            this.lblTimestamp.Location = new System.Drawing.Point(29, 51);
            this.lblTimestamp.Margin = new System.Windows.Forms.Padding(20);
            this.lblTimestamp.Name = "lblTimestamp";
            this.lblTimestamp.Size = new System.Drawing.Size(64, 13);
            this.lblTimestamp.TabIndex = 0;
            this.lblTimestamp.Text = "Time range:";
            // 
            // cmbTimestamp
            // 
            this.cmbTimestamp.Location = new System.Drawing.Point(114, 48);
            this.cmbTimestamp.Name = "cmbTimestamp";
            this.cmbTimestamp.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.cmbTimestamp.Properties.TextEditStyle = DevExpress.XtraEditors.Controls.TextEditStyles.DisableTextEditor;
            this.cmbTimestamp.Size = new System.Drawing.Size(142, 20);
            this.cmbTimestamp.TabIndex = 1;
            // 
            // lblType
            // 
            this.lblType.AutoSize = true;
            this.lblType.Location = new System.Drawing.Point(29, 83);
            this.lblType.Margin = new System.Windows.Forms.Padding(20);
            this.lblType.Name = "lblType";
            this.lblType.Size = new System.Drawing.Size(64, 13);
            this.lblType.TabIndex = 4;
            this.lblType.Text = "Event type:";
            // 
            // lstType
            // 
            this.lstType.Location = new System.Drawing.Point(114, 80);
            this.lstType.Name = "lstType";
            this.lstType.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.lstType.Size = new System.Drawing.Size(142, 20);
            this.lstType.TabIndex = 6;
            // 
            // cmdCancel
            // 
            this.cmdCancel.Location = new System.Drawing.Point(148, 122);
            this.cmdCancel.Name = "cmdCancel";
            this.cmdCancel.Size = new System.Drawing.Size(75, 23);
            this.cmdCancel.TabIndex = 12;
            this.cmdCancel.Text = "&Cancel";
            this.cmdCancel.Click += new System.EventHandler(this.cmdCancel_Click);
            // 
            // cmdOK
            // 
            this.cmdOK.Location = new System.Drawing.Point(67, 122);
            this.cmdOK.Name = "cmdOK";
            this.cmdOK.Size = new System.Drawing.Size(75, 23);
            this.cmdOK.TabIndex = 13;
            this.cmdOK.Text = "&OK";
            this.cmdOK.Click += new System.EventHandler(this.cmdOK_Click);
            // 
            // lblUser
            // 
            this.lblUser.AutoSize = true;
            this.lblUser.Location = new System.Drawing.Point(29, 18);
            this.lblUser.Margin = new System.Windows.Forms.Padding(20);
            this.lblUser.Name = "lblUser";
            this.lblUser.Size = new System.Drawing.Size(33, 13);
            this.lblUser.TabIndex = 14;
            this.lblUser.Text = "User:";
            // 
            // lstUser
            // 
            this.lstUser.Location = new System.Drawing.Point(114, 15);
            this.lstUser.Name = "lstUser";
            this.lstUser.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.lstUser.Size = new System.Drawing.Size(142, 20);
            this.lstUser.TabIndex = 15;
            // 
            // frmFilter
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(289, 166);
            this.Controls.Add(this.lstUser);
            this.Controls.Add(this.lblUser);
            this.Controls.Add(this.cmdOK);
            this.Controls.Add(this.cmdCancel);
            this.Controls.Add(this.lstType);
            this.Controls.Add(this.lblType);
            this.Controls.Add(this.cmbTimestamp);
            this.Controls.Add(this.lblTimestamp);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedToolWindow;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "frmFilter";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Filter";
            ((System.ComponentModel.ISupportInitialize)(this.cmbTimestamp.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.lstType.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.lstUser.Properties)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion
        private Label lblTimestamp;
        private DevExpress.XtraEditors.ComboBoxEdit cmbTimestamp;
        private Label lblType;
        private DevExpress.XtraEditors.CheckedComboBoxEdit lstType;
        private DevExpress.XtraEditors.SimpleButton cmdCancel;
        private DevExpress.XtraEditors.SimpleButton cmdOK;
        private System.Windows.Forms.Label lblUser;
        private DevExpress.XtraEditors.CheckedComboBoxEdit lstUser;
    }
}
