/*
 * Records shipment barcodes into a per-order text file of fixed-width lines, and can also delete
 * them again. Scans arrive through the NLSScanner decode event and are moved onto the UI thread.
 * Each scan fills whichever entry box has focus and moves focus along a chain until the barcode
 * box calls Insert; Enter and the save label call it too. Insert depends on txtproduct_TextChanged
 * having filled labpname from the product file, and on labqty holding the order's running record
 * count.
 */
using System;
using System.Windows.Forms;
using System.Drawing;
using BusinessLogic.Mobile.Entity;
using BusinessLogic.Mobile.Pub_Res;
using NLSCAN.MacCtrl;
using BusinessLogic.Mobile.BLL;
namespace BRINOTRA.Out
{
    /// <summary>
    /// 出货登记
    /// </summary>
    public class FrmMake : System.Windows.Forms.Form
    {
        private System.Windows.Forms.LinkLabel lblReturn;
        private System.Windows.Forms.LinkLabel lblOk;
        private System.Windows.Forms.TextBox txtship_no;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.TextBox txtproduct;
        private System.Windows.Forms.Label label4;
        private System.Windows.Forms.TextBox tbCode;
        private System.Windows.Forms.Label label5;
        /// <summary>
        /// Holds the order's record count as text; Insert parses it with Convert.ToInt32 and writes
        /// it back after each successful add or delete.
        /// </summary>
        private System.Windows.Forms.Label labqty;
        private System.Windows.Forms.Label labpname;
        private System.Windows.Forms.Label lbNotice;
        private System.Windows.Forms.Label label6;
        private System.Windows.Forms.TextBox tbship_date;
        private System.Windows.Forms.Label label7;
        /// <summary>
        /// tblot_no, tbloca, tbqc_no and tbqcbill are made invisible and 10 pixels wide in
        /// InitializeComponent, yet their text is still written into every saved record.
        /// </summary>
        private System.Windows.Forms.TextBox tblot_no;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.TextBox tbloca;
        private System.Windows.Forms.Label label8;
        private System.Windows.Forms.TextBox tbqc_no;
        private System.Windows.Forms.Label label9;
        private System.Windows.Forms.TextBox tbqcbill;
        private System.Windows.Forms.Button cmdSp_no;
        private CheckBox chkDel;
        /// <summary>
        /// Created with the form; its decode event is subscribed in the constructor and removed
        /// again in Dispose.
        /// </summary>
        NLSCAN.MacCtrl.NLSScanner scanner = new NLSCAN.MacCtrl.NLSScanner();
        private System.ComponentModel.IContainer components = null;
       

        public FrmMake()
        {
            InitializeComponent();
            scanner.OnDecodeEvent += new DecodeEventHandler(scan_OnDecodeEvent);
        }
        private void FrmMake_Load(object sender, System.EventArgs e)
        {
            this.txtship_no.Focus();
            this.tbship_date.Text = System.DateTime.Now.ToString();
            Cursor.Current = Cursors.Default;
        }
        private void FrmMake_KeyUp(object sender, System.Windows.Forms.KeyEventArgs e)
        {
            switch (e.KeyData)
            {
                case Keys.Escape:
                    Close();
                    break;

                // Both order and product must be filled before Enter does anything; otherwise the
                // key is ignored without a message.
                case Keys.Return:
                    if (txtship_no.Text.Length == 0 || txtproduct.Text.Length == 0)
                        return;
                    Insert();
                    break;
                // Down is turned into a synthesized key press followed by its release (the second
                // call passes flag 2), so it goes through the normal key path.
                case Keys.Down:
                    Win32.keybd_event(9, 0, 0, 0);
                    Win32.keybd_event(9, 0, 2, 0);

                    break;

            }
        }

