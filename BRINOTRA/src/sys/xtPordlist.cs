/*
 * Shows the fixed-length records of a text file as a pick list, stores the chosen record's code
 * through SetCode, then closes. The public constructor targets the product file and its record
 * sizes. xtCustlist calls the protected constructor with its own file, lengths and title, and
 * overrides SetCode to store the code in a different field. Enter, double-click and the Enter link
 * all choose the focused item. Escape and the Esc link close without storing anything.
 */
namespace BRINOTRA.sys
{
    using System;
    using System.Windows.Forms;
    using BusinessLogic.Mobile.Entity;
    using BusinessLogic.Mobile.Pub_Res;

    /// <summary>
    /// 产品选择：列出 chanp.txt 的产品，选中的编号放在 userEntity.XTsp_no
    /// </summary>
    public class xtPordlist : Form
    {
        private ListView listView1;
        private LinkLabel lblOk;
        private LinkLabel lblReturn;
        private System.ComponentModel.IContainer components = null;
        /// <summary>
        /// The constructor sets fileName through TxtFile.GetDirectFileName. lineLen is the bytes
        /// per record and codeLen the width of the code field at the start of each record.
        /// </summary>
        private string fileName;
        private int lineLen;
        private int codeLen;

        // chanp.txt 每行 55 字节：编号 13，名称 40
        public xtPordlist() : this("chanp.txt", 55, 13, "产品选择")
        {
        }

        protected xtPordlist(string fileName, int lineLen, int codeLen, string title)
        {
            InitializeComponent();
            this.fileName = TxtFile.GetDirectFileName(fileName);
            this.lineLen = lineLen;
            this.codeLen = codeLen;
            this.Text = title;
        }

        private void xtPordlist_Load(object sender, EventArgs e)
        {
            // Record i is read by index using lineLen. Its code is the first codeLen positions and
            // its name the next 40, both trimmed. For the product file, with 55 and 13, the name
            // spans positions 13 to 52.
            int count = TxtFile.GetFileRecoderCount(fileName, lineLen);
            for (int i = 0; i < count; i++)
            {
                string record = TxtFile.GetRecordByIndex(fileName, lineLen, i);
                string code = TxtFile.Substring(record, 0, codeLen).Trim();
                ListViewItem item = new ListViewItem(code + " " + TxtFile.Substring(record, codeLen, 40).Trim());
                item.Tag = code;
                listView1.Items.Add(item);
            }
            // Focusing the first item means an immediate Enter picks it. With an empty file
            // nothing is focused, so Choose returns without storing a code.
            if (listView1.Items.Count > 0)
                listView1.Items[0].Focused = true;
            listView1.Focus();
        }

        /// <summary>
        /// 记下选中的编号
        /// </summary>
        protected virtual void SetCode(string code)
        {
            userEntity.XTsp_no = code;
        }

        private void Choose()
        {
            ListViewItem currentItem = listView1.FocusedItem;
            if (currentItem == null) return;
            SetCode(currentItem.Tag.ToString());
            Close();
        }

        private void xtPordlist_KeyUp(object sender, KeyEventArgs e)
        {
            switch (e.KeyData)
            {
                case Keys.Escape:
                    Close();
                    break;
                case Keys.Enter:
                    Choose();
                    break;
            }
        }

        private void listView1_DoubleClick(object sender, EventArgs e)
        {
            Choose();
        }

        private void lblOk_Click(object sender, EventArgs e)
        {
            Choose();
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
            this.lblOk = new System.Windows.Forms.LinkLabel();
            this.lblReturn = new System.Windows.Forms.LinkLabel();
            this.SuspendLayout();
            // 
            // listView1
            // 
            this.listView1.Font = new System.Drawing.Font("Arial", 11F, System.Drawing.FontStyle.Regular);
            this.listView1.Location = new System.Drawing.Point(1, 1);
            this.listView1.Name = "listView1";
            this.listView1.Size = new System.Drawing.Size(236, 240);
            this.listView1.TabIndex = 0;
            this.listView1.View = System.Windows.Forms.View.List;
            this.listView1.DoubleClick += new System.EventHandler(this.listView1_DoubleClick);
            // 
            // lblOk
            // 
            this.lblOk.Font = new System.Drawing.Font("Arial", 11F, System.Drawing.FontStyle.Underline);
            this.lblOk.Location = new System.Drawing.Point(4, 250);
            this.lblOk.Name = "lblOk";
            this.lblOk.Size = new System.Drawing.Size(96, 20);
            this.lblOk.TabIndex = 1;
            this.lblOk.Text = "Enter-选择";
            this.lblOk.Click += new System.EventHandler(this.lblOk_Click);
            // 
            // lblReturn
            // 
            this.lblReturn.Font = new System.Drawing.Font("Arial", 11F, System.Drawing.FontStyle.Underline);
            this.lblReturn.Location = new System.Drawing.Point(140, 250);
            this.lblReturn.Name = "lblReturn";
            this.lblReturn.Size = new System.Drawing.Size(90, 20);
            this.lblReturn.TabIndex = 2;
            this.lblReturn.Text = "ESC-返回";
            this.lblReturn.Click += new System.EventHandler(this.lblReturn_Click);
            // 
            // xtPordlist
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.AutoScroll = true;
            this.ClientSize = new System.Drawing.Size(238, 275);
            this.Controls.Add(this.lblReturn);
            this.Controls.Add(this.lblOk);
            this.Controls.Add(this.listView1);
            this.KeyPreview = true;
            this.Name = "xtPordlist";
            this.Load += new System.EventHandler(this.xtPordlist_Load);
            this.KeyUp += new System.Windows.Forms.KeyEventHandler(this.xtPordlist_KeyUp);
            this.ResumeLayout(false);
        }
    }
}
