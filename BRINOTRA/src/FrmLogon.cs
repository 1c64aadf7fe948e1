/*
 * Handles user login on a key-driven screen. Releasing Enter, or clicking the Enter link, runs
 * Logon, which checks the typed user and password with userBll.CheckUser. On a match it stores the
 * typed store number in the static userEntity.XTST_NO and shows the main menu modally while this
 * form is hidden. Escape or the Esc link closes the form. KeyPreview is set, so FrmLogon_KeyUp
 * also receives keys typed into the text boxes.
 */
namespace BRINOTRA
{
    using System;
    using System.Windows.Forms;
    using BRINOTRA.Properties;
    using BusinessLogic.Mobile.Entity;
    using BusinessLogic.Mobile.PT980BLL;
    using NLSCAN.MacCtrl;

    /// <summary>
    /// 用户登录
    /// </summary>
    public class FrmLogon : Form
    {
        private Label label1;
        private Label label2;
        private Label label3;
        private TextBox txtUid;
        private TextBox txtPwd;
        private TextBox txtst_no;
        private LinkLabel lblOk;
        private LinkLabel lblReturn;
        private System.ComponentModel.IContainer components = null;

        public FrmLogon()
        {
            InitializeComponent();
        }

        private void FrmLogon_KeyUp(object sender, KeyEventArgs e)
        {
            switch (e.KeyData)
            {
                case Keys.Escape:
                    Close();
                    break;
                case Keys.Enter:
                    // Enter does nothing until both the user and the password are filled in, so the
                    // Enter that closes the error message does not try again.
                    if (txtUid.Text.Length == 0 || txtPwd.Text.Length == 0) return;
                    Logon();
                    break;
            }
        }

        /// <summary>
        /// 验证用户，成功后记下库别并打开主菜单，主菜单关闭后回到登录
        /// </summary>
        private void Logon()
        {
            if (!new userBll().CheckUser(txtUid.Text, txtPwd.Text))
            {
                Win32.sndPlaySound(Resources.error, 5);
                MessageBox.Show("用户名或密码错误!", "系统提示");
                txtPwd.Text = "";
                txtPwd.Focus();
                return;
            }
            // The store number is stored only after a successful check, as typed, with no trimming
            // or validation. Because the field is static, the value stays set for code that runs
            // after login.
            userEntity.XTST_NO = txtst_no.Text;
            Hide();
            // ShowDialog blocks until the menu closes. Only then is the password wiped and this
            // form shown again, so getting back into the menu needs the password again.
            new FrmMain().ShowDialog();
            txtPwd.Text = "";
            Show();
            txtPwd.Focus();
        }

        private void lblOk_Click(object sender, EventArgs e)
        {
            Logon();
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
            this.txtUid = new System.Windows.Forms.TextBox();
            this.txtPwd = new System.Windows.Forms.TextBox();
            this.txtst_no = new System.Windows.Forms.TextBox();
            this.lblOk = new System.Windows.Forms.LinkLabel();
            this.lblReturn = new System.Windows.Forms.LinkLabel();
            this.SuspendLayout();
            // 
            // label1
            // 
            this.label1.Location = new System.Drawing.Point(7, 63);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(42, 20);
            this.label1.Text = "用户";
            this.label1.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // label2
            // 
            this.label2.Location = new System.Drawing.Point(7, 97);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(42, 20);
            this.label2.Text = "密码";
            this.label2.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // label3
            // 
            this.label3.Location = new System.Drawing.Point(7, 131);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(42, 20);
            this.label3.Text = "库别";
            this.label3.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // txtUid
            // 
            this.txtUid.Location = new System.Drawing.Point(55, 60);
            this.txtUid.MaxLength = 20;
            this.txtUid.Name = "txtUid";
            this.txtUid.Size = new System.Drawing.Size(150, 23);
            this.txtUid.TabIndex = 0;
            // 
            // txtPwd
            // 
            this.txtPwd.Location = new System.Drawing.Point(55, 94);
            this.txtPwd.MaxLength = 31;
            this.txtPwd.Name = "txtPwd";
            this.txtPwd.PasswordChar = '*';
            this.txtPwd.Size = new System.Drawing.Size(150, 23);
            this.txtPwd.TabIndex = 1;
            // 
            // txtst_no
            // 
            this.txtst_no.Location = new System.Drawing.Point(55, 128);
            this.txtst_no.MaxLength = 10;
            this.txtst_no.Name = "txtst_no";
            this.txtst_no.Size = new System.Drawing.Size(150, 23);
            this.txtst_no.TabIndex = 2;
            // 
            // lblOk
            // 
            this.lblOk.Font = new System.Drawing.Font("Arial", 11F, System.Drawing.FontStyle.Underline);
            this.lblOk.Location = new System.Drawing.Point(4, 250);
            this.lblOk.Name = "lblOk";
            this.lblOk.Size = new System.Drawing.Size(96, 20);
            this.lblOk.TabIndex = 3;
            this.lblOk.Text = "Enter-登录";
            this.lblOk.Click += new System.EventHandler(this.lblOk_Click);
            // 
            // lblReturn
            // 
            this.lblReturn.Font = new System.Drawing.Font("Arial", 11F, System.Drawing.FontStyle.Underline);
            this.lblReturn.Location = new System.Drawing.Point(140, 250);
            this.lblReturn.Name = "lblReturn";
            this.lblReturn.Size = new System.Drawing.Size(90, 20);
            this.lblReturn.TabIndex = 4;
            this.lblReturn.Text = "ESC-退出";
            this.lblReturn.Click += new System.EventHandler(this.lblReturn_Click);
            // 
            // FrmLogon
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.AutoScroll = true;
            this.BackColor = System.Drawing.Color.CornflowerBlue;
            this.ClientSize = new System.Drawing.Size(238, 275);
            this.Controls.Add(this.lblReturn);
            this.Controls.Add(this.lblOk);
            this.Controls.Add(this.txtst_no);
            this.Controls.Add(this.txtPwd);
            this.Controls.Add(this.txtUid);
            this.Controls.Add(this.label3);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.label1);
            this.KeyPreview = true;
            this.Name = "FrmLogon";
            this.Text = "用户登录";
            this.KeyUp += new System.Windows.Forms.KeyEventHandler(this.FrmLogon_KeyUp);
            this.ResumeLayout(false);
        }
    }
}
