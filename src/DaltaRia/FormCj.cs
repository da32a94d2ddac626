/*
 * Lets an operator capture fingerprint templates for up to ten fingers of one account and saves
 * them as a single record through Data_Zwcj. The caller sets UserName and shows the form.
 * FormCj_Load then fills the account box, pulls any stored templates and marks each filled finger
 * button with image 0 of imageList1. Each finger button opens a FormZwcj dialog and, on OK,
 * replaces that finger's byte-array field with the dialog's template. The ten fields start as
 * one-byte placeholders, so a length of 1 means "no template" both in the load filter and in the
 * save check, and btnSave_Click then either updates the existing record or adds a new one.
 */
using System;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using Bussiness;

namespace DaltaRia
{
    /// <summary>
    /// Each finger button is paired with the byte[] field of the same name without the btn prefix:
    /// the five Z-prefixed buttons sit at the left of one row and the five Y-prefixed buttons at
    /// the right.
    /// </summary>
    public class FormCj : Form
    {
        private System.ComponentModel.IContainer components = null;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.Button btnZxz;
        private System.Windows.Forms.Button btnZwmz;
        private System.Windows.Forms.Button btnZzz;
        private System.Windows.Forms.Button btnZsz;
        private System.Windows.Forms.Button btnZmz;
        private System.Windows.Forms.Button btnYxz;
        private System.Windows.Forms.Button btnYwmz;
        private System.Windows.Forms.Button btnYzz;
        private System.Windows.Forms.Button btnYsz;
        private System.Windows.Forms.Button btnYmz;
        private System.Windows.Forms.Button btnCancel;
        private System.Windows.Forms.Button btnSave;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.PictureBox pictureBox1;
        private System.Windows.Forms.ImageList imageList1;
        private System.Windows.Forms.TextBox txtAccount;
        /// <summary>
        /// Account key supplied by the caller through UserName; it is passed to every Data_Zwcj
        /// lookup and is also the account saved, since btnSave_Click copies it into txtAccount
        /// before saving.
        /// </summary>
        private string userName;

