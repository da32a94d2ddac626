/*
 * Shows a fingerprint management window. A grid lists the capture status of ten fingers for each
 * account, and an account box and three buttons sit above it. Loading the form and the search
 * button both call SearchData, which binds the list returned by Data_Zwcj to the grid. The enroll
 * and delete buttons read the account from the grid's current row. They then call FormCj or
 * Data_Zwcj.Del_Zw and reload the grid afterwards.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using System.Data.SqlClient;

namespace DaltaRia
{
    public class FormZWGL : Form
    {
        private Panel panel1;
        private Label label1;
        private TextBox txtAccount;
        private Button btnIsExists;
        private Button btnDelUser;
        private Button btnEnroll;
        private Panel panel2;
        private DataGridView gvResult;
        /// <summary>
        /// The delete and enroll handlers use this column's Name as the cell key, so renaming it
        /// breaks both lookups.
        /// </summary>
        private DataGridViewTextBoxColumn dgvtbAccount;
        private DataGridViewTextBoxColumn dgvtZmz;
        private DataGridViewTextBoxColumn dgvtZsz;
        private DataGridViewTextBoxColumn dgvtZzz;
        private DataGridViewTextBoxColumn dgvtZwmz;
        private DataGridViewTextBoxColumn dgvtZxz;
        private DataGridViewTextBoxColumn dgvtYmz;
        private DataGridViewTextBoxColumn dgvtYsz;
        private DataGridViewTextBoxColumn dgvtYzz;
        private DataGridViewTextBoxColumn dgvtYwmz;
        private DataGridViewTextBoxColumn dgvtYxz;
        private System.ComponentModel.IContainer components = null;

        public FormZWGL()
        {
            InitializeComponent();
        }

        private void btnGetAllUser_Click(object sender, EventArgs e)
        {
            SearchData();
        }

        /// <summary>
        /// 指纹查询
        /// </summary>
        private void SearchData()
        {
            Data_Zwcj data = new Data_Zwcj();
            // The account filter is trimmed here; GetAllUserSql lists every account when it is
            // empty.
            List<UserInfo> list = data.GetAllUserSql(txtAccount.Text.Trim());
            // Assigning a new list rebinds the grid each time. Each column takes its value from
            // the item property named by its DataPropertyName.
            gvResult.DataSource = list;
        }

        private void FormZWGL_Load(object sender, EventArgs e)
        {
            SearchData();
        }

        private void btnDelUser_Click(object sender, EventArgs e)
        {
            // CurrentRow is null when the grid has no current cell, for example when the bound
            // list came back empty.
            if (gvResult.CurrentRow != null)
            {
                string strUser_Name = gvResult.Rows[gvResult.CurrentRow.Index].Cells["dgvtbAccount"].Value.ToString();
                Data_Zwcj zwcj = new Data_Zwcj();
                // Del_Zw is false when no row was deleted or the delete failed.
                bool del_rs = zwcj.Del_Zw(strUser_Name);
                MessageBox.Show(del_rs ? "删除成功！" : "删除失败！", "提示", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                // The grid is reloaded whether or not the delete succeeded.
                SearchData();//刷新用户

            }
            else
            {
                MessageBox.Show("请选择删除的行！", "提示", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
            }
        }

        private void btnIsExists_Click(object sender, EventArgs e)
        {
            SearchData();//刷新用户
        }

        /// <summary>
        /// Opens enrollment for the selected account.
        /// </summary>
        private void btnEnroll_Click(object sender, EventArgs e)
        {
            if (gvResult.CurrentRow != null)
            {
                string strUser_Name = gvResult.Rows[gvResult.CurrentRow.Index].Cells["dgvtbAccount"].Value.ToString();
                FormCj formCj = new FormCj();
                formCj.UserName = strUser_Name;
                // ShowDialog blocks until FormCj closes, and only an OK result reloads the grid. A
                // form shown modally is not disposed when it closes, which is why Dispose is
                // called below.
                if (DialogResult.OK == formCj.ShowDialog())
                {
                    SearchData();//刷新用户
                }
                formCj.Dispose();
            }
            else
            {
                MessageBox.Show("请选择录入指纹用户！", "提示", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
            }
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
        /// <summary>
        /// Builds the layout: panel1 is docked to the top with the search controls, and panel2
        /// fills the rest with the read-only grid, whose columns carry the DataPropertyName
        /// bindings.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FormZWGL));
            this.panel1 = new System.Windows.Forms.Panel();
            this.label1 = new System.Windows.Forms.Label();
            this.txtAccount = new System.Windows.Forms.TextBox();
            this.btnIsExists = new System.Windows.Forms.Button();
            this.btnDelUser = new System.Windows.Forms.Button();
            this.btnEnroll = new System.Windows.Forms.Button();
            this.panel2 = new System.Windows.Forms.Panel();
            this.gvResult = new System.Windows.Forms.DataGridView();
            this.dgvtbAccount = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.dgvtZmz = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.dgvtZsz = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.dgvtZzz = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.dgvtZwmz = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.dgvtZxz = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.dgvtYmz = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.dgvtYsz = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.dgvtYzz = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.dgvtYwmz = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.dgvtYxz = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.panel1.SuspendLayout();
            this.panel2.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.gvResult)).BeginInit();
            this.SuspendLayout();
            // 
            // panel1
            // 
            this.panel1.Controls.Add(this.label1);
            this.panel1.Controls.Add(this.txtAccount);
            this.panel1.Controls.Add(this.btnIsExists);
            this.panel1.Controls.Add(this.btnDelUser);
            this.panel1.Controls.Add(this.btnEnroll);
            this.panel1.Dock = System.Windows.Forms.DockStyle.Top;
            this.panel1.Location = new System.Drawing.Point(0, 0);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(769, 64);
            this.panel1.TabIndex = 3;
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(17, 27);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(41, 12);
            this.label1.TabIndex = 14;
            this.label1.Text = "账号：";
            // 
            // txtAccount
            // 
            this.txtAccount.Location = new System.Drawing.Point(74, 22);
            this.txtAccount.Name = "txtAccount";
            this.txtAccount.Size = new System.Drawing.Size(203, 21);
            this.txtAccount.TabIndex = 13;
            // 
            // btnIsExists
            // 
            this.btnIsExists.Location = new System.Drawing.Point(309, 20);
            this.btnIsExists.Name = "btnIsExists";
            this.btnIsExists.Size = new System.Drawing.Size(105, 23);
            this.btnIsExists.TabIndex = 12;
            this.btnIsExists.Text = "查找用户";
            this.btnIsExists.UseVisualStyleBackColor = true;
            this.btnIsExists.Click += new System.EventHandler(this.btnIsExists_Click);
            // 
            // btnDelUser
            // 
            this.btnDelUser.Location = new System.Drawing.Point(501, 22);
            this.btnDelUser.Name = "btnDelUser";
            this.btnDelUser.Size = new System.Drawing.Size(75, 22);
            this.btnDelUser.TabIndex = 11;
            this.btnDelUser.Text = "删除指纹";
            this.btnDelUser.UseVisualStyleBackColor = true;
            this.btnDelUser.Click += new System.EventHandler(this.btnDelUser_Click);
            // 
            // btnEnroll
            // 
            this.btnEnroll.Location = new System.Drawing.Point(420, 22);
            this.btnEnroll.Name = "btnEnroll";
            this.btnEnroll.Size = new System.Drawing.Size(75, 22);
            this.btnEnroll.TabIndex = 10;
            this.btnEnroll.Text = "录入指纹";
            this.btnEnroll.UseVisualStyleBackColor = true;
            this.btnEnroll.Click += new System.EventHandler(this.btnEnroll_Click);
            // 
            // panel2
            // 
            this.panel2.Controls.Add(this.gvResult);
            this.panel2.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panel2.Location = new System.Drawing.Point(0, 64);
            this.panel2.Name = "panel2";
            this.panel2.Size = new System.Drawing.Size(769, 370);
            this.panel2.TabIndex = 4;
            // 
            // gvResult
            // 
            this.gvResult.AllowUserToAddRows = false;
            this.gvResult.AllowUserToDeleteRows = false;
            this.gvResult.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.gvResult.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.dgvtbAccount,
            this.dgvtZmz,
            this.dgvtZsz,
            this.dgvtZzz,
            this.dgvtZwmz,
            this.dgvtZxz,
            this.dgvtYmz,
            this.dgvtYsz,
            this.dgvtYzz,
            this.dgvtYwmz,
            this.dgvtYxz});
            this.gvResult.Dock = System.Windows.Forms.DockStyle.Fill;
            this.gvResult.Location = new System.Drawing.Point(0, 0);
            this.gvResult.Name = "gvResult";
            this.gvResult.ReadOnly = true;
            this.gvResult.RowTemplate.Height = 23;
            this.gvResult.Size = new System.Drawing.Size(769, 370);
            this.gvResult.TabIndex = 3;
            // 
            // dgvtbAccount
            // 
            this.dgvtbAccount.DataPropertyName = "username";
            this.dgvtbAccount.HeaderText = "用户名";
            this.dgvtbAccount.Name = "dgvtbAccount";
            this.dgvtbAccount.ReadOnly = true;
            // 
            // dgvtZmz
            // 
            this.dgvtZmz.DataPropertyName = "Zmz";
            this.dgvtZmz.HeaderText = "左拇指";
            this.dgvtZmz.Name = "dgvtZmz";
            this.dgvtZmz.ReadOnly = true;
            this.dgvtZmz.Width = 80;
            // 
            // dgvtZsz
            // 
            this.dgvtZsz.DataPropertyName = "Zsz";
            this.dgvtZsz.HeaderText = "左食指";
            this.dgvtZsz.Name = "dgvtZsz";
            this.dgvtZsz.ReadOnly = true;
            this.dgvtZsz.Width = 80;
            // 
            // dgvtZzz
            // 
            this.dgvtZzz.DataPropertyName = "Zzz";
            this.dgvtZzz.HeaderText = "左中指";
            this.dgvtZzz.Name = "dgvtZzz";
            this.dgvtZzz.ReadOnly = true;
            this.dgvtZzz.Width = 80;
            // 
            // dgvtZwmz
            // 
            this.dgvtZwmz.DataPropertyName = "Zwmz";
            this.dgvtZwmz.HeaderText = "左无名指";
            this.dgvtZwmz.Name = "dgvtZwmz";
            this.dgvtZwmz.ReadOnly = true;
            this.dgvtZwmz.Width = 80;
            // 
            // dgvtZxz
            // 
            this.dgvtZxz.DataPropertyName = "Zxz";
            this.dgvtZxz.HeaderText = "左小指";
            this.dgvtZxz.Name = "dgvtZxz";
            this.dgvtZxz.ReadOnly = true;
            this.dgvtZxz.Width = 80;
            // 
            // dgvtYmz
            // 
            this.dgvtYmz.DataPropertyName = "Ymz";
            this.dgvtYmz.HeaderText = "右拇指";
            this.dgvtYmz.Name = "dgvtYmz";
            this.dgvtYmz.ReadOnly = true;
            this.dgvtYmz.Width = 80;
            // 
            // dgvtYsz
            // 
            this.dgvtYsz.DataPropertyName = "Ysz";
            this.dgvtYsz.HeaderText = "右食指";
            this.dgvtYsz.Name = "dgvtYsz";
            this.dgvtYsz.ReadOnly = true;
            this.dgvtYsz.Width = 80;
            // 
            // dgvtYzz
            // 
            this.dgvtYzz.DataPropertyName = "Yzz";
            this.dgvtYzz.HeaderText = "右中指";
            this.dgvtYzz.Name = "dgvtYzz";
            this.dgvtYzz.ReadOnly = true;
            this.dgvtYzz.Width = 80;
            // 
            // dgvtYwmz
            // 
            this.dgvtYwmz.DataPropertyName = "Ywmz";
            this.dgvtYwmz.HeaderText = "右无名指";
            this.dgvtYwmz.Name = "dgvtYwmz";
            this.dgvtYwmz.ReadOnly = true;
            this.dgvtYwmz.Width = 80;
            // 
            // dgvtYxz
            // 
            this.dgvtYxz.DataPropertyName = "Yxz";
            this.dgvtYxz.HeaderText = "右小指";
            this.dgvtYxz.Name = "dgvtYxz";
            this.dgvtYxz.ReadOnly = true;
            this.dgvtYxz.Width = 80;
            // 
            // FormZWGL
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(769, 434);
            this.Controls.Add(this.panel2);
            this.Controls.Add(this.panel1);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "FormZWGL";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "指纹管理";
            this.Load += new System.EventHandler(this.FormZWGL_Load);
            this.panel1.ResumeLayout(false);
            this.panel1.PerformLayout();
            this.panel2.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.gvResult)).EndInit();
            this.ResumeLayout(false);

        }
    }
}
