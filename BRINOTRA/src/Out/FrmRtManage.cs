/*
 * Records returned-goods barcodes for one return document into a fixed-length-record text file
 * named "R" plus the document number. Scanner decodes arrive through scan_OnDecodeEvent and fill
 * the document number, customer code or barcode field, whichever has focus, moving focus forward
 * through them. A scan into the barcode field, Enter, or the OK link runs Insert. Insert either
 * appends a record or, when the delete box is checked, removes the matching one, and keeps the
 * on-screen count in labqty in step. Typing a customer code looks up its name in customer.txt.
 */
namespace BRINOTRA.Out
{
    using System;
    using System.Windows.Forms;
    using BusinessLogic.Mobile;
    using System.Media;
    using BRINOTRA.Properties;
    using NLSCAN.MacCtrl;
    using BusinessLogic.Mobile.Pub_Res;
    using Entity = BusinessLogic.Mobile.Entity;

    /// <summary>
    /// 退货管理
    /// </summary>
    public class FrmRtManage : Form
    {
        private TextBox txtCustName;
        private LinkLabel lblReturn;
        private LinkLabel lblOk;
        private TextBox txtship_no;
        private Label label1;
        private Label label2;
        private Label label4;
        private TextBox tbCode;
        private Label label5;
        private Label labqty;
        private Label labcu_name;
        private Label lbNotice;
        private Label label7;
        private TextBox tbst_no;
        private Label label6;
        private TextBox tbship_date;
        private System.Windows.Forms.Button cmdScu_no;
        private CheckBox chkDel;
        protected override void Dispose(bool disposing)
        {
            if (disposing && (this.components != null))
            {
                this.components.Dispose();
            }
            // Detaching the handler drops the scanner's reference to this form, so decodes no
            // longer reach a disposed form.
            scanner.OnDecodeEvent -= scan_OnDecodeEvent;
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.txtCustName = new System.Windows.Forms.TextBox();
            this.lblReturn = new System.Windows.Forms.LinkLabel();
            this.lblOk = new System.Windows.Forms.LinkLabel();
            this.txtship_no = new System.Windows.Forms.TextBox();
            this.label1 = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();
            this.label4 = new System.Windows.Forms.Label();
            this.tbCode = new System.Windows.Forms.TextBox();
            this.label5 = new System.Windows.Forms.Label();
            this.labqty = new System.Windows.Forms.Label();
            this.labcu_name = new System.Windows.Forms.Label();
            this.lbNotice = new System.Windows.Forms.Label();
            this.label7 = new System.Windows.Forms.Label();
            this.tbst_no = new System.Windows.Forms.TextBox();
            this.label6 = new System.Windows.Forms.Label();
            this.tbship_date = new System.Windows.Forms.TextBox();
            this.cmdScu_no = new System.Windows.Forms.Button();
            this.chkDel = new System.Windows.Forms.CheckBox();
            this.SuspendLayout();
            // 
            // txtCustName
            // 
            this.txtCustName.Location = new System.Drawing.Point(55, 81);
            this.txtCustName.MaxLength = 10;
            this.txtCustName.Name = "txtCustName";
            this.txtCustName.Size = new System.Drawing.Size(81, 23);
            this.txtCustName.TabIndex = 1;
            this.txtCustName.TextChanged += new System.EventHandler(this.txtCustName_TextChanged);
            // 
            // lblReturn
            // 
            this.lblReturn.Font = new System.Drawing.Font("Arial", 11F, System.Drawing.FontStyle.Underline);
            this.lblReturn.Location = new System.Drawing.Point(143, 245);
            this.lblReturn.Name = "lblReturn";
            this.lblReturn.Size = new System.Drawing.Size(75, 20);
            this.lblReturn.TabIndex = 2;
            this.lblReturn.Text = "C-返回";
            this.lblReturn.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            this.lblReturn.Click += new System.EventHandler(this.lblReturn_Click);
            // 
            // lblOk
            // 
            this.lblOk.Font = new System.Drawing.Font("Arial", 11F, System.Drawing.FontStyle.Underline);
            this.lblOk.Location = new System.Drawing.Point(23, 245);
            this.lblOk.Name = "lblOk";
            this.lblOk.Size = new System.Drawing.Size(74, 20);
            this.lblOk.TabIndex = 3;
            this.lblOk.Text = "OK-保存";
            this.lblOk.Click += new System.EventHandler(this.lblOk_Click);
            // 
            // txtship_no
            // 
            this.txtship_no.Location = new System.Drawing.Point(55, 3);
            this.txtship_no.MaxLength = 8;
            this.txtship_no.Name = "txtship_no";
            this.txtship_no.Size = new System.Drawing.Size(101, 23);
            this.txtship_no.TabIndex = 0;
            // 
            // label1
            // 
            this.label1.Location = new System.Drawing.Point(7, 6);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(42, 20);
            this.label1.Text = "单号";
            this.label1.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // label2
            // 
            this.label2.Location = new System.Drawing.Point(7, 87);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(42, 20);
            this.label2.Text = "客户";
            this.label2.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // label4
            // 
            this.label4.Location = new System.Drawing.Point(4, 141);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(42, 20);
            this.label4.Text = "条码";
            this.label4.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // tbCode
            // 
            this.tbCode.Location = new System.Drawing.Point(55, 137);
            this.tbCode.MaxLength = 100;
            this.tbCode.Name = "tbCode";
            this.tbCode.Size = new System.Drawing.Size(172, 23);
            this.tbCode.TabIndex = 3;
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
            this.labqty.Location = new System.Drawing.Point(75, 207);
            this.labqty.Name = "labqty";
            this.labqty.Size = new System.Drawing.Size(22, 20);
            this.labqty.Text = "0";
            // 
            // labcu_name
            // 
            this.labcu_name.Location = new System.Drawing.Point(6, 109);
            this.labcu_name.Name = "labcu_name";
            this.labcu_name.Size = new System.Drawing.Size(220, 20);
            // 
            // lbNotice
            // 
            this.lbNotice.ForeColor = System.Drawing.Color.Red;
            this.lbNotice.Location = new System.Drawing.Point(7, 163);
            this.lbNotice.Name = "lbNotice";
            this.lbNotice.Size = new System.Drawing.Size(220, 33);
            // 
            // label7
            // 
            this.label7.Location = new System.Drawing.Point(3, 61);
            this.label7.Name = "label7";
            this.label7.Size = new System.Drawing.Size(44, 20);
            this.label7.Text = "库别";
            this.label7.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // tbst_no
            // 
            this.tbst_no.Location = new System.Drawing.Point(55, 55);
            this.tbst_no.MaxLength = 10;
            this.tbst_no.Name = "tbst_no";
            this.tbst_no.ReadOnly = true;
            this.tbst_no.Size = new System.Drawing.Size(81, 23);
            this.tbst_no.TabIndex = 8;
            // 
            // label6
            // 
            this.label6.Location = new System.Drawing.Point(6, 34);
            this.label6.Name = "label6";
            this.label6.Size = new System.Drawing.Size(42, 20);
            this.label6.Text = "日期";
            this.label6.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // tbship_date
            // 
            this.tbship_date.Location = new System.Drawing.Point(55, 29);
            this.tbship_date.MaxLength = 10;
            this.tbship_date.Name = "tbship_date";
            this.tbship_date.Size = new System.Drawing.Size(145, 23);
            this.tbship_date.TabIndex = 11;
            // 
            // cmdScu_no
            // 
            this.cmdScu_no.Location = new System.Drawing.Point(132, 81);
            this.cmdScu_no.Name = "cmdScu_no";
            this.cmdScu_no.Size = new System.Drawing.Size(15, 24);
            this.cmdScu_no.TabIndex = 20;
            this.cmdScu_no.Text = ".";
            this.cmdScu_no.Click += new System.EventHandler(this.cmdScu_no_Click);
            // 
            // chkDel
            // 
            this.chkDel.Location = new System.Drawing.Point(130, 207);
            this.chkDel.Name = "chkDel";
            this.chkDel.Size = new System.Drawing.Size(96, 18);
            this.chkDel.TabIndex = 38;
            this.chkDel.Text = "删除操作";
            // 
            // FrmRtManage
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.AutoScroll = true;
            this.BackColor = System.Drawing.Color.CornflowerBlue;
            this.ClientSize = new System.Drawing.Size(238, 275);
            this.Controls.Add(this.chkDel);
            this.Controls.Add(this.cmdScu_no);
            this.Controls.Add(this.label6);
            this.Controls.Add(this.tbship_date);
            this.Controls.Add(this.label7);
            this.Controls.Add(this.tbst_no);
            this.Controls.Add(this.lbNotice);
            this.Controls.Add(this.labcu_name);
            this.Controls.Add(this.labqty);
            this.Controls.Add(this.label5);
            this.Controls.Add(this.label4);
            this.Controls.Add(this.tbCode);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.txtship_no);
            this.Controls.Add(this.lblOk);
            this.Controls.Add(this.lblReturn);
            this.Controls.Add(this.txtCustName);
            this.KeyPreview = true;
            this.Name = "FrmRtManage";
            this.Text = "退货管理";
            this.Load += new System.EventHandler(this.FrmRtManage_Load);
            this.KeyUp += new System.Windows.Forms.KeyEventHandler(this.FrmRtManage_KeyUp);
            this.ResumeLayout(false);
        }
        private System.ComponentModel.IContainer components = null;
        /// <summary>
        /// Created with the form; its handler is attached in the constructor and detached in
        /// Dispose, so the two must stay paired.
        /// </summary>
        NLSScanner scanner = new NLSScanner();