        /// <summary>
        /// imageList1 was created with this.components, so disposing the container releases it; the
        /// child controls are released by base.Dispose.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Lays out a read-only account box and two labels at the top, then the ten 24x23 finger
        /// buttons in one row at y 58 (five at x 31 to 154, five at x 237 to 364), the hand picture
        /// under them, and Save and Cancel at the bottom. Every Click handler and the Load event
        /// are wired here, so a new button needs its handler added in this method too.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FormCj));
            this.label2 = new System.Windows.Forms.Label();
            this.btnZxz = new System.Windows.Forms.Button();
            this.btnZwmz = new System.Windows.Forms.Button();
            this.btnZzz = new System.Windows.Forms.Button();
            this.btnZsz = new System.Windows.Forms.Button();
            this.btnZmz = new System.Windows.Forms.Button();
            this.btnYxz = new System.Windows.Forms.Button();
            this.btnYwmz = new System.Windows.Forms.Button();
            this.btnYzz = new System.Windows.Forms.Button();
            this.btnYsz = new System.Windows.Forms.Button();
            this.btnYmz = new System.Windows.Forms.Button();
            this.btnCancel = new System.Windows.Forms.Button();
            this.btnSave = new System.Windows.Forms.Button();
            this.label1 = new System.Windows.Forms.Label();
            this.pictureBox1 = new System.Windows.Forms.PictureBox();
            this.imageList1 = new System.Windows.Forms.ImageList(this.components);
            this.txtAccount = new System.Windows.Forms.TextBox();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).BeginInit();
            this.SuspendLayout();
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(29, 11);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(65, 12);
            this.label2.TabIndex = 30;
            this.label2.Text = "当前用户：";
            // 
            // btnZxz
            // 
            this.btnZxz.Location = new System.Drawing.Point(31, 58);
            this.btnZxz.Name = "btnZxz";
            this.btnZxz.Size = new System.Drawing.Size(24, 23);
            this.btnZxz.TabIndex = 29;
            this.btnZxz.UseVisualStyleBackColor = true;
            this.btnZxz.Click += new System.EventHandler(this.btnZxz_Click);
            // 
            // btnZwmz
            // 
            this.btnZwmz.Location = new System.Drawing.Point(64, 58);
            this.btnZwmz.Name = "btnZwmz";
            this.btnZwmz.Size = new System.Drawing.Size(24, 23);
            this.btnZwmz.TabIndex = 28;
            this.btnZwmz.UseVisualStyleBackColor = true;
            this.btnZwmz.Click += new System.EventHandler(this.btnZwmz_Click);
            // 
            // btnZzz
            // 
            this.btnZzz.Location = new System.Drawing.Point(94, 58);
            this.btnZzz.Name = "btnZzz";
            this.btnZzz.Size = new System.Drawing.Size(24, 23);
            this.btnZzz.TabIndex = 27;
            this.btnZzz.UseVisualStyleBackColor = true;
            this.btnZzz.Click += new System.EventHandler(this.btnZzz_Click);
            // 
            // btnZsz
            // 
            this.btnZsz.Location = new System.Drawing.Point(124, 58);
            this.btnZsz.Name = "btnZsz";
            this.btnZsz.Size = new System.Drawing.Size(24, 23);
            this.btnZsz.TabIndex = 26;
            this.btnZsz.UseVisualStyleBackColor = true;
            this.btnZsz.Click += new System.EventHandler(this.btnZsz_Click);
            // 
            // btnZmz
            // 
            this.btnZmz.Location = new System.Drawing.Point(154, 58);
            this.btnZmz.Name = "btnZmz";
            this.btnZmz.Size = new System.Drawing.Size(24, 23);
            this.btnZmz.TabIndex = 25;
            this.btnZmz.UseVisualStyleBackColor = true;
            this.btnZmz.Click += new System.EventHandler(this.btnZmz_Click);
            // 
            // btnYxz
            // 
            this.btnYxz.Location = new System.Drawing.Point(364, 58);
            this.btnYxz.Name = "btnYxz";
            this.btnYxz.Size = new System.Drawing.Size(24, 23);
            this.btnYxz.TabIndex = 24;
            this.btnYxz.UseVisualStyleBackColor = true;
            this.btnYxz.Click += new System.EventHandler(this.btnYxz_Click);
            // 
            // btnYwmz
            // 
            this.btnYwmz.Location = new System.Drawing.Point(329, 58);
            this.btnYwmz.Name = "btnYwmz";
            this.btnYwmz.Size = new System.Drawing.Size(24, 23);
            this.btnYwmz.TabIndex = 23;
            this.btnYwmz.UseVisualStyleBackColor = true;
            this.btnYwmz.Click += new System.EventHandler(this.btnYwmz_Click);
            // 
            // btnYzz
            // 
            this.btnYzz.Location = new System.Drawing.Point(299, 58);
            this.btnYzz.Name = "btnYzz";
            this.btnYzz.Size = new System.Drawing.Size(24, 23);
            this.btnYzz.TabIndex = 22;
            this.btnYzz.UseVisualStyleBackColor = true;
            this.btnYzz.Click += new System.EventHandler(this.btnYzz_Click);
            // 
            // btnYsz
            // 
            this.btnYsz.Location = new System.Drawing.Point(267, 58);
            this.btnYsz.Name = "btnYsz";
            this.btnYsz.Size = new System.Drawing.Size(24, 23);
            this.btnYsz.TabIndex = 21;
            this.btnYsz.UseVisualStyleBackColor = true;
            this.btnYsz.Click += new System.EventHandler(this.btnYsz_Click);
            // 
            // btnYmz
            // 
            this.btnYmz.Location = new System.Drawing.Point(237, 58);
            this.btnYmz.Name = "btnYmz";
            this.btnYmz.Size = new System.Drawing.Size(24, 23);
            this.btnYmz.TabIndex = 20;
            this.btnYmz.UseVisualStyleBackColor = true;
            this.btnYmz.Click += new System.EventHandler(this.btnYmz_Click);
            // 
            // btnCancel
            // 
            this.btnCancel.Location = new System.Drawing.Point(313, 294);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(75, 23);
            this.btnCancel.TabIndex = 19;
            this.btnCancel.Text = "取消";
            this.btnCancel.UseVisualStyleBackColor = true;
            this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
            // 
            // btnSave
            // 
            this.btnSave.Location = new System.Drawing.Point(232, 294);
            this.btnSave.Name = "btnSave";
            this.btnSave.Size = new System.Drawing.Size(75, 23);
            this.btnSave.TabIndex = 18;
            this.btnSave.Text = "保存";
            this.btnSave.UseVisualStyleBackColor = true;
            this.btnSave.Click += new System.EventHandler(this.btnSave_Click);
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Font = new System.Drawing.Font("宋体", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.label1.ForeColor = System.Drawing.Color.Black;
            this.label1.Location = new System.Drawing.Point(29, 36);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(234, 12);
            this.label1.TabIndex = 17;
            this.label1.Text = "您最少采集1个手指，最多采集10个手指";
            // 
            // pictureBox1
            // 
            this.pictureBox1.Image = ((System.Drawing.Image)(resources.GetObject("pictureBox1.Image")));
            this.pictureBox1.Location = new System.Drawing.Point(31, 78);
            this.pictureBox1.Name = "pictureBox1";
            this.pictureBox1.Size = new System.Drawing.Size(357, 204);
            this.pictureBox1.TabIndex = 16;
            this.pictureBox1.TabStop = false;
            // 
            // imageList1
            // 
            this.imageList1.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imageList1.ImageStream")));
            this.imageList1.TransparentColor = System.Drawing.Color.Transparent;
            this.imageList1.Images.SetKeyName(0, "ZW.jpg");
            // 
            // txtAccount
            // 
            this.txtAccount.Location = new System.Drawing.Point(94, 6);
            this.txtAccount.Name = "txtAccount";
            this.txtAccount.ReadOnly = true;
            this.txtAccount.Size = new System.Drawing.Size(294, 21);
            this.txtAccount.TabIndex = 31;
            // 
            // FormCj
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(416, 328);
            this.Controls.Add(this.txtAccount);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.btnZxz);
            this.Controls.Add(this.btnZwmz);
            this.Controls.Add(this.btnZzz);
            this.Controls.Add(this.btnZsz);
            this.Controls.Add(this.btnZmz);
            this.Controls.Add(this.btnYxz);
            this.Controls.Add(this.btnYwmz);
            this.Controls.Add(this.btnYzz);
            this.Controls.Add(this.btnYsz);
            this.Controls.Add(this.btnYmz);
            this.Controls.Add(this.btnCancel);
            this.Controls.Add(this.btnSave);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.pictureBox1);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "FormCj";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "指纹采集";
            this.Load += new System.EventHandler(this.FormCj_Load);
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        /// <summary>
        /// Write-only, and it must be set after construction but before the form is shown, because
        /// FormCj_Load reads userName when the form first loads.
        /// </summary>
        public string UserName
        {
            set
            {
                userName = value;
            }
        }

        public FormCj()
        {
            this.InitializeComponent();
            // userName is still null here, because UserName can only be set after the constructor
            // returns; the account box gets its real value in FormCj_Load and btnSave_Click.
            txtAccount.Text = userName;

        }
        /// <summary>
        /// 拇指
        /// </summary>
        private byte[] Zmz = new byte[1] { 99 };
        /// <summary>
        /// 食指
        /// </summary>
        private byte[] Zsz = new byte[1] { 99 };

        /// <summary>
        /// 中指
        /// </summary>
        private byte[] Zzz = new byte[1] { 99 };
        /// <summary>
        /// 无名指
        /// </summary>
        private byte[] Zwmz = new byte[1] { 99 };
        /// <summary>
        /// 小指
        /// </summary>
        private byte[] Zxz = new byte[1] { 99 };

        /// <summary>
        /// 拇指
        /// </summary>
        private byte[] Ymz = new byte[1] { 99 };

        /// <summary>
        /// 食指
        /// </summary>
        private byte[] Ysz = new byte[1] { 99 };

        /// <summary>
        /// 中指
        /// </summary>
        private byte[] Yzz = new byte[1] { 99 };
        /// <summary>
        /// 无名指
        /// </summary>
        private byte[] Ywmz = new byte[1] { 99 };

        /// <summary>
        /// 小指
        /// </summary>
        private byte[] Yxz = new byte[1] { 99 };

        #region 拇指采集
        /// <summary>
        /// A fresh FormZwcj is shown only when its isSuccessZW is true; otherwise nothing appears
        /// and the template stays as it was. On OK, GetRegTemplate is cast to byte[] and replaces
        /// Zmz, and the button gets the image-0 marker. On any other result, an earlier template
        /// stays in place, including one loaded from the database.
        /// </summary>
        private void btnZmz_Click(object sender, EventArgs e)
        {
            FormZwcj ckzw = new FormZwcj();
            ckzw.Owner = this;
            if (ckzw.isSuccessZW)
            {
                DialogResult result = ckzw.ShowDialog();
                if (result == DialogResult.OK)
                {
                    Zmz = (byte[])ckzw.GetRegTemplate;
                    this.btnZmz.Image = this.imageList1.Images[0];
                }
            }
            // Runs whether or not the dialog was shown, since a form closed after ShowDialog is
            // hidden rather than disposed.
            ckzw.Dispose();

        }
        #endregion
        #region 保存指纹
        /// <summary>
        /// Checks run in order: the account must be non-empty, then at least one of the ten fields
        /// must be longer than one byte, and only then is the database touched. All ten fields are
        /// passed every time, so a finger never captured goes out as its one-byte placeholder.
        /// </summary>
        private void btnSave_Click(object sender, EventArgs e)
        {
            // Overwrites the name FormCj_Load showed from GetUserName, so the value checked and
            // saved here is the caller's raw key.
            txtAccount.Text = userName;
            try
            {
                if (string.IsNullOrEmpty(txtAccount.Text))
                {
                    MessageBox.Show("没有输入用户账号！", "提示", MessageBoxButtons.OK, MessageBoxIcon.Information);
                    return;
                }
                // Example: after capturing only the right thumb, Ymz holds the dialog's template.
                // If that is longer than one byte, this conjunction is false and saving goes on;
                // with all ten still at their placeholders it is true and nothing is written.
                if (Zmz.Length == 1 && Zsz.Length == 1 && Zzz.Length == 1 && Zwmz.Length == 1 && Zxz.Length == 1
                    && Ymz.Length == 1 && Ysz.Length == 1 && Yzz.Length == 1 && Ywmz.Length == 1
                    && Yxz.Length == 1)
                {

                    MessageBox.Show("没有采集指纹，保存失败！", "提示", MessageBoxButtons.OK, MessageBoxIcon.Information);

                    return;

                }

                Data_Zwcj zw = new Data_Zwcj();
                bool result = false;

                // A count above zero picks the update path; otherwise a new record is added. The
                // existence check uses userName while the calls below use txtAccount.Text, which
                // hold the same value after the copy at the top of this handler.
                if (zw.Sel_Zwcj(userName) > 0)
                {

                    // The return value is not read; reaching the success message below only
                    // requires that this call did not throw.
                    zw.Update_Zwcj(txtAccount.Text, Zmz, Zsz, Zzz, Zwmz, Zxz,
                      Ymz, Ysz, Yzz, Ywmz, Yxz);
                    MessageBox.Show("指纹修改成功！", "提示", MessageBoxButtons.OK, MessageBoxIcon.Information);
                    this.Close();

                }
                else
                {
                    result = zw.Add_Zwcj(txtAccount.Text, Zmz, Zsz, Zzz, Zwmz, Zxz,
                     Ymz, Ysz, Yzz, Ywmz, Yxz);
                    // When Add_Zwcj returns false the failure is shown and the form stays open with
                    // its captured templates, without DialogResult OK.
                    if (result)
                    {
                        MessageBox.Show("指纹登记成功！", "提示", MessageBoxButtons.OK, MessageBoxIcon.Information);
                        this.Close();
                    }
                    else
                    {
                        MessageBox.Show("指纹登记失败！", "提示", MessageBoxButtons.OK, MessageBoxIcon.Information);
                        return;
                    }
                }
                // Setting DialogResult on a modal form also closes it, so the caller sees OK after
                // either save even though Close was already called.
                this.DialogResult = DialogResult.OK;
            }
            catch (Exception ex)
            {
                // Any exception from the checks, Data_Zwcj or the message boxes lands here, and
                // its full text is shown while the form keeps its captured templates.
                MessageBox.Show(ex.ToString(), "消息");
            }
        }
        #endregion
        #region 食指采集
        private void btnZsz_Click(object sender, EventArgs e)
        {
            FormZwcj ckzw = new FormZwcj();
            ckzw.Owner = this;
            if (ckzw.isSuccessZW)
            {
                DialogResult result = ckzw.ShowDialog();
                if (result == DialogResult.OK)
                {
                    // Replaces Zsz even when it came from the database, so the next save
                    // overwrites the stored template for this finger.
                    Zsz = (byte[])ckzw.GetRegTemplate;
                    this.btnZsz.Image = this.imageList1.Images[0];
                }
            }
            ckzw.Dispose();
        }
        #endregion
        #region 中指采集
        private void btnZzz_Click(object sender, EventArgs e)
        {
            FormZwcj ckzw = new FormZwcj();
            ckzw.Owner = this;
            if (ckzw.isSuccessZW)
            {
                DialogResult result = ckzw.ShowDialog();
                if (result == DialogResult.OK)
                {
                    // Same flow as btnZmz_Click, writing Zzz.
                    Zzz = (byte[])ckzw.GetRegTemplate;
                    this.btnZzz.Image = this.imageList1.Images[0];
                }
            }
            ckzw.Dispose();
        }
        #endregion
        #region 无名指采集

        private void btnZwmz_Click(object sender, EventArgs e)
        {
            FormZwcj ckzw = new FormZwcj();
            ckzw.Owner = this;
            if (ckzw.isSuccessZW)
            {
                DialogResult result = ckzw.ShowDialog();
                if (result == DialogResult.OK)
                {
                    // Same flow as btnZmz_Click, writing Zwmz.
                    Zwmz = (byte[])ckzw.GetRegTemplate;
                    this.btnZwmz.Image = this.imageList1.Images[0];
                }
            }
            ckzw.Dispose();
        }

        #endregion 
        #region 左小指
        private void btnZxz_Click(object sender, EventArgs e)
        {
            FormZwcj ckzw = new FormZwcj();
            ckzw.Owner = this;
            if (ckzw.isSuccessZW)
            {
                DialogResult result = ckzw.ShowDialog();
                if (result == DialogResult.OK)
                {
                    // Zxz belongs to the leftmost button of the row, at x 31.
                    Zxz = (byte[])ckzw.GetRegTemplate;
                    this.btnZxz.Image = this.imageList1.Images[0];
                }
            }
            ckzw.Dispose();
        }
        #endregion
        #region 右拇指
        private void btnYmz_Click(object sender, EventArgs e)
        {
            FormZwcj ckzw = new FormZwcj();
            ckzw.Owner = this;
            if (ckzw.isSuccessZW)
            {
                DialogResult result = ckzw.ShowDialog();
                if (result == DialogResult.OK)
                {
                    // Ymz belongs to the first button of the right-hand group, at x 237.
                    Ymz = (byte[])ckzw.GetRegTemplate;
                    this.btnYmz.Image = this.imageList1.Images[0];
                }
            }
            ckzw.Dispose();
        }
        #endregion
        #region 右食指
        private void btnYsz_Click(object sender, EventArgs e)
        {
            FormZwcj ckzw = new FormZwcj();
            ckzw.Owner = this;
            if (ckzw.isSuccessZW)
            {
                DialogResult result = ckzw.ShowDialog();
                if (result == DialogResult.OK)
                {
                    // Same flow as btnZmz_Click, writing Ysz.
                    Ysz = (byte[])ckzw.GetRegTemplate;
                    this.btnYsz.Image = this.imageList1.Images[0];
                }
            }
            ckzw.Dispose();
        }
        #endregion
        #region 右中指
        private void btnYzz_Click(object sender, EventArgs e)
        {
            FormZwcj ckzw = new FormZwcj();
            ckzw.Owner = this;
            if (ckzw.isSuccessZW)
            {
                DialogResult result = ckzw.ShowDialog();
                if (result == DialogResult.OK)
                {
                    // Same flow as btnZmz_Click, writing Yzz.
                    Yzz = (byte[])ckzw.GetRegTemplate;
                    this.btnYzz.Image = this.imageList1.Images[0];
                }
            }
            ckzw.Dispose();
        }
        #endregion
        #region 右无名指
        private void btnYwmz_Click(object sender, EventArgs e)
        {
            FormZwcj ckzw = new FormZwcj();
            ckzw.Owner = this;
            if (ckzw.isSuccessZW)
            {
                DialogResult result = ckzw.ShowDialog();
                if (result == DialogResult.OK)
                {
                    // Same flow as btnZmz_Click, writing Ywmz.
                    Ywmz = (byte[])ckzw.GetRegTemplate;
                    this.btnYwmz.Image = this.imageList1.Images[0];
                }
            }
            ckzw.Dispose();
        }
        #endregion
        #region 右小指采集
        private void btnYxz_Click(object sender, EventArgs e)
        {
            FormZwcj ckzw = new FormZwcj();
            ckzw.Owner = this;
            if (ckzw.isSuccessZW)
            {
                DialogResult result = ckzw.ShowDialog();
                if (result == DialogResult.OK)
                {
                    // Yxz belongs to the rightmost button of the row, at x 364.
                    Yxz = (byte[])ckzw.GetRegTemplate;
                    this.btnYxz.Image = this.imageList1.Images[0];
                }
            }
            ckzw.Dispose();
        }
        #endregion
        #region 取消
        /// <summary>
        /// Closes without DialogResult OK, and nothing captured since the form opened is written to
        /// the database.
        /// </summary>
        private void btnCancel_Click(object sender, EventArgs e)
        {
            this.Close();
        }
        #endregion

        /// <summary>
        /// Runs when the form is first shown. With a null or empty table all ten placeholders stay,
        /// so every finger button stays unmarked.
        /// </summary>
        private void FormCj_Load(object sender, EventArgs e)
        {


            Data_Zwcj zw = new Data_Zwcj();


            txtAccount.Text = zw.GetUserName(userName);
            DataTable dt = zw.GetZwByUserName(userName);
            if (dt != null && dt.Rows.Count > 0)
            {

                // Only the first row is read, even if the lookup returns several rows.
                DataRow dtrow = dt.Rows[0];


                // A column is taken only when it is not DBNull and longer than one byte, the same
                // length rule btnSave_Click uses. Example: a stored one-byte zmz value keeps the
                // placeholder and no marker, while a longer array replaces Zmz and marks the
                // button.
                if (dtrow["zmz"] != System.DBNull.Value && ((byte[])dtrow["zmz"]).Length > 1)
                {
                    Zmz = (byte[])dtrow["zmz"];
                    this.btnZmz.Image = this.imageList1.Images[0];
                }



                // These checks run in a different order from the fields (Zzz before Zsz, Yzz
                // before Ysz), but each one touches only its own field and button, so the order
                // has no effect.
                if (dtrow["Zzz"] != System.DBNull.Value && ((byte[])dtrow["Zzz"]).Length > 1)
                {
                    Zzz = (byte[])dtrow["Zzz"];
                    this.btnZzz.Image = this.imageList1.Images[0];
                }

                if (dtrow["Zsz"] != System.DBNull.Value && ((byte[])dtrow["Zsz"]).Length > 1)
                {
                    Zsz = (byte[])dtrow["Zsz"];
                    this.btnZsz.Image = this.imageList1.Images[0];
                }

                if (dtrow["Zwmz"] != System.DBNull.Value && ((byte[])dtrow["Zwmz"]).Length > 1)
                {
                    Zwmz = (byte[])dtrow["Zwmz"];
                    this.btnZwmz.Image = this.imageList1.Images[0];
                }

                if (dtrow["Zxz"] != System.DBNull.Value && ((byte[])dtrow["Zxz"]).Length > 1)
                {
                    Zxz = (byte[])dtrow["Zxz"];
                    this.btnZxz.Image = this.imageList1.Images[0];
                }

                // The right-hand columns follow the same DBNull and length rule as the left-hand
                // ones above.
                if (dtrow["Ymz"] != System.DBNull.Value && ((byte[])dtrow["Ymz"]).Length > 1)
                {
                    Ymz = (byte[])dtrow["Ymz"];
                    this.btnYmz.Image = this.imageList1.Images[0];
                }

                if (dtrow["Yzz"] != System.DBNull.Value && ((byte[])dtrow["Yzz"]).Length > 1)
                {
                    Yzz = (byte[])dtrow["Yzz"];
                    this.btnYzz.Image = this.imageList1.Images[0];
                }

                if (dtrow["Ysz"] != System.DBNull.Value && ((byte[])dtrow["Ysz"]).Length > 1)
                {
                    Ysz = (byte[])dtrow["Ysz"];
                    this.btnYsz.Image = this.imageList1.Images[0];
                }
                if (dtrow["Ywmz"] != System.DBNull.Value && ((byte[])dtrow["Ywmz"]).Length > 1)
                {
                    Ywmz = (byte[])dtrow["Ywmz"];
                    this.btnYwmz.Image = this.imageList1.Images[0];
                }

                if (dtrow["Yxz"] != System.DBNull.Value && ((byte[])dtrow["Yxz"]).Length > 1)
                {
                    Yxz = (byte[])dtrow["Yxz"];
                    this.btnYxz.Image = this.imageList1.Images[0];
                }


            }
        }
    }

}
