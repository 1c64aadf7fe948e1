using System;
using System.Windows.Forms;
using NLSCAN.MacCtrl;
using System.Drawing;
using BusinessLogic.Mobile;
using BusinessLogic.Mobile.Entity;
using BusinessLogic.Mobile.Pub_Res;
using BRINOTRA.Properties;

namespace BRINOTRA.Out
{
    /// <summary>
    /// Stock count form. Each order number gets its own file, "T" plus the order number, with one
    /// record per barcode. With chkDel ticked, a code is removed instead of added.
    /// </summary>
    public class FrmPandian : Form
    {
        private System.ComponentModel.IContainer components = null;
        private NLSScanner scanner = new NLSScanner();

        public FrmPandian()
        {
            InitializeComponent();

            scanner.OnDecodeEvent += scan_OnDecodeEvent;
        }

        private void FrmPandian_Load(object sender, EventArgs e)
        {
            this.txtship_no.Focus();
            this.tbship_date.Text = DateTime.Now.ToString();
            tbst_no.Text = userEntity.XTST_NO;

            Cursor.Current = System.Windows.Forms.Cursors.Default;
        }

        private void FrmPandian_KeyUp(object sender, KeyEventArgs e)
        {
            switch (e.KeyData)
            {
                case Keys.Escape:
                    Close();
                    break;
                case Keys.Enter:
                    // Enter needs both an order number and a product. The OK link calls Insert
                    // without this check, and in delete mode Insert checks only the order number.
                    if (this.txtship_no.Text.Length == 0 || txtproduct.Text.Length == 0) return;
                    Insert();
                    break;
                case Keys.Down:
                    Win32.keybd_event(9, 0, 0, 0);
                    Win32.keybd_event(9, 0, 2, 0);
                    break;
            }
        }

        void scan_OnDecodeEvent(object sender, ScannerEventArgs e)
        {
            Win32.sndPlaySound(Resources.Scan, 5);
            // Focus decides what a scan means. The order is order number, lot number, product,
            // then barcode. A barcode scan saves or deletes at once. A scan that arrives while
            // none of these fields has focus is dropped.
            this.BeginInvoke((Action<string>)delegate(string barcode)
            {
                if (txtship_no.Focused == true)
                {
                    txtship_no.Text = barcode;
                    tblot_no.Focus();

                }
                else if (tblot_no.Focused == true)
                {
                    tblot_no.Text = barcode;
                    txtproduct.Focus();
                }
                else if (txtproduct.Focused == true)
                {
                    txtproduct.Text = barcode;
                    tbCode.Focus();
                }
                else if (tbCode.Focused == true)
                {
                    tbCode.Text = barcode;
                    Insert();
                }
            }, e.Data);
        }