        void scan_OnDecodeEvent(object sender, ScannerEventArgs e)
        {
            //声响
            Win32.sndPlaySound(BRINOTRA.Properties.Resources.Scan, 5);
            // BeginInvoke queues the handler onto the form's UI thread with e.Data as the barcode,
            // since controls may only be touched there. If none of the listed boxes has focus (for
            // example tbship_date), the scan is dropped.
            BeginInvoke(new Action<string>(barcode =>{
                if (txtship_no.Focused)
                {
                    txtship_no.Text = barcode;
                    tblot_no.Focus();
                }
                else if (tblot_no.Focused)
                {
                    // Focus stays on tblot_no, so repeated scans overwrite it.
                    tblot_no.Text = barcode;
                    tblot_no.Focus();
                }
                else if (txtproduct.Focused)
                {
                    txtproduct.Text = barcode;
                    tbqc_no.Focus();
                }
                else if (tbqc_no.Focused)
                {
                    tbqc_no.Text = barcode;
                    tbqcbill.Focus();
                }
                else if (tbqcbill.Focused)
                {
                    tbqcbill.Text = barcode;
                    tbCode.Focus();
                }
               
           else if (tbCode.Focused)
               {
                    // A scan into the barcode box saves at once, with no Enter needed.
                    tbCode.Text = barcode;
                    Insert();
                }
            }), e.Data);
        }

       
        private void Insert()
        {

            // The order number is required first because it names the record file.
            if (txtship_no.Text.Length == 0)
            {
                Win32.sndPlaySound(BRINOTRA.Properties.Resources.error, 5);
                MessageBox.Show("请输入单号!", "系统提示");
                txtship_no.Focus();
                return;
            }
            // The converted barcode, not the raw text, is both the search key and the stored
            // value.
            string strc = TxtFile.barno2code(tbCode.Text.Trim());
                Int32 linlen = 141;
                // Each order has its own file; for example, order 12345 maps to "M12345.txt",
                // resolved by GetDirectFileName.
                string fn = TxtFile.GetDirectFileName("M"+txtship_no.Text.Trim()+".txt");
              //===统计数量
                if (System.Convert.ToInt32(labqty.Text) == 0)
                {
                    // The file is recounted only while the label shows 0. For example, reopening
                    // an order whose file holds 5 lines shows 5 on the first Insert, and a save
                    // then raises it to 6.
                    labqty.Text = System.Convert.ToString(TxtFile.GetFileRecoderCount(fn, linlen));
                }
                //--删除
                Int32 FindLine;
                // Delete mode finds the record by the 30-character padded barcode key and returns
                // without checking the product. It does nothing for an empty barcode and leaves
                // the barcode box uncleared.
                if (chkDel.Checked)
                {
                    if (!(string.IsNullOrEmpty(strc)))
                    {
                        FindLine = TxtFile.FindSortRecoder(fn, linlen, TxtFile.PadRightTrim(strc, 30), 0, 30);
                        if (FindLine < 0)
                        {
                            Win32.sndPlaySound(BRINOTRA.Properties.Resources.error, 5);
                            lbNotice.Text = "本单号无此条码！"; tbCode.Focus();
                        }

                        else
                        {
                            bool isok = TxtFile.DeleteFileRecoder(fn, FindLine, linlen);
                            if (isok)
                            {
                                lbNotice.Text = strc + "条码删除成功！";
                                labqty.Text = System.Convert.ToString(System.Convert.ToInt32(labqty.Text) - 1);
                            }
                            else
                                lbNotice.Text = strc + "条码删除失败！";

                        }
                    }
                    return;
                }


                // These checks apply only to adding.
                if (txtproduct.Text.Length == 0)
                {
                    Win32.sndPlaySound(BRINOTRA.Properties.Resources.error, 5);
                    MessageBox.Show("请输入产品!", "系统提示");
                    txtproduct.Focus(); return;
                }
                // An empty labpname means the product code was not found in chanp.txt.
                if (labpname.Text.Length == 0)
                {
                    Win32.sndPlaySound(BRINOTRA.Properties.Resources.error, 5);
                    lbNotice.Text = "资料不完整或输入不正确!"; return;
                }

                string temp;
                //先查看里面有没有
                if (!string.IsNullOrEmpty(strc))
                {
                    FindLine = TxtFile.FindSortRecoder(fn, linlen, TxtFile.PadRightTrim(strc, 30), 0, 30);
                    // An existing key rejects the scan and leaves the barcode text in place for
                    // correction.
                    if (FindLine >= 0)
                    {
                        Win32.sndPlaySound(BRINOTRA.Properties.Resources.error, 5);
                        lbNotice.Text = "条码重复！"; tbCode.Focus();
                       
                        return;
                    }
                  
                    // This is the fixed-width record layout. The widths are 30+10+13+20+20+20+20 =
                    // 133, plus 6 commas = 139, plus the two-byte line ending = 141. Changing any
                    // width breaks the key search and the line count of existing files.
                    temp =
                          TxtFile.PadRightTrim(strc, 30)
                          + ","+TxtFile.PadRightTrim(tbloca.Text, 10)+ ","
                          + TxtFile.PadRightTrim(txtproduct.Text, 13)
                          + "," + TxtFile.PadRightTrim(tblot_no.Text, 20)
                          + "," + TxtFile.PadRightTrim(tbship_date.Text, 20)
                          + "," + TxtFile.PadRightTrim(tbqc_no.Text, 20)
                          + "," + TxtFile.PadRightTrim(tbqcbill.Text, 20);
                    
                    //===保存
                    bool isok = TxtFile.WriteFileLineData(fn, temp);
                    // On a failed write, the notice and count are left unchanged, though the
                    // barcode box is still cleared below.
                    if (isok)
                    {
                        lbNotice.Text = strc + "条码保存成功！";
                        labqty.Text = System.Convert.ToString(System.Convert.ToInt32(labqty.Text) + 1);
                    }
                }
                else
                {
                    lbNotice.Text = "资料不完整!";
                }
                // Reached after a save attempt or an empty barcode, but not after a duplicate or a
                // failed validation.
                tbCode.Text = "";
            
        }

