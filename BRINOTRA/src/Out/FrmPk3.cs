/*
 * Runs a three-level scan workflow: item codes are collected in memory, a case code ties them
 * together, and a pallet code closes the pallet. Scanner decodes and the Enter key both go to
 * xInsert, zInsert or Insert, chosen by which of the three code boxes has focus. Each finished
 * case appends one line per item code to a file named by the date the form was built; a pallet
 * code, or the end-scan button, copies that file to a new name and deletes it. Items-per-case and
 * cases-per-pallet are read from run.ini on load and written back on close.
 */
using System;
using System.Collections;
using System.ComponentModel;
using System.IO;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using BusinessLogic.Mobile.Pub_Res;
using BRINOTRA.Properties;
using NLSCAN.MacCtrl;

namespace BRINOTRA.Out
{
    public partial class FrmPk3 : Form
    {
        public FrmPk3()
        {
            InitializeComponent();
            // The matching unsubscribe is in Dispose, so a disposed form stops receiving decode
            // events.
            scanner.OnDecodeEvent += scan_OnDecodeEvent;
        }

        private void FrmPk3_Load(object sender, EventArgs e)
        {
            tbxqty.Text = ZT_INI.GetINI("SET", "xqty", "", inifilePath);
            tbpqty.Text = ZT_INI.GetINI("SET", "pqty", "", inifilePath);

            // An empty read is replaced by "0" so the boxes never start blank.
            if (tbxqty.Text == "")
                tbxqty.Text = "0";
            if (tbpqty.Text == "")
                tbpqty.Text = "0";

            // Resumes after a restart by rebuilding the case count from today's file, taking each
            // record as 63 characters: 240 records with 12 items per case gives 20 cases, and
            // integer division drops a partial case.
            if (Qty(tbxqty) > 0 && Qty(tbpqty) > 0 && File.Exists(tmpfilePath))
            {
                Int32 len = 63;
                var n = TxtFile.GetFileRecoderCount(tmpfilePath, len);
                labdqty.Text = (n / Qty(tbxqty)).ToString();
            }

            tbCode.Focus();
            labqty.Text = "0";
            labmqty.Text = "0";
            // Only the file survives a restart; items of an unfinished case are not restored.
            al.Clear();
            Cursor.Current = Cursors.Default;
        }

        NLSScanner scanner = new NLSScanner();
        ArrayList al = new ArrayList();
        /// <summary>
        /// The name is fixed when the form is built, so a form left open past midnight keeps
        /// writing to the earlier day's file.
        /// </summary>
        string tmpfilePath = TxtFile.GetDirectFileName(DateTime.Now.ToString("yyMMdd") + ".txt");
        string inifilePath = TxtFile.GetDirectFileName("run.ini");

        /// <summary>
        /// The number in a quantity box; an empty box or text that is not a number counts as 0.
        /// </summary>
        private static int Qty(TextBox box)
        {
            int qty;
            return int.TryParse(box.Text, out qty) ? qty : 0;
        }

        private void FrmPk3_KeyUp(object sender, KeyEventArgs e)
        {
            switch (e.KeyData)
            {
                case Keys.Escape: //返回
                    Close();
                    break;
                case Keys.Enter:
                    // Enter goes to the same handler a scan would; with none of the three boxes
                    // focused it does nothing.
                    if (tbCode.Focused)
                    {
                        xInsert();
                    }
                    else if (tbDcode.Focused)
                    {
                        zInsert();
                    }
                    else if (tbMcode.Focused)
                    {
                        Insert();
                    }
                    break;
                case Keys.Down: //方向键
                    // Sends a Tab press then release (flag 2 is key-up), so Down moves focus to
                    // the next control.
                    Win32.keybd_event(9, 0, 0, 0);
                    Win32.keybd_event(9, 0, 2, 0);
                    break;
            }
        }

