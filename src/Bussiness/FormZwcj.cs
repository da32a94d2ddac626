/*
 * Dialog that opens the fingerprint reader as soon as it is constructed and captures one template
 * when the form loads. OK is enabled only if Capture returned bytes, and the label reports success
 * or failure. isSuccessZW keeps the result of Open. GetRegTemplate returns the captured bytes
 * typed as object; it is null until Load has run, or when the capture failed.
 */
using System;
using System.Windows.Forms;
using FingerprintReader;

namespace Bussiness
{
    /// <summary>
    /// 指纹采集对话框：创建时打开指纹仪，显示时采集一次指纹，确定后由 GetRegTemplate 取得模板。
    /// </summary>
    public class FormZwcj : Form
    {
        private System.ComponentModel.IContainer components = null;
        private System.Windows.Forms.Label lblState;
        private System.Windows.Forms.Button btnOk;
        private System.Windows.Forms.Button btnCancel;
        private Reader reader = new Reader();
        private byte[] template;

        public FormZwcj()
        {
            InitializeComponent();
            // Open's result is only stored here: a failed open does not throw or close the dialog,
            // and Load still calls Capture.
            isSuccessZW = reader.Open();
        }

        /// <summary>
        /// 指纹仪是否打开成功
        /// </summary>
        public bool isSuccessZW { get; private set; }

        /// <summary>
        /// 采集到的指纹模板
        /// </summary>
        public object GetRegTemplate
        {
            get { return template; }
        }

        private void FormZwcj_Load(object sender, EventArgs e)
        {
            template = reader.Capture();
            btnOk.Enabled = template != null;
            lblState.Text = template != null ? "指纹采集成功，请按确定。" : "指纹采集失败！";
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.lblState = new System.Windows.Forms.Label();
            this.btnOk = new System.Windows.Forms.Button();
            this.btnCancel = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // lblState
            // 
            this.lblState.AutoSize = true;
            this.lblState.Location = new System.Drawing.Point(29, 24);
            this.lblState.Name = "lblState";
            this.lblState.Size = new System.Drawing.Size(89, 12);
            this.lblState.TabIndex = 0;
            this.lblState.Text = "请将手指放在指纹仪上";
            // 
            // btnOk
            // 
            this.btnOk.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.btnOk.Location = new System.Drawing.Point(85, 60);
            this.btnOk.Name = "btnOk";
            this.btnOk.Size = new System.Drawing.Size(75, 23);
            this.btnOk.TabIndex = 1;
            this.btnOk.Text = "确定";
            this.btnOk.UseVisualStyleBackColor = true;
            // 
            // btnCancel
            // 
            this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnCancel.Location = new System.Drawing.Point(166, 60);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(75, 23);
            this.btnCancel.TabIndex = 2;
            this.btnCancel.Text = "取消";
            this.btnCancel.UseVisualStyleBackColor = true;
            // 
            // FormZwcj
            // 
            this.AcceptButton = this.btnOk;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.btnCancel;
            this.ClientSize = new System.Drawing.Size(270, 100);
            this.Controls.Add(this.lblState);
            this.Controls.Add(this.btnOk);
            this.Controls.Add(this.btnCancel);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "FormZwcj";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "指纹采集";
            this.Load += new System.EventHandler(this.FormZwcj_Load);
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
