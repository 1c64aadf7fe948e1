/*
 * Records packing scans: a carton code (大码) and then item codes (小码) are paired and appended as
 * lines to a text file named after the order number. Scanner decodes are routed by which field has
 * focus. A scan into the item field, the Enter key or the save link all call Insert. Insert
 * validates the fields, rejects item codes already in the file, writes the pair, and counts items
 * until the carton quantity is reached, then resets for the next carton. The carton quantity is
 * loaded from run.ini (SET/ppqty) on load and written back on close.
 */
using System;
using System.Windows.Forms;
using BusinessLogic.Mobile.Pub_Res;
using System.Data.SqlClient;
using BRINOTRA.Properties;
using NLSCAN.MacCtrl;
using System.Drawing.Drawing2D;
namespace BRINOTRA.Out
{
    /// <summary>
    /// 包装管理页面
    /// </summary>
    public partial class FrmPack : Form
    {
        /// <summary>
        /// 构造函数
        /// </summary>
        public FrmPack()
        {
            InitializeComponent();
            // Dispose in the designer part removes this handler, so the subscription is balanced
            // over the form's lifetime.
            scanner.OnDecodeEvent += new DecodeEventHandler(scan_OnDecodeEvent);
        }

        private void FrmPack_Load(object sender, EventArgs e)
        {
            tbDcode.Focus();
            //生成单号
            txtship_no.Text = DateTime.Now.ToString("yyMMdd");
            tbship_date.Text = DateTime.Now.ToString();
            tbpqty.Text = ZT_INI.GetINI("SET", "ppqty", "", inifilePath);
            // A missing INI value falls back to "0", which Insert rejects until a positive
            // quantity is typed.
            if (tbpqty.Text == "") tbpqty.Text = "0";
            labqty.Text = "0";
            labdqty.Text= "0";
                  
            Cursor.Current = Cursors.Default;
            tbDcode.Enabled = true;
        }
        /// <summary>
        /// 按键监听(可用于退出、保存数据)
        /// </summary>
        private void FrmPack_KeyUp(object sender, KeyEventArgs e)
        {
            switch (e.KeyData)
            {
                case Keys.Escape:
                    this.Close();
                    break;
                case Keys.Enter:
                    if (this.txtship_no.Text.Length == 0)
                        return;
                    this.Insert();
                    break;
                case Keys.Down:
                    // Down arrow sends a Tab key press and release (virtual key 9, flag 2 for
                    // key-up), moving focus to the next field.
                    Win32.keybd_event(9, 0, 0, 0);
                    Win32.keybd_event(9, 0, 2, 0);
                    break;
                default:
                    break;
            }
        }

        /// <summary>
        /// 扫描器值接收事件
        /// </summary>
        private void scan_OnDecodeEvent(object sender, ScannerEventArgs e)
        {
            Win32.sndPlaySound(Resources.Scan, 5);
            //调用UI线程处理方法
            this.BeginInvoke(new Action<string>((barcode) =>
            {
                if (this.txtship_no.Focused)
                {
                    this.txtship_no.Text = barcode;
                    this.tbDcode.Focus();
                }
                else if (this.tbDcode.Focused)
                {
                    this.tbDcode.Text = TxtFile.barno2code(barcode);
                    this.tbCode.Focus();
                    // The carton code is locked once scanned, so later scans land in the item
                    // field until the carton is full.
                    tbDcode.Enabled =false;
                }
                else if (this.tbCode.Focused)
                {
                    this.tbCode.Text = barcode;
                    this.Insert();
                }
            }), e.Data);
        }  