        /// <summary>
        /// 扫描暗中事件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void scan_OnDecodeEvent(object sender, ScannerEventArgs e)
        {
            Win32.sndPlaySound(Resources.Scan, 5);
            // The sound plays where the event is raised; the box updates are passed to the UI
            // thread with BeginInvoke, carrying the scanned text as the argument.
            this.BeginInvoke(new Action<string>(barcode =>
            {
                if (tbDcode.Focused)
                {
                    tbDcode.Text = barcode;
                    zInsert();
                }
                else if (tbCode.Focused)
                {
                    tbCode.Text = barcode;
                    xInsert();
                }
                else if (tbMcode.Focused)
                {
                    tbMcode.Text = barcode;
                    Insert();
                }
            }), e.Data);
        }

        //输入小条码
        private void xInsert()
        {
            // An item is refused until a cases-per-pallet count above zero has been entered.
            if (Qty(tbpqty) <= 0)
            {
                Win32.sndPlaySound(Resources.error, 5);
                MessageBox.Show("请输入包装数!", "系统提示");
                tbpqty.Focus();
            }
            else if (tbCode.Text.Length == 0)
            {
                Win32.sndPlaySound(Resources.error, 5);
                MessageBox.Show("请输入小码!", "系统提示");
                tbCode.Focus();
            }
            else
            {
                var barcode = TxtFile.barno2code(tbCode.Text.Trim());
                // Duplicates are checked on the converted code, and only against items scanned
                // since the last case code, because the list is cleared when a case is written.
                foreach (string b in al)
                {
                    if (b == barcode)
                    {
                        Win32.sndPlaySound(Resources.error, 5);
                        MessageBox.Show("条码重复!", "系统提示");
                        tbCode.Focus();
                        return;
                    }
                }
                al.Add(barcode);
                // This label is the item counter for the current case, not just a display; zInsert
                // reads it.
                labqty.Text = Convert.ToString(Convert.ToInt32(labqty.Text) + 1);
                tbCode.Text = "";
                lbNotice.Text = barcode + ",已经记录!";
            // With 12 items per case, the 12th accepted item moves focus to the case box; with 0
            // items per case focus never moves by itself.
            if (Convert.ToInt32(labqty.Text) >= Qty(tbxqty) && Qty(tbxqty) > 0)
            {
                lbNotice.Text += "小标扫完，请扫大箱码!";
                tbDcode.Text = "";
                tbDcode.Focus();
            }
            }
        }

        //输入大条码
        private void zInsert()
        {
            if (Convert.ToInt32(labqty.Text) < Qty(tbxqty))
            {
                lbNotice.Text = "请先扫小标！";
                tbDcode.Text = "";
            }
            string barcode = TxtFile.barno2code(tbDcode.Text.Trim());
            // The case code is refused if it matches one of the current case's item codes.
            foreach (string b in al)
            {
                if (b == barcode)
                {
                    Win32.sndPlaySound(Resources.error, 5);
                    MessageBox.Show("条码重复!", "系统提示");
                    tbCode.Focus();
                    return;
                }
            }
            // An empty case code writes nothing and leaves every counter unchanged.
            if (!String.IsNullOrEmpty(barcode))
            {
                foreach (string b in al)
                {
                    // Each item becomes one line pairing it with the case code, both passed
                    // through PadRightTrim with width 30.
                    var mm = TxtFile.PadRightTrim(b, 30) + "," + TxtFile.PadRightTrim(barcode,30);
                    TxtFile.WriteFileLineData(tmpfilePath, mm);
                }

                lbNotice.Text += "本箱扫完，开始一下箱扫描!";
                // The list is cleared only after every line is written, so the next case starts
                // empty.
                al.Clear();
            labqty.Text = "0";
                tbDcode.Text = "";
                tbCode.Text = "";
                labdqty.Text = Convert.ToString(Convert.ToInt32(labdqty.Text) + 1);
                // With 20 cases per pallet, the 20th case moves focus to the pallet box; otherwise
                // focus returns to the item box.
                if (Convert.ToInt32(labdqty.Text) >= Qty(tbpqty) && Qty(tbpqty) > 0)
                {
                    lbNotice.Text += "箱码已经扫完，请扫垛码!";
                    tbMcode.Focus();
                }
                else
                {
                    tbCode.Focus();
                }
                
            }
        }

