/*
 * Settings menu. Enter on the focused list entry opens that entry's form as a modal dialog owned
 * by this one, choosing the form by the entry's Tag. Escape closes the menu.
 */
namespace BRINOTRA.sys
{
    using System;
    using System.Drawing;
    using System.Windows.Forms;

    /// <summary>
    /// 系统管理窗体
    /// </summary>
    public class SysManage : Form
    {
        private Label label1;
        private ListView listView1;
        private LinkLabel linkLabel1;
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// 系统管理
        /// </summary>
        public SysManage()
        {
            InitializeComponent();
        }

        private void SysManage_Load(object sender, EventArgs e)
        {
            Cursor.Current = Cursors.Default;
        }

        private void SysManage_KeyUp(object sender, KeyEventArgs e)
        {
            Form resultForm = null;

            switch (e.KeyData)
            {
                case Keys.Escape:
                    Close();
                    break;

                case Keys.Enter :
                    ListViewItem currentItem = listView1.FocusedItem;
                    if (currentItem == null) return;

                    // These strings must match the Tags set in InitializeComponent. A Tag with no
                    // case leaves resultForm null, so nothing opens.
                    switch (currentItem.Tag.ToString())
                    {
                        case "pwd":
                            resultForm = new FrmChangePass();
                            break;
                        case "user":
                            resultForm = new FrmUserManage();
                            break;
                        case "about":
                            resultForm = new FrmSysAbout();
                            break;
                        case "help":
                            resultForm = new FrmSysHelp();
                            break;
                    }
                    break;
            }

            // Escape and other keys leave resultForm null. Otherwise the dialog blocks until
            // closed and is then disposed, so each Enter builds a new instance.
            if (resultForm != null)
            {
                resultForm.Owner = this;
                resultForm.ShowDialog();
                resultForm.Dispose();

            }
        }
        protected override void Dispose(bool disposing)
        {
            if (disposing && (this.components != null))
            {
                this.components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.label1 = new System.Windows.Forms.Label();
            this.listView1 = new System.Windows.Forms.ListView();
            this.linkLabel1 = new System.Windows.Forms.LinkLabel();
            this.SuspendLayout();
            // 
            // label1
            // 
            this.label1.Font = new System.Drawing.Font("Arial", 11F, System.Drawing.FontStyle.Regular);
            this.label1.Location = new System.Drawing.Point(85, 13);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(91, 20);
            this.label1.Text = "系统设置";
            // 
            // listView1
            // 
            this.listView1.Font = new System.Drawing.Font("Arial", 11F, System.Drawing.FontStyle.Regular);
            System.Windows.Forms.ListViewItem listViewItem1 = new System.Windows.Forms.ListViewItem();
            listViewItem1.Tag = "pwd";
            listViewItem1.Text = "1、修改密码";
            System.Windows.Forms.ListViewItem listViewItem3 = new System.Windows.Forms.ListViewItem();
            listViewItem3.Tag = "user";
            listViewItem3.Text = "2、用户管理";
            System.Windows.Forms.ListViewItem listViewItem4 = new System.Windows.Forms.ListViewItem();
            listViewItem4.Tag = "help";
            listViewItem4.Text = "3、系统帮助";
            System.Windows.Forms.ListViewItem listViewItem5 = new System.Windows.Forms.ListViewItem();
            listViewItem5.Tag = "about";
            listViewItem5.Text = "4、关于系统";
            this.listView1.Items.Add(listViewItem1);
            this.listView1.Items.Add(listViewItem3);
            this.listView1.Items.Add(listViewItem4);
            this.listView1.Items.Add(listViewItem5);
            this.listView1.Location = new System.Drawing.Point(1, 36);
            this.listView1.Name = "listView1";
            this.listView1.Size = new System.Drawing.Size(236, 204);
            this.listView1.TabIndex = 1;
            this.listView1.Tag = "pwd";
            this.listView1.View = System.Windows.Forms.View.List;
            // 
            // linkLabel1
            // 
            this.linkLabel1.Font = new System.Drawing.Font("Arial", 11F, System.Drawing.FontStyle.Regular);
            this.linkLabel1.Location = new System.Drawing.Point(87, 250);
            this.linkLabel1.Name = "linkLabel1";
            this.linkLabel1.Size = new System.Drawing.Size(100, 20);
            this.linkLabel1.TabIndex = 3;
            this.linkLabel1.Text = "OK-进入";
            // 
            // SysManage
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.AutoScroll = true;
            this.ClientSize = new System.Drawing.Size(238, 275);
            this.Controls.Add(this.linkLabel1);
            this.Controls.Add(this.listView1);
            this.Controls.Add(this.label1);
            this.KeyPreview = true;
            this.Name = "SysManage";
            this.Text = "系统设置";
            this.Load += new System.EventHandler(this.SysManage_Load);
            this.KeyUp += new System.Windows.Forms.KeyEventHandler(this.SysManage_KeyUp);
            this.ResumeLayout(false);

        }
    }

}