        /// <summary>
        /// Runs on every change, including programmatic ones, so a partially typed code clears
        /// labpname and Insert refuses it until a full match is found.
        /// </summary>
        private void txtproduct_TextChanged(object sender, EventArgs e)
        {
            if (!string.IsNullOrEmpty(this.txtproduct.Text.Trim()))
            {
                string fn = TxtFile.GetDirectFileName("chanp.txt");
                // chanp.txt uses 55-wide records keyed on their first 13 characters, which matches
                // txtproduct's MaxLength of 13.
                Int32 FindLine = TxtFile.FindSortRecoder(fn, 55, TxtFile.PadRightTrim(this.txtproduct.Text, 13), 0, 13);
                if (FindLine >= 0)
                {
                    string rs = TxtFile.GetRecordByIndex(fn, 55, FindLine);
                    // The name field follows the 13-character key and is trimmed; focus then moves
                    // on to tbqc_no.
                    labpname.Text = TxtFile.Substring(rs, 13, 40).Trim();
                    this.tbqc_no.Focus();
                }
                else
                {
                    labpname.Text = "";
                }
            }
        }

        private void lblOk_Click(object sender, System.EventArgs e)
        {
            Insert();
        }

        private void lblReturn_Click(object sender, System.EventArgs e)
        {
            this.Close();
        }

        private void lbNotice_ParentChanged(object sender, EventArgs e)
        {

        }
      
        private void tbCode_TextChanged(object sender, EventArgs e)
        {

        }

        private void textBox1_TextChanged(object sender, EventArgs e)
        {
      
        }