        /// <summary>
        /// 保存数据
        /// </summary>
        private void Insert()
        {
            if (this.txtship_no.Text.Length == 0)
            {
                Win32.sndPlaySound(Resources.error, 5);
                MessageBox.Show("请输入单号!", "系统提示");
                this.txtship_no.Focus();
            }
            else if (!int.TryParse(tbpqty.Text, out int pqty) || pqty == 0)
            {
                Win32.sndPlaySound(Resources.error, 5);
                MessageBox.Show("请输入包装数量!", "系统提示");
                this.tbpqty.Focus();
            }else if (this.tbDcode.Text.Length == 0)
            {
                Win32.sndPlaySound(Resources.error, 5);
                MessageBox.Show("请输入大码!", "系统提示");
                this.tbDcode.Focus();
            }
            else if (this.tbDcode.Text.Length == 0 || this.tbCode.Text.Length == 0)
            {

                Win32.sndPlaySound(Resources.error, 5);
                this.lbNotice.Text = "资料不完整或输入不正确!";
            }
            else
            {
                // While the count is below the carton quantity the carton code stays locked, which
                // also covers typed input.
                if(this.tbDcode.Text.Length !=0 && Convert.ToInt32(labqty.Text) < Convert.ToInt32(tbpqty.Text))               
                {
                    tbDcode.Enabled = false;
                }
                string SNcode  = TxtFile.barno2code(this.tbCode.Text.Trim());
                // For order 240105 this resolves the file P240105.txt via GetDirectFileName.
                string FileName = TxtFile.GetDirectFileName("P" + txtship_no.Text.Trim() + ".txt" );

                if (!string.IsNullOrEmpty(SNcode))
                {
                 
                    //查询条码判断是否重复
                    int lineno = TxtFile.FindSortRecoder(FileName, 63, TxtFile.PadRightTrim(SNcode, 30), 0, 30);
                    // A non-negative line number means the item code already exists in the file;
                    // the item field keeps its text because this returns before it is cleared.
                    if (lineno >= 0)
                    {
                        Win32.sndPlaySound(Resources.error, 5);
                        this.lbNotice.Text = "条码重复！";

                        this.tbCode.Focus();
                        return;

                    }
                    // Each record is the item code padded to 30 characters, a comma, then the
                    // carton code padded to 30.
                    string lineString = TxtFile.PadRightTrim(SNcode, 30) + "," + TxtFile.PadRightTrim(tbDcode.Text , 30) ;
                    bool IsSave = TxtFile.WriteFileLineData(FileName, lineString);
                    if (IsSave)
                    {

                        this.lbNotice.Text = SNcode + "条码保存成功！";
                        labqty.Text = Convert.ToString(Convert.ToInt32(labqty.Text) + 1);
                        // With quantity 3, the third save makes the count 3, so the carton is
                        // closed, the item count returns to 0 and the carton count goes up by one.
                        if ((Convert.ToInt32(labqty.Text) >= Convert.ToInt32(tbpqty.Text)) && Convert.ToInt32(tbpqty.Text) > 0)
                        {
                            this.lbNotice.Text += "本箱扫完，开始一下箱扫描!";
                            this.tbDcode.Enabled = true;
                            this.tbDcode.Text = ""; this.tbCode.Text = "";
                            this.tbDcode.Focus();
                            labqty.Text = "0";
                            labdqty.Text = Convert.ToString(Convert.ToInt32(labdqty.Text) + 1);
                        }        
                    }                    
                }
                else
                {
                    this.lbNotice.Text = "资料不完整!";
                }
                // Cleared after every attempt that reaches here, including a failed write or an
                // empty converted code.
                this.tbCode.Text = "";
            }
        }

        private void lblOk_Click(object sender, EventArgs e)
        {
            Insert();
        }

        private void lblReturn_Click(object sender, EventArgs e)
        {
            this.Close();
        }

        private void lbNotice_ParentChanged(object sender, EventArgs e)
        {

        }

        private void tbCode_TextChanged(object sender, EventArgs e)
        {

        }

        private void FrmPack_Closing(object sender, System.ComponentModel.CancelEventArgs e)
        {
            // Whatever text the quantity field holds is persisted, so the next session starts with
            // it.
            ZT_INI.PutINI("SET", "ppqty", tbpqty.Text, inifilePath);
        }    

    }
}
