/*
 * Lists the users from userBll and lets the operator add or delete them. LoadUsers rebuilds the
 * whole list after every change. Each item's Tag holds the trimmed user code that deletion uses.
 * Enter adds a user from the three boxes with rights, type and role all set to "01". Delete
 * removes the focused item's user only while the list itself has focus, so Delete pressed in a
 * text box just edits the text.
 */
namespace BRINOTRA.sys
{
    using System;
    using System.Windows.Forms;
    using BusinessLogic.Mobile.Entity;
    using BusinessLogic.Mobile.Interface;
    using BusinessLogic.Mobile.PT980BLL;
    using BusinessLogic.Mobile.Pub_Res;

    /// <summary>
    /// 用户管理：Enter 新增用户，列表中按 Delete 删除用户
    /// </summary>
    public class FrmUserManage : Form
    {
        private ListView listView1;
        private Label label1;
        private Label label2;
        private Label label3;
        private TextBox txtCode;
        private TextBox txtUid;
        private TextBox txtPwd;
        private LinkLabel lblOk;
        private LinkLabel lblReturn;
        private System.ComponentModel.IContainer components = null;

        public FrmUserManage()
        {
            InitializeComponent();
        }

        private void FrmUserManage_Load(object sender, EventArgs e)
        {
            LoadUsers();
            txtCode.Focus();
        }

        private void FrmUserManage_KeyUp(object sender, KeyEventArgs e)
        {
            switch (e.KeyData)
            {
                case Keys.Escape:
                    Close();
                    break;
                case Keys.Enter:
                    AddUser();
                    break;
                case Keys.Delete:
                    ListViewItem currentItem = listView1.FocusedItem;
                    if (!listView1.Focused || currentItem == null) return;
                    // LoadUsers stored the code trimmed, so it is passed through
                    // TxtFile.PadRightTrim with userEntity.userCodeLen before it goes, with that
                    // same length, to Delete.
                    new userBll().Delete(TxtFile.PadRightTrim(currentItem.Tag.ToString(), userEntity.userCodeLen), userEntity.userCodeLen);
                    LoadUsers();
                    break;
            }
        }

        //新增用户，编号和用户都要输入
        private void AddUser()
        {
            // An empty code or user name makes this a silent no-op, while an empty password is
            // accepted. The boxes are cleared only after Insert has been called.
            if (txtCode.Text.Length == 0 || txtUid.Text.Length == 0) return;
            userEntity user = new userEntity();
            user.UserCode = txtCode.Text;
            user.Uid = txtUid.Text;
            user.Pwd = txtPwd.Text;
            user.Qx = "01";
            user.Type = "01";
            user.Role = "01";
            new userBll().Insert(user);
            txtCode.Text = "";
            txtUid.Text = "";
            txtPwd.Text = "";
            LoadUsers();
            txtCode.Focus();
        }

        //列出 user.txt 中的用户：编号 用户
        private void LoadUsers()
        {
            // Clearing first keeps the list from doubling on each reload. Each item reads as the
            // code, a space, then the user name.
            listView1.Items.Clear();
            foreach (IEntity entity in new userBll().Read())
            {
                userEntity user = (userEntity)entity;
                ListViewItem item = new ListViewItem(user.UserCode.Trim() + " " + user.Uid.Trim());
                item.Tag = user.UserCode.Trim();
                listView1.Items.Add(item);
            }
        }

        private void lblOk_Click(object sender, EventArgs e)
        {
            AddUser();
        }

