/*
 * Shows the main menu as a list of six items, each tagged with a key string, and opens the
 * matching screen when Enter is released on the focused item. Each screen is created fresh, owned
 * by this form, shown modally and disposed once it closes, so only one screen is open at a time.
 * Escape closes the menu, which returns control to FrmLogon.Logon.
 */
namespace BRINOTRA
{
    using System;
    using System.Windows.Forms;
    using BRINOTRA.Out;
    using BRINOTRA.sys;

    /// <summary>
    /// 主菜单
    /// </summary>
    public class FrmMain : Form
    {
        private Label label1;
        private ListView listView1;
        private LinkLabel linkLabel1;
        private System.ComponentModel.IContainer components = null;

        public FrmMain()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Enter opens the focused item's screen modally, Escape closes the menu.
        /// </summary>
        private void FrmMain_KeyUp(object sender, KeyEventArgs e)
        {
            Form resultForm = null;

            switch (e.KeyData)
            {
                case Keys.Escape:
                    Close();
                    break;

                case Keys.Enter:
                    ListViewItem currentItem = listView1.FocusedItem;
                    if (currentItem == null) return;

                    // The tags are the strings set in InitializeComponent. A tag that matches no
                    // case leaves resultForm null, and the Enter does nothing.
                    switch (currentItem.Tag.ToString())
                    {
                        case "make":
                            resultForm = new FrmMake();
                            break;
                        case "pack":
                            resultForm = new FrmPack();
                            break;
                        case "pk3":
                            resultForm = new FrmPk3();
                            break;
                        case "pandian":
                            resultForm = new FrmPandian();
                            break;
                        case "rt":
                            resultForm = new FrmRtManage();
                            break;
                        case "sys":
                            resultForm = new SysManage();
                            break;
                    }
                    break;
            }

            // Escape and unhandled keys also reach this point, but there resultForm is still null.
            // Dispose runs as soon as ShowDialog returns, so the next Enter builds a new screen.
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
            this.label1.Text = "主菜单";
            // 
            // listView1
            // 
            this.listView1.Font = new System.Drawing.Font("Arial", 11F, System.Drawing.FontStyle.Regular);
            System.Windows.Forms.ListViewItem listViewItem1 = new System.Windows.Forms.ListViewItem();
            listViewItem1.Tag = "make";
            listViewItem1.Text = "1、产品定义";
            System.Windows.Forms.ListViewItem listViewItem2 = new System.Windows.Forms.ListViewItem();
            listViewItem2.Tag = "pack";
            listViewItem2.Text = "2、包装管理";
            System.Windows.Forms.ListViewItem listViewItem3 = new System.Windows.Forms.ListViewItem();
            listViewItem3.Tag = "pk3";
            listViewItem3.Text = "3、三级包装";
            System.Windows.Forms.ListViewItem listViewItem4 = new System.Windows.Forms.ListViewItem();
            listViewItem4.Tag = "pandian";
            listViewItem4.Text = "4、仓库盘点";
            System.Windows.Forms.ListViewItem listViewItem5 = new System.Windows.Forms.ListViewItem();
            listViewItem5.Tag = "rt";
            listViewItem5.Text = "5、退货管理";
            System.Windows.Forms.ListViewItem listViewItem6 = new System.Windows.Forms.ListViewItem();
            listViewItem6.Tag = "sys";
            listViewItem6.Text = "6、系统设置";
            this.listView1.Items.Add(listViewItem1);
            this.listView1.Items.Add(listViewItem2);
            this.listView1.Items.Add(listViewItem3);
            this.listView1.Items.Add(listViewItem4);
            this.listView1.Items.Add(listViewItem5);
            this.listView1.Items.Add(listViewItem6);
            this.listView1.Location = new System.Drawing.Point(1, 36);
            this.listView1.Name = "listView1";
            this.listView1.Size = new System.Drawing.Size(236, 204);
            this.listView1.TabIndex = 1;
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
            // FrmMain
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.AutoScroll = true;
            this.ClientSize = new System.Drawing.Size(238, 275);
            this.Controls.Add(this.linkLabel1);
            this.Controls.Add(this.listView1);
            this.Controls.Add(this.label1);
            this.KeyPreview = true;
            this.Name = "FrmMain";
            this.Text = "主菜单";
            this.KeyUp += new System.Windows.Forms.KeyEventHandler(this.FrmMain_KeyUp);
            this.ResumeLayout(false);
        }
    }
}
