/*
 * Changes the password of the user whose name is held in the static userEntity.UID. Save runs its
 * steps in order. First, the old password must pass userBll.CheckUser for that user. Next, the new
 * and confirm boxes must be equal. Finally, the list from userBll.Read is scanned for the row
 * whose trimmed Uid equals UID, and that row is written back with the new password through Update.
 * Each failed check plays the error sound, clears the failing box and moves the cursor there.
 */
namespace BRINOTRA.sys
{
    using System;
    using System.Windows.Forms;
    using BRINOTRA.Properties;
    using BusinessLogic.Mobile.Entity;
    using BusinessLogic.Mobile.Interface;
    using BusinessLogic.Mobile.PT980BLL;
    using NLSCAN.MacCtrl;

    /// <summary>
    /// 修改当前登录用户的密码
    /// </summary>
    public class FrmChangePass : Form
    {
        private Label label1;
        private Label label2;
        private Label label3;
        private TextBox txtOldPwd;
        private TextBox txtNewPwd;
        private TextBox txtConfirmPwd;
        private LinkLabel lblOk;
        private LinkLabel lblReturn;
        private System.ComponentModel.IContainer components = null;

        public FrmChangePass()
        {
            InitializeComponent();
        }

        private void FrmChangePass_KeyUp(object sender, KeyEventArgs e)
        {
            switch (e.KeyData)
            {
                case Keys.Escape:
                    Close();
                    break;
                case Keys.Enter:
                    // Enter does nothing while the old or the confirmed password is empty, so the
                    // Enter that closes a message does not save again.
                    if (txtOldPwd.Text.Length == 0 || txtConfirmPwd.Text.Length == 0) return;
                    Save();
                    break;
            }
        }

        private void Save()
        {
            userBll bll = new userBll();
            if (!bll.CheckUser(userEntity.UID, txtOldPwd.Text))
            {
                Win32.sndPlaySound(Resources.error, 5);
                MessageBox.Show("原密码错误!", "系统提示");
                txtOldPwd.Text = "";
                txtOldPwd.Focus();
                return;
            }
            // The comparison is exact, including case and spaces. If the new box is left empty
            // while the confirm box is filled, the save stops here.
            if (txtNewPwd.Text != txtConfirmPwd.Text)
            {
                Win32.sndPlaySound(Resources.error, 5);
                MessageBox.Show("两次输入的密码不一致!", "系统提示");
                txtConfirmPwd.Text = "";
                txtConfirmPwd.Focus();
                return;
            }
            foreach (IEntity entity in bll.Read())
            {
                userEntity user = (userEntity)entity;
                // Only the stored Uid is trimmed, so UID must carry no padding for a match. If no
                // row matches, the loop ends without a message and nothing is saved.
                if (user.Uid.Trim() == userEntity.UID)
                {
                    user.Pwd = txtNewPwd.Text;
                    // If Update returns false, no message appears and the boxes keep their text.
                    // In either case the method returns after the first matching row.
                    if (bll.Update(user))
                    {
                        MessageBox.Show("密码修改成功!", "系统提示");
                        txtOldPwd.Text = "";
                        txtNewPwd.Text = "";
                        txtConfirmPwd.Text = "";
                        txtOldPwd.Focus();
                    }
                    return;
                }
            }
        }

        private void lblOk_Click(object sender, EventArgs e)
        {
            Save();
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
            this.label1 = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();
            this.label3 = new System.Windows.Forms.Label();
            this.txtOldPwd = new System.Windows.Forms.TextBox();
            this.txtNewPwd = new System.Windows.Forms.TextBox();
            this.txtConfirmPwd = new System.Windows.Forms.TextBox();
            this.lblOk = new System.Windows.Forms.LinkLabel();
            this.lblReturn = new System.Windows.Forms.LinkLabel();
            this.SuspendLayout();
            // 
            // label1
            // 
            this.label1.Location = new System.Drawing.Point(0, 63);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(70, 20);
            this.label1.Text = "原密码";
            this.label1.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // label2
            // 
            this.label2.Location = new System.Drawing.Point(0, 97);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(70, 20);
            this.label2.Text = "新密码";
            this.label2.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // label3
            // 
            this.label3.Location = new System.Drawing.Point(0, 131);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(70, 20);
            this.label3.Text = "确认密码";
            this.label3.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // txtOldPwd
            // 
            this.txtOldPwd.Location = new System.Drawing.Point(76, 60);
            this.txtOldPwd.MaxLength = 31;
            this.txtOldPwd.Name = "txtOldPwd";
            this.txtOldPwd.PasswordChar = '*';
            this.txtOldPwd.Size = new System.Drawing.Size(140, 23);
            this.txtOldPwd.TabIndex = 0;
            // 
            // txtNewPwd
            // 
            this.txtNewPwd.Location = new System.Drawing.Point(76, 94);
            this.txtNewPwd.MaxLength = 31;
            this.txtNewPwd.Name = "txtNewPwd";
            this.txtNewPwd.PasswordChar = '*';
            this.txtNewPwd.Size = new System.Drawing.Size(140, 23);
            this.txtNewPwd.TabIndex = 1;
            // 
            // txtConfirmPwd
            // 
            this.txtConfirmPwd.Location = new System.Drawing.Point(76, 128);
            this.txtConfirmPwd.MaxLength = 31;
            this.txtConfirmPwd.Name = "txtConfirmPwd";
            this.txtConfirmPwd.PasswordChar = '*';
            this.txtConfirmPwd.Size = new System.Drawing.Size(140, 23);
            this.txtConfirmPwd.TabIndex = 2;
            // 
            // lblOk
            // 
            this.lblOk.Font = new System.Drawing.Font("Arial", 11F, System.Drawing.FontStyle.Underline);
            this.lblOk.Location = new System.Drawing.Point(4, 250);
            this.lblOk.Name = "lblOk";
            this.lblOk.Size = new System.Drawing.Size(96, 20);
            this.lblOk.TabIndex = 3;
            this.lblOk.Text = "Enter-保存";
            this.lblOk.Click += new System.EventHandler(this.lblOk_Click);
            // 
            // lblReturn
            // 
            this.lblReturn.Font = new System.Drawing.Font("Arial", 11F, System.Drawing.FontStyle.Underline);
            this.lblReturn.Location = new System.Drawing.Point(140, 250);
            this.lblReturn.Name = "lblReturn";
            this.lblReturn.Size = new System.Drawing.Size(90, 20);
            this.lblReturn.TabIndex = 4;
            this.lblReturn.Text = "ESC-返回";
            this.lblReturn.Click += new System.EventHandler(this.lblReturn_Click);
            // 
            // FrmChangePass
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.AutoScroll = true;
            this.ClientSize = new System.Drawing.Size(238, 275);
            this.Controls.Add(this.lblReturn);
            this.Controls.Add(this.lblOk);
            this.Controls.Add(this.txtConfirmPwd);
            this.Controls.Add(this.txtNewPwd);
            this.Controls.Add(this.txtOldPwd);
            this.Controls.Add(this.label3);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.label1);
            this.KeyPreview = true;
            this.Name = "FrmChangePass";
            this.Tag = "pwd";
            this.Text = "修改密码";
            this.KeyUp += new System.Windows.Forms.KeyEventHandler(this.FrmChangePass_KeyUp);
            this.ResumeLayout(false);
        }
    }
}