        public FrmRtManage()
        {           
            InitializeComponent();
            scanner.OnDecodeEvent += new DecodeEventHandler(scan_OnDecodeEvent);
        }

        /// <summary>
        /// 窗体加载
        /// </summary>
        private void FrmRtManage_Load(object sender, EventArgs e)
        {
            txtship_no.Focus();
            tbst_no.Text = Entity.userEntity.XTST_NO;
            tbship_date.Text = System.DateTime.Now.ToString();
            // The default document number is today's date as six digits (yyMMdd); the user or a
            // scan can overwrite it.
            txtship_no.Text = System.DateTime.Now.ToString("yyMMdd");
            Cursor.Current = Cursors.Default;
        }

        /// <summary>
        /// 窗体按键事件
        /// </summary>
        private void FrmRtManage_KeyUp(object sender, KeyEventArgs e)
        {
            switch (e.KeyData)
            {
                case Keys.Escape:
                    Close();
                    break;

                case Keys.Enter :
                    // Enter needs both a document number and a customer, even in delete mode,
                    // although Insert itself does not need a customer there.
                    if (txtship_no.Text.Length == 0 || txtCustName.Text.Length == 0) return;
                    Insert();
                    break;

                case Keys.Down:
                    // Virtual key 9 is Tab; the press and the release (flag 2) together act as a
                    // Tab, so Down moves focus to the next control.
                    Win32.keybd_event(9, 0, 0, 0);
                    Win32.keybd_event(9, 0, 2, 0); 
                    break;
            }
        }