        /// <summary>
        /// After the modal picker closes and is disposed, userEntity.XTsp_no is copied into the
        /// product box, and setting Text triggers the product lookup.
        /// </summary>
        private void cmdSp_no_Click(object sender, EventArgs e)
        {
            Form fm;
            fm = new BRINOTRA.sys.xtPordlist();
            fm.ShowDialog();
            fm.Dispose();
            this.txtproduct.Text = userEntity.XTsp_no;
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            // Unsubscribing stops later scanner decodes from reaching this disposed form.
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
            this.tbloca = new System.Windows.Forms.TextBox();
            this.label8 = new System.Windows.Forms.Label();
            this.tbqc_no = new System.Windows.Forms.TextBox();
            this.label9 = new System.Windows.Forms.Label();
            this.tbqcbill = new System.Windows.Forms.TextBox();
            this.cmdSp_no = new System.Windows.Forms.Button();
            this.chkDel = new System.Windows.Forms.CheckBox();
            this.SuspendLayout();
            // 
            // lblReturn
            // 
            this.lblReturn.Font = new System.Drawing.Font("Arial", 11F, System.Drawing.FontStyle.Underline);
            this.lblReturn.Location = new System.Drawing.Point(4, 251);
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
            this.lblOk.Location = new System.Drawing.Point(134, 252);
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
            this.label3.Location = new System.Drawing.Point(0, 66);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(42, 20);
            this.label3.Text = "产品";
            this.label3.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // txtproduct
            // 
            this.txtproduct.Location = new System.Drawing.Point(48, 62);
            this.txtproduct.MaxLength = 13;
            this.txtproduct.Name = "txtproduct";
            this.txtproduct.Size = new System.Drawing.Size(67, 23);
            this.txtproduct.TabIndex = 4;
            this.txtproduct.TextChanged += new System.EventHandler(this.txtproduct_TextChanged);
            // 
            // label4
            // 
            this.label4.Location = new System.Drawing.Point(0, 180);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(42, 20);
            this.label4.Text = "条码";
            this.label4.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // tbCode
            // 
            this.tbCode.Location = new System.Drawing.Point(48, 176);
            this.tbCode.MaxLength = 200;
            this.tbCode.Name = "tbCode";
            this.tbCode.Size = new System.Drawing.Size(172, 23);
            this.tbCode.TabIndex = 7;
            this.tbCode.TextChanged += new System.EventHandler(this.tbCode_TextChanged);
            // 
            // label5
            // 
            this.label5.Location = new System.Drawing.Point(21, 229);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(42, 20);
            this.label5.Text = "数量:";
            // 
            // labqty
            // 
            this.labqty.Location = new System.Drawing.Point(72, 227);
            this.labqty.Name = "labqty";
            this.labqty.Size = new System.Drawing.Size(43, 20);
            this.labqty.Text = "0";
            // 
            // labpname
            // 
            this.labpname.Location = new System.Drawing.Point(7, 96);
            this.labpname.Name = "labpname";
            this.labpname.Size = new System.Drawing.Size(213, 20);
            // 
            // lbNotice
            // 
            this.lbNotice.ForeColor = System.Drawing.Color.Red;
            this.lbNotice.Location = new System.Drawing.Point(7, 207);
            this.lbNotice.Name = "lbNotice";
            this.lbNotice.Size = new System.Drawing.Size(220, 20);
            this.lbNotice.ParentChanged += new System.EventHandler(this.lbNotice_ParentChanged);
            // 
            // label6
            // 
            this.label6.Location = new System.Drawing.Point(-1, 35);
            this.label6.Name = "label6";
            this.label6.Size = new System.Drawing.Size(42, 20);
            this.label6.Text = "日期";
            this.label6.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // tbship_date
            // 
            this.tbship_date.Location = new System.Drawing.Point(48, 31);
            this.tbship_date.MaxLength = 20;
            this.tbship_date.Name = "tbship_date";
            this.tbship_date.Size = new System.Drawing.Size(148, 23);
            this.tbship_date.TabIndex = 1;
            // 
            // label7
            // 
            this.label7.Location = new System.Drawing.Point(169, 6);
            this.label7.Name = "label7";
            this.label7.Size = new System.Drawing.Size(10, 20);
            this.label7.Text = "批号";
            this.label7.TextAlign = System.Drawing.ContentAlignment.TopRight;
            this.label7.Visible = false;
            // 
            // tblot_no
            // 
            this.tblot_no.Location = new System.Drawing.Point(217, 0);
            this.tblot_no.MaxLength = 20;
            this.tblot_no.Name = "tblot_no";
            this.tblot_no.Size = new System.Drawing.Size(10, 23);
            this.tblot_no.TabIndex = 2;
            this.tblot_no.Visible = false;
            // 
            // label2
            // 
            this.label2.Location = new System.Drawing.Point(168, 61);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(10, 20);
            this.label2.Text = "车间";
            this.label2.TextAlign = System.Drawing.ContentAlignment.TopRight;
            this.label2.Visible = false;
            // 
            // tbloca
            // 
            this.tbloca.Location = new System.Drawing.Point(217, 24);
            this.tbloca.MaxLength = 10;
            this.tbloca.Name = "tbloca";
            this.tbloca.Size = new System.Drawing.Size(10, 23);
            this.tbloca.TabIndex = 3;
            this.tbloca.Visible = false;
            // 
            // label8
            // 
            this.label8.Location = new System.Drawing.Point(168, 54);
            this.label8.Name = "label8";
            this.label8.Size = new System.Drawing.Size(10, 20);
            this.label8.Text = "检验";
            this.label8.TextAlign = System.Drawing.ContentAlignment.TopRight;
            this.label8.Visible = false;
            // 
            // tbqc_no
            // 
            this.tbqc_no.Location = new System.Drawing.Point(217, 47);
            this.tbqc_no.MaxLength = 10;
            this.tbqc_no.Name = "tbqc_no";
            this.tbqc_no.Size = new System.Drawing.Size(10, 23);
            this.tbqc_no.TabIndex = 5;
            this.tbqc_no.Visible = false;
            this.tbqc_no.TextChanged += new System.EventHandler(this.textBox1_TextChanged);
            // 
            // label9
            // 
            this.label9.Location = new System.Drawing.Point(168, 74);
            this.label9.Name = "label9";
            this.label9.Size = new System.Drawing.Size(10, 20);
            this.label9.Text = "QCNO";
            this.label9.TextAlign = System.Drawing.ContentAlignment.TopRight;
            this.label9.Visible = false;
            // 
            // tbqcbill
            // 
            this.tbqcbill.Location = new System.Drawing.Point(217, 73);
            this.tbqcbill.MaxLength = 10;
            this.tbqcbill.Name = "tbqcbill";
            this.tbqcbill.Size = new System.Drawing.Size(10, 23);
            this.tbqcbill.TabIndex = 6;
            this.tbqcbill.Visible = false;
            // 
            // cmdSp_no
            // 
            this.cmdSp_no.Location = new System.Drawing.Point(115, 61);
            this.cmdSp_no.Name = "cmdSp_no";
            this.cmdSp_no.Size = new System.Drawing.Size(15, 24);
            this.cmdSp_no.TabIndex = 22;
            this.cmdSp_no.Text = ".";
            this.cmdSp_no.Click += new System.EventHandler(this.cmdSp_no_Click);
            // 
            // chkDel
            // 
            this.chkDel.Location = new System.Drawing.Point(131, 226);
            this.chkDel.Name = "chkDel";
            this.chkDel.Size = new System.Drawing.Size(96, 18);
            this.chkDel.TabIndex = 35;
            this.chkDel.Text = "删除操作";
            // 
            // FrmMake
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.AutoScroll = true;
            this.BackColor = System.Drawing.Color.CornflowerBlue;
            this.ClientSize = new System.Drawing.Size(238, 275);
            this.Controls.Add(this.chkDel);
            this.Controls.Add(this.cmdSp_no);
            this.Controls.Add(this.label9);
            this.Controls.Add(this.tbqcbill);
            this.Controls.Add(this.label8);
            this.Controls.Add(this.tbqc_no);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.tbloca);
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
            this.Name = "FrmMake";
            this.Text = "产品定义";
            this.Load += new System.EventHandler(this.FrmMake_Load);
            this.KeyUp += new System.Windows.Forms.KeyEventHandler(this.FrmMake_KeyUp);
            this.ResumeLayout(false);

        }

    }
}