        private void Insert()
        {
            if (txtship_no.Text.Length == 0)
            {
                Win32.sndPlaySound(Resources.error, 5);//警告播放
                MessageBox.Show("请输入单号!", "系统提示");
                txtship_no.Focus();
                return;
            }
            string code =TxtFile.barno2code(tbCode.Text.Trim());
            // The record written below is 97 characters: widths 30, 10, 13, 20 and 20, plus four
            // commas. code_len goes to every file call and must stay in step with that layout.
            int code_len=99;
            string filename=TxtFile.GetDirectFileName("T"+txtship_no.Text.Trim()+".txt");
            // The count is read from the file only while the label shows 0. That happens on the
            // first Insert, or after deletes bring the count back to 0. Changing the order number
            // later does not reload it.
            if (Convert.ToInt32(labqty.Text) == 0)
            {
                labqty.Text = Convert.ToString(TxtFile.GetFileRecoderCount(filename,code_len));
            }
            // Delete mode ignores the product fields. An empty code does nothing and leaves the
            // code field as it is.
            if (chkDel.Checked)
            {
                if (!string.IsNullOrEmpty(code))
                {
                    int find = TxtFile.FindSortRecoder(filename,code_len,TxtFile.PadRightTrim(code,30),0,30);				
                    if (find < 0)
                    {
                        Win32.sndPlaySound(Resources.error, 5);//警告播放
                        lbNotice.Text = "本单号无此条码！";
                        tbCode.Focus();
                    }
                    else
                    {
                        bool bret=TxtFile.DeleteFileRecoder(filename,find,code_len);
                        if (bret)
                        {
                            lbNotice.Text = code + "条码删除成功！";
                            labqty.Text = Convert.ToString(Convert.ToInt32(labqty.Text)-1);
                        }
                        else
                            lbNotice.Text = code + "条码删除失败！";
                    }
                }
            }
            else
            {
                if (txtproduct.Text.Length == 0)
                {
                    Win32.sndPlaySound(Resources.error, 5);//警告播放
                    MessageBox.Show("请输入产品!", "系统提示");
                    txtproduct.Focus();
                }
                else if (labpname.Text.Length == 0)
                {
                    // labpname is empty when txtproduct_TextChanged found no match in chanp.txt,
                    // so only listed products can be counted.
                    Win32.sndPlaySound(Resources.error, 5);//警告播放
                    lbNotice.Text = "资料不完整或输入不正确!";
                }
                else
                {
                    if (!string.IsNullOrEmpty(code))
                    {
                        // A duplicate returns before the field is cleared, so the rejected code
                        // stays visible.
                        int find = TxtFile.FindSortRecoder(filename,code_len,TxtFile.PadRightTrim(code,30),0,30);				
                        if (find >= 0)
                        {
                            Win32.sndPlaySound(Resources.error, 5);//警告播放
                            lbNotice.Text = "条码重复！";
                            tbCode.Focus();
                            return;
                        }
                        string data = TxtFile.PadRightTrim(code,30) + "," +
                            TxtFile.PadRightTrim(tbst_no.Text,10) + "," +
                            TxtFile.PadRightTrim(txtproduct.Text,13) + "," +
                            TxtFile.PadRightTrim(tblot_no.Text,20)+ "," +
                            TxtFile.PadRightTrim(tbship_date.Text, 20);
                        bool bret=TxtFile.WriteFileLineData(filename,data);
                        if (bret)
                        {
                            lbNotice.Text = code + "条码保存成功！";
                            // Only a successful write moves the count. A failed write shows no
                            // message.
                            labqty.Text = Convert.ToString(Convert.ToInt32(labqty.Text)+1);
                        }
                    }
                    else
                    {
                        lbNotice.Text="资料不完整!";
                    }
                    tbCode.Text = "";
                }
            }
        }

        /// <summary>
        /// 输入产品
        /// </summary>
        private void txtproduct_TextChanged(object sender, EventArgs e)
        {
            // Blank text skips the lookup and leaves labpname holding the last name found.
            if (!string.IsNullOrEmpty(txtproduct.Text.Trim()))
            {
                string filename = TxtFile.GetDirectFileName("chanp.txt");
                // The chanp.txt records are searched on the product code, padded to 13 at column
                // 0. The name is read from the 40 columns that start at column 13.
                int find = TxtFile.FindSortRecoder(filename, 55, TxtFile.PadRightTrim(txtproduct.Text, 13),0,13);
                if (find >= 0)
                {
                    string data = TxtFile.GetRecordByIndex(filename, 55, find);
                    this.labpname.Text =TxtFile.Substring(data,13,40).Trim();
                    tbCode.Focus();
                }
                else
                { 
                    labpname.Text = "";
                }
            }        
        }

        private void lblOk_Click(object sender, EventArgs e)
        {
            Insert();
        }

        private void lblReturn_Click(object sender, EventArgs e)
        {
            Close();
        }

        private void lbNotice_ParentChanged(object sender, EventArgs e)
        {

        }

        private void tbCode_TextChanged(object sender, EventArgs e)
        {

        }

        private void cmdSp_no_Click(object sender, EventArgs e)
        {
            Form p = new BRINOTRA.sys.xtPordlist();
            p.ShowDialog();
            p.Dispose();

            // The picker hands back its choice through userEntity.XTsp_no. A changed value here
            // runs the product lookup in txtproduct_TextChanged.
            txtproduct.Text = userEntity.XTsp_no;

        }

        #region Windows 窗体设计器生成的代码