        private void txtCustName_TextChanged(object sender, System.EventArgs e)
        {
            if (!string.IsNullOrEmpty(txtCustName.Text.Trim()))
            {
                string outFileName = TxtFile.GetDirectFileName("customer.txt");
                // customer.txt holds 52-character records keyed by their first 10 characters, so
                // the code is padded to 10 to match. A negative index means no match.
                int foundIndex = TxtFile.FindSortRecoder(outFileName, 52, TxtFile.PadRightTrim(txtCustName.Text, 10), 0, 10);
                if (foundIndex >= 0)
                {
                    string outFileRecoder = TxtFile.GetRecordByIndex(outFileName, 52, foundIndex);

                    // The customer name sits in the 40 characters that follow the 10-character
                    // code.
                    this.labcu_name.Text = TxtFile.Substring(outFileRecoder, 10, 40).Trim();
                    tbCode.Focus();
                }
                else
                {
                    this.labcu_name.Text = "";
                }
            }
        }

        private void scan_OnDecodeEvent(object sender, ScannerEventArgs e)
        {
            Win32.sndPlaySound(Resources.Scan, 5);

            // BeginInvoke runs the lambda on the form's UI thread with e.Data as the barcode. If
            // none of the three fields has focus, the scan is ignored.
            this.BeginInvoke(new Action<string>((barcode) =>
            {
                if (txtship_no.Focused)
                {
                    txtship_no.Text = barcode;
                    txtCustName.Focus();
                }
                else if (txtCustName.Focused)
                {
                    txtCustName.Text = barcode;
                    tbCode.Focus();
                }
                else if (tbCode.Focused)
                {
                    tbCode.Text = barcode;
                    Insert();
                }
            }), e.Data);
        }