        private void lblReturn_Click(object sender, EventArgs e)
        {
            Close();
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
            this.listView1 = new System.Windows.Forms.ListView();
            this.label1 = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();
            this.label3 = new System.Windows.Forms.Label();
            this.txtCode = new System.Windows.Forms.TextBox();
            this.txtUid = new System.Windows.Forms.TextBox();
            this.txtPwd = new System.Windows.Forms.TextBox();
            this.lblOk = new System.Windows.Forms.LinkLabel();
            this.lblReturn = new System.Windows.Forms.LinkLabel();
            this.SuspendLayout();
            // 
            // listView1
            // 
            this.listView1.Font = new System.Drawing.Font("Arial", 11F, System.Drawing.FontStyle.Regular);
            this.listView1.Location = new System.Drawing.Point(1, 1);
            this.listView1.Name = "listView1";
            this.listView1.Size = new System.Drawing.Size(236, 130);
            this.listView1.TabIndex = 3;
            this.listView1.View = System.Windows.Forms.View.List;
            // 
            // label1
            // 
            this.label1.Location = new System.Drawing.Point(7, 143);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(42, 20);
            this.label1.Text = "编号";
            this.label1.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // label2
            // 
            this.label2.Location = new System.Drawing.Point(7, 176);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(42, 20);
            this.label2.Text = "用户";
            this.label2.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // label3
            // 
            this.label3.Location = new System.Drawing.Point(7, 209);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(42, 20);
            this.label3.Text = "密码";
            this.label3.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // txtCode
            // 
            this.txtCode.Location = new System.Drawing.Point(55, 140);
            this.txtCode.MaxLength = 4;
            this.txtCode.Name = "txtCode";
            this.txtCode.Size = new System.Drawing.Size(60, 23);
            this.txtCode.TabIndex = 0;
            // 
            // txtUid
            // 
            this.txtUid.Location = new System.Drawing.Point(55, 173);
            this.txtUid.MaxLength = 20;
            this.txtUid.Name = "txtUid";
            this.txtUid.Size = new System.Drawing.Size(150, 23);
            this.txtUid.TabIndex = 1;
            // 
            // txtPwd
            // 
            this.txtPwd.Location = new System.Drawing.Point(55, 206);
            this.txtPwd.MaxLength = 31;
            this.txtPwd.Name = "txtPwd";
            this.txtPwd.PasswordChar = '*';
            this.txtPwd.Size = new System.Drawing.Size(150, 23);
            this.txtPwd.TabIndex = 2;
            // 
            // lblOk
            // 
            this.lblOk.Font = new System.Drawing.Font("Arial", 11F, System.Drawing.FontStyle.Underline);
            this.lblOk.Location = new System.Drawing.Point(4, 250);
            this.lblOk.Name = "lblOk";
            this.lblOk.Size = new System.Drawing.Size(96, 20);
            this.lblOk.TabIndex = 4;
            this.lblOk.Text = "Enter-保存";
            this.lblOk.Click += new System.EventHandler(this.lblOk_Click);
            // 
            // lblReturn
            // 
            this.lblReturn.Font = new System.Drawing.Font("Arial", 11F, System.Drawing.FontStyle.Underline);
            this.lblReturn.Location = new System.Drawing.Point(140, 250);
            this.lblReturn.Name = "lblReturn";
            this.lblReturn.Size = new System.Drawing.Size(90, 20);
            this.lblReturn.TabIndex = 5;
            this.lblReturn.Text = "ESC-返回";
            this.lblReturn.Click += new System.EventHandler(this.lblReturn_Click);
            // 
            // FrmUserManage
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.AutoScroll = true;
            this.ClientSize = new System.Drawing.Size(238, 275);
            this.Controls.Add(this.lblReturn);
            this.Controls.Add(this.lblOk);
            this.Controls.Add(this.txtPwd);
            this.Controls.Add(this.txtUid);
            this.Controls.Add(this.txtCode);
            this.Controls.Add(this.label3);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.listView1);
            this.KeyPreview = true;
            this.Name = "FrmUserManage";
            this.Tag = "user";
            this.Text = "用户管理";
            this.Load += new System.EventHandler(this.FrmUserManage_Load);
            this.KeyUp += new System.Windows.Forms.KeyEventHandler(this.FrmUserManage_KeyUp);
            this.ResumeLayout(false);
        }
    }
}