        /// <summary>
        /// 清理所有正在使用的资源。
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            scanner.OnDecodeEvent -= scan_OnDecodeEvent;
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.lblReturn = new System.Windows.Forms.LinkLabel();
            this.lblOk = new System.Windows.Forms.LinkLabel();
            this.txtship_no = new System.Windows.Forms.TextBox();
            this.label1 = new System.Windows.Forms.Label();
            this.label3 = new System.Windows.Forms.Label();
            this.txtproduct = new System.Windows.Forms.TextBox();
            this.label4 = new System.Windows.Forms.Label();
            this.tbCode = new System.Windows.Forms.TextBox();
            this.label5 = new System.Windows.Forms.Label();
            this.labqty = new System.Windows.Forms.Label();
            this.labpname = new System.Windows.Forms.Label();
            this.lbNotice = new System.Windows.Forms.Label();
            this.label6 = new System.Windows.Forms.Label();
            this.tbship_date = new System.Windows.Forms.TextBox();
            this.label7 = new System.Windows.Forms.Label();
            this.tblot_no = new System.Windows.Forms.TextBox();
            this.label2 = new System.Windows.Forms.Label();
            this.tbst_no = new System.Windows.Forms.TextBox();
            this.cmdSp_no = new System.Windows.Forms.Button();
            this.chkDel = new System.Windows.Forms.CheckBox();
            this.SuspendLayout();
            // 
            // lblReturn
            // 
            this.lblReturn.Font = new System.Drawing.Font("Arial", 11F, System.Drawing.FontStyle.Underline);
            this.lblReturn.Location = new System.Drawing.Point(7, 236);
            this.lblReturn.Name = "lblReturn";
            this.lblReturn.Size = new System.Drawing.Size(90, 20);
            this.lblReturn.TabIndex = 12;
            this.lblReturn.Text = "ESC-返回";
            this.lblReturn.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            this.lblReturn.Click += new System.EventHandler(this.lblReturn_Click);
            // 
            // lblOk
            // 
            this.lblOk.Font = new System.Drawing.Font("Arial", 11F, System.Drawing.FontStyle.Underline);
            this.lblOk.Location = new System.Drawing.Point(131, 236);
            this.lblOk.Name = "lblOk";
            this.lblOk.Size = new System.Drawing.Size(96, 20);
            this.lblOk.TabIndex = 13;
            this.lblOk.Text = "Enter-保存";
            this.lblOk.Click += new System.EventHandler(this.lblOk_Click);
            // 
            // txtship_no
            // 
            this.txtship_no.Location = new System.Drawing.Point(48, 3);
            this.txtship_no.MaxLength = 8;
            this.txtship_no.Name = "txtship_no";
            this.txtship_no.Size = new System.Drawing.Size(101, 23);
            this.txtship_no.TabIndex = 0;
            // 
            // label1
            // 
            this.label1.Location = new System.Drawing.Point(0, 6);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(42, 20);
            this.label1.Text = "单号";
            this.label1.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // label3
            // 
            this.label3.Location = new System.Drawing.Point(0, 112);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(42, 20);
            this.label3.Text = "产品";
            this.label3.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // txtproduct
            // 
            this.txtproduct.Location = new System.Drawing.Point(48, 108);
            this.txtproduct.MaxLength = 13;
            this.txtproduct.Name = "txtproduct";
            this.txtproduct.Size = new System.Drawing.Size(67, 23);
            this.txtproduct.TabIndex = 4;
            this.txtproduct.TextChanged += new System.EventHandler(this.txtproduct_TextChanged);
            // 
            // label4
            // 
            this.label4.Location = new System.Drawing.Point(0, 140);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(42, 20);
            this.label4.Text = "条码";
            this.label4.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // tbCode
            // 
            this.tbCode.Location = new System.Drawing.Point(48, 137);
            this.tbCode.MaxLength = 200;
            this.tbCode.Name = "tbCode";
            this.tbCode.Size = new System.Drawing.Size(172, 23);
            this.tbCode.TabIndex = 5;
            this.tbCode.TextChanged += new System.EventHandler(this.tbCode_TextChanged);
            // 
            // label5
            // 
            this.label5.Location = new System.Drawing.Point(7, 207);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(42, 20);
            this.label5.Text = "数量:";
            // 
            // labqty
            // 
            this.labqty.Location = new System.Drawing.Point(66, 207);
            this.labqty.Name = "labqty";
            this.labqty.Size = new System.Drawing.Size(49, 20);
            this.labqty.Text = "0";
            // 
            // labpname
            // 
            this.labpname.Location = new System.Drawing.Point(131, 110);
            this.labpname.Name = "labpname";
            this.labpname.Size = new System.Drawing.Size(104, 20);
            // 
            // lbNotice
            // 
            this.lbNotice.ForeColor = System.Drawing.Color.Red;
            this.lbNotice.Location = new System.Drawing.Point(7, 163);
            this.lbNotice.Name = "lbNotice";
            this.lbNotice.Size = new System.Drawing.Size(220, 33);
            this.lbNotice.ParentChanged += new System.EventHandler(this.lbNotice_ParentChanged);
            // 
            // label6
            // 
            this.label6.Location = new System.Drawing.Point(-1, 32);
            this.label6.Name = "label6";
            this.label6.Size = new System.Drawing.Size(42, 20);
            this.label6.Text = "日期";
            this.label6.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // tbship_date
            // 
            this.tbship_date.Location = new System.Drawing.Point(48, 28);
            this.tbship_date.MaxLength = 20;
            this.tbship_date.Name = "tbship_date";
            this.tbship_date.Size = new System.Drawing.Size(147, 23);
            this.tbship_date.TabIndex = 1;
            // 
            // label7
            // 
            this.label7.Location = new System.Drawing.Point(0, 59);
            this.label7.Name = "label7";
            this.label7.Size = new System.Drawing.Size(42, 20);
            this.label7.Text = "批号";
            this.label7.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // tblot_no
            // 
            this.tblot_no.Location = new System.Drawing.Point(48, 54);
            this.tblot_no.MaxLength = 20;
            this.tblot_no.Name = "tblot_no";
            this.tblot_no.Size = new System.Drawing.Size(147, 23);
            this.tblot_no.TabIndex = 2;
            // 
            // label2
            // 
            this.label2.Location = new System.Drawing.Point(-1, 86);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(42, 20);
            this.label2.Text = "库别";
            this.label2.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // tbst_no
            // 
            this.tbst_no.Location = new System.Drawing.Point(48, 81);
            this.tbst_no.MaxLength = 10;
            this.tbst_no.Name = "tbst_no";
            this.tbst_no.ReadOnly = true;
            this.tbst_no.Size = new System.Drawing.Size(81, 23);
            this.tbst_no.TabIndex = 3;
            // 
            // cmdSp_no
            // 
            this.cmdSp_no.Location = new System.Drawing.Point(114, 108);
            this.cmdSp_no.Name = "cmdSp_no";
            this.cmdSp_no.Size = new System.Drawing.Size(15, 24);
            this.cmdSp_no.TabIndex = 22;
            this.cmdSp_no.Text = ".";
            this.cmdSp_no.Click += new System.EventHandler(this.cmdSp_no_Click);
            // 
            // chkDel
            // 
            this.chkDel.Location = new System.Drawing.Point(131, 207);
            this.chkDel.Name = "chkDel";
            this.chkDel.Size = new System.Drawing.Size(96, 18);
            this.chkDel.TabIndex = 37;
            this.chkDel.Text = "删除操作";
            // 
            // FrmPandian
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.AutoScroll = true;
            this.BackColor = System.Drawing.Color.CornflowerBlue;
            this.ClientSize = new System.Drawing.Size(238, 275);
            this.Controls.Add(this.chkDel);
            this.Controls.Add(this.cmdSp_no);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.tbst_no);
            this.Controls.Add(this.label7);
            this.Controls.Add(this.tblot_no);
            this.Controls.Add(this.label6);
            this.Controls.Add(this.tbship_date);
            this.Controls.Add(this.lbNotice);
            this.Controls.Add(this.labpname);
            this.Controls.Add(this.labqty);
            this.Controls.Add(this.label5);
            this.Controls.Add(this.label4);
            this.Controls.Add(this.tbCode);
            this.Controls.Add(this.label3);
            this.Controls.Add(this.txtproduct);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.txtship_no);
            this.Controls.Add(this.lblOk);
            this.Controls.Add(this.lblReturn);
            this.KeyPreview = true;
            this.Name = "FrmPandian";
            this.Text = "仓库盘点";
            this.Load += new System.EventHandler(this.FrmPandian_Load);
            this.KeyUp += new System.Windows.Forms.KeyEventHandler(this.FrmPandian_KeyUp);
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.LinkLabel lblReturn;
        private System.Windows.Forms.LinkLabel lblOk;
        private System.Windows.Forms.TextBox txtship_no;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.TextBox txtproduct;
        private System.Windows.Forms.Label label4;
        private System.Windows.Forms.TextBox tbCode;
        private System.Windows.Forms.Label label5;
        private System.Windows.Forms.Label labqty;
        private System.Windows.Forms.Label labpname;
        private System.Windows.Forms.Label lbNotice;
        private System.Windows.Forms.Label label6;
        private System.Windows.Forms.TextBox tbship_date;
        private System.Windows.Forms.Label label7;
        private System.Windows.Forms.TextBox tblot_no;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.TextBox tbst_no;
        private System.Windows.Forms.Button cmdSp_no;
        private System.Windows.Forms.CheckBox chkDel;
    }
}