        /// <summary>
        /// 保存记录
        /// </summary>
        private void Insert()
        {
            if (txtship_no.Text.Length == 0)
            {
                MessageBox.Show("请输入单号!", "系统提示");
                txtship_no.Focus();
                return ;
            }
            // The raw input goes through barno2code, and the result is used both for lookup and
            // for storage.
            string tiaoma = TxtFile.barno2code(tbCode.Text.Trim());

            // A written line is 30+10+13+10+20 characters plus 4 commas, which is 87. recLen must
            // stay consistent with that layout for the count, search and delete to land on record
            // boundaries.
            int recLen = 89;
            string FilePath = TxtFile.GetDirectFileName("R" + txtship_no.Text.Trim() + ".txt");
            // A count of "0" means it has not been loaded yet, so it is read from the file. With
            // an empty file it is re-read on every call.
            if (System.Convert.ToInt32(labqty.Text) == 0)
            {
                labqty.Text = System.Convert.ToString(TxtFile.GetFileRecoderCount(FilePath, recLen));
            }
            int foundIndex;
            if (chkDel.Checked)
            {
                // In delete mode an empty barcode does nothing and shows no message.
                if (!string.IsNullOrEmpty(tiaoma))
                {
                    // The search key is the barcode padded to 30, which is the first field of each
                    // record.
                    foundIndex = TxtFile.FindSortRecoder(FilePath, recLen, 
                        TxtFile.PadRightTrim(tiaoma,30),0,30);
                    if (foundIndex < 0)
                    {
                        Win32.sndPlaySound(Resources.error, 5);
                        lbNotice.Text = "本单号无此条码！";
                        tbCode.Focus();
                        return ;
                    }
                    else
                    {
                        bool r1 = TxtFile.DeleteFileRecoder(FilePath, foundIndex, recLen);
                        if (r1)
                        {
                            lbNotice.Text = tiaoma+ "条码删除成功！";
                            labqty.Text = System.Convert.ToString(System.Convert.ToInt32(labqty.Text) - 1);
                        }
                        else lbNotice.Text = tiaoma+ "条码删除失败！";
                    }
                    
                }
            }
            else
            {
                // A customer is required only when adding.
                if (txtCustName.Text.Length==0)
                { 
                    MessageBox.Show("请输入客户!", "系统提示");
                    txtCustName.Focus();
                    return ;
                }
                if (!string.IsNullOrEmpty(tiaoma))
                {
                    foundIndex = TxtFile.FindSortRecoder(FilePath, recLen,
                        TxtFile.PadRightTrim(tiaoma, 30), 0, 30);
                    if (foundIndex >= 0)
                    {
                        // A duplicate returns before tbCode is cleared, so the barcode stays in
                        // the field for correction.
                        lbNotice.Text = "条码重复！";
                        tbCode.Focus();
                        return;                      
                    }
                    else
                    {
                        // Fields: barcode (30), customer code (10), an empty 13-character field,
                        // warehouse (10) and ship date (20), joined by commas.
                        string r = TxtFile.PadRightTrim(tiaoma, 30) + "," + TxtFile.PadRightTrim(txtCustName.Text, 10) + "," + TxtFile.PadRightTrim("", 13) + "," +
                            TxtFile.PadRightTrim(tbst_no.Text, 10) + "," + TxtFile.PadRightTrim(tbship_date.Text, 20);
                        bool r1 = TxtFile.WriteFileLineData(FilePath, r);
                        if (r1)
                        {
                            lbNotice.Text = tiaoma + "条码保存成功！";
                            labqty.Text = System.Convert.ToString(System.Convert.ToInt32(labqty.Text) + 1);
                        }
                    }
                }
                else
                {
                    lbNotice.Text = "资料不完整!";
                }
                // Clears the barcode after an empty input or a write attempt, including a failed
                // write that shows no message.
                tbCode.Text = "";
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

        private void cmdScu_no_Click(object sender, System.EventArgs e)
        {
            Form xtCel = new sys.xtCustlist(); //客户选择
            xtCel.ShowDialog();
            xtCel.Dispose();
            // The list dialog's choice is read from the shared user entity. Setting the text fires
            // txtCustName_TextChanged, which fills in the customer name.
            txtCustName.Text = Entity.userEntity.XTscu_no;
        }
    }
}