        /// <summary>
        /// 输入
        /// </summary>
        private void Insert()
        {
            if (Convert.ToInt32(labdqty.Text) < Qty(tbpqty))
            {
                lbNotice.Text = "请先扫大箱！";
                tbMcode.Text = "";
            }
            if (tbMcode.Text.Length == 0)
            {
                Win32.sndPlaySound(Resources.error, 5);
                MessageBox.Show("请输入垛码!", "系统提示");
                tbMcode.Focus();
            }
            else
            {
                string barcode = TxtFile.barno2code(tbMcode.Text.Trim());
                // Here the list holds only items scanned since the last case code.
                foreach (string b in al)
                {
                    if (b == barcode)
                    {
                        Win32.sndPlaySound(Resources.error, 5);
                        MessageBox.Show("条码重复!", "系统提示");
                        tbCode.Focus();
                        return;
                    }
                }
                var wnames = TxtFile.GetDirectFileName("K" + barcode + ".txt");
                // The old file is deleted first because File.Copy without overwrite throws when
                // the destination exists.
                if (System.IO.File.Exists(wnames))
                {
                    System.IO.File.Delete(wnames);
                }
                // With no day file, nothing is saved but the pallet counter below still goes up.
                if (System.IO.File.Exists(tmpfilePath))
                {
                    System.IO.File.Copy(tmpfilePath, wnames);
                    System.IO.File.Delete(tmpfilePath);
                }

                // Only the case count resets here; the item count and item list stay as they are.
                labdqty.Text = "0";
                labmqty.Text = Convert.ToString(Convert.ToInt32(labmqty.Text) + 1);
                tbMcode.Text = "";
                lbNotice.Text = "本垛已经扫完，请开始扫下一垛!";
                tbCode.Focus();

            }
        }

        private void lblOk_Click(object sender, EventArgs e)
        {
            // Runs the pallet step whatever box has focus.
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

        }

        private void labpname_ParentChanged(object sender, EventArgs e)
        {


        }

        private void tbDcode_TextChanged(object sender, EventArgs e)
        {


        }

        private void FrmPk3_Closing(object sender, CancelEventArgs e)
        {
            // The box text is saved as typed, even if it is not a number; Qty reads such text as 0
            // on the next load.
            ZT_INI.PutINI("SET", "xqty", tbxqty.Text, inifilePath);
            ZT_INI.PutINI("SET", "pqty", tbpqty.Text, inifilePath);
        }

        private void button1_Click(object sender, EventArgs e)
        {
            DialogResult dr = MessageBox.Show("你确定结束本垛扫描吗？", "提示", MessageBoxButtons.OKCancel, MessageBoxIcon.Question, MessageBoxDefaultButton.Button2);
            if (dr == DialogResult.OK)
            {
                // A timestamped name replaces the pallet code, so a pallet can be closed without
                // scanning one; the file is copied and deleted as in Insert.
                var wnames = TxtFile.GetDirectFileName("P" + DateTime.Now.ToString("yyMMddHHmmss") + ".txt");
                if (System.IO.File.Exists(wnames))
                {
                    System.IO.File.Delete(wnames);
                }
                if (System.IO.File.Exists(tmpfilePath))
                {
                    System.IO.File.Copy(tmpfilePath, wnames);
                    System.IO.File.Delete(tmpfilePath);
                }

                // Case and item state is reset, but the pallet counter is left unchanged.
                labdqty.Text = "0";
                labqty.Text = "0";
                al.Clear();
                tbCode.Text = "";
                tbDcode.Text = "";
                tbMcode.Text = "";
                MessageBox.Show("本垛已经结束扫描!", "系统提示");
            }
        }
    }
}
