/*
 * Each test empties the data file a screen writes, types into the screen's boxes, and reads back
 * its labels and the file, whose fixed-width records are checked through TxtFile. File length
 * divided by record length gives the number of rows saved, so a refused scan shows up as an
 * unchanged size.
 */
using System;
using System.IO;
using System.Windows.Forms;
using BRINOTRA.Out;
using BusinessLogic.Mobile.Entity;
using BusinessLogic.Mobile.Pub_Res;
using Xunit;

namespace BRINOTRA.Tests
{
    /// <summary>
    /// Each scanning screen, shown and driven through its own boxes, keys and handlers.
    /// </summary>
    public class ScreenTests
    {
        /// <summary>
        /// A file that is not there counts as 0 bytes, the same as an empty one.
        /// </summary>
        private static long Size(string file)
        {
            return File.Exists(file) ? new FileInfo(file).Length : 0;
        }

        [Fact]
        public void FrmMakeSavesRefusesAndDeletesBarcodes()
        {
            string file = WorkDir.Fresh("MA1.txt");
            using (FrmMake form = Ui.Show(new FrmMake()))
            {
                Ui.Type(form, "txtship_no", "A1");
                Ui.Type(form, "txtproduct", "P001");
                Assert.Equal("BEARING 6204", Ui.Text(form, "labpname"));
                foreach (string code in new[] { "BC001", "BC002" })
                {
                    Ui.Type(form, "tbCode", code);
                    Ui.Press(form, Keys.Enter);
                }
                // Two scans of 141 bytes each: 2 × 141 = 282.
                Assert.Equal(282, Size(file));
                Assert.Equal("2", Ui.Text(form, "labqty"));
                // Record 1 is the second scan, with its code padded to 30 characters before the
                // first comma.
                Assert.StartsWith(TxtFile.PadRightTrim("BC002", 30) + ",", TxtFile.GetRecordByIndex(file, 141, 1));

                Ui.Type(form, "tbCode", "BC001");
                Ui.Press(form, Keys.Enter);
                Assert.Equal("条码重复！", Ui.Text(form, "lbNotice"));
                Assert.Equal(282, Size(file));

                // With chkDel ticked, Enter removes the scanned code instead of saving it.
                Ui.Get<CheckBox>(form, "chkDel").Checked = true;
                Ui.Type(form, "tbCode", "BC001");
                Ui.Press(form, Keys.Enter);
                Assert.Equal("1", Ui.Text(form, "labqty"));
                // FindSortRecoder looks for the key in the first 30 characters and returns its
                // index, here 0, so BC002 is now the first record.
                Assert.Equal(1, TxtFile.FindSortRecoder(file, 141, TxtFile.PadRightTrim("BC002", 30), 0, 30) + 1);

                Ui.Get<CheckBox>(form, "chkDel").Checked = false;
                // An unknown product makes the data incomplete: the notice shows and the file
                // stays at one 141-byte record.
                Ui.Type(form, "txtproduct", "P999");
                Ui.Type(form, "tbCode", "BC003");
                Ui.Press(form, Keys.Enter);
                Assert.Equal("资料不完整或输入不正确!", Ui.Text(form, "lbNotice"));
                Assert.Equal(141, Size(file));
            }
        }

        [Fact]
        public void FrmPackClosesACartonAtThePackSizeAndKeepsIt()
        {
            WorkDir.Fresh("run.ini");
            // The day's file name is P followed by today's yyMMdd.
            string file = WorkDir.Fresh("P" + DateTime.Now.ToString("yyMMdd") + ".txt");
            using (FrmPack form = Ui.Show(new FrmPack()))
            {
                // An empty pack size makes the first scan raise one message box.
                Ui.Type(form, "tbpqty", "");
                Ui.Type(form, "tbDcode", "BOX1");
                Ui.Type(form, "tbCode", "IT1");
                Assert.Contains("请输入包装数量!", Assert.Single(Ui.Answering(form, Keys.Enter)));
                Ui.Type(form, "tbpqty", "2");
                foreach (string code in new[] { "IT1", "IT1" })
                {
                    Ui.Type(form, "tbCode", code);
                    Ui.Press(form, Keys.Enter);
                }
                Assert.Equal("条码重复！", Ui.Text(form, "lbNotice"));
                Assert.Equal("1", Ui.Text(form, "labqty"));

                // IT2 is the second distinct item and reaches the pack size of 2, so one carton is
                // counted and tbDcode is enabled for the next carton's code.
                Ui.Type(form, "tbCode", "IT2");
                Ui.Press(form, Keys.Enter);
                Assert.Equal("1", Ui.Text(form, "labdqty"));
                Assert.True(Ui.Get<TextBox>(form, "tbDcode").Enabled);
                // Each record is two 30-character fields, a comma and CRLF: 30 + 1 + 30 + 2 = 63,
                // and 2 × 63 = 126.
                Assert.Equal(126, Size(file));
                Assert.Equal(TxtFile.PadRightTrim("IT2", 30) + "," + TxtFile.PadRightTrim("BOX1", 30) + "\r\n", TxtFile.GetRecordByIndex(file, 63, 1));
                // The form is closed before run.ini is read, where the pack size 2 typed above is
                // expected under SET, ppqty.
                form.Close();
            }
            Assert.Equal("2", ZT_INI.GetINI("SET", "ppqty", "", TxtFile.GetDirectFileName("run.ini")));
        }

        [Fact]
        public void FrmPk3MovesTheDayFileToThePallet()
        {
            WorkDir.Fresh("run.ini");
            // Here the day file has no letter before yyMMdd, and the pallet file is K followed by
            // the pallet code.
            string day = WorkDir.Fresh(DateTime.Now.ToString("yyMMdd") + ".txt");
            string pallet = WorkDir.Fresh("KPAL1.txt");
            using (FrmPk3 form = Ui.Show(new FrmPk3()))
            {
                // tbxqty is empty for the first item and 2 for the second; xInsert, zInsert and
                // Insert are called by name for the item, case and pallet steps.
                Ui.Type(form, "tbxqty", "");
                Ui.Type(form, "tbpqty", "1");
                foreach (string code in new[] { "I1", "I2" })
                {
                    Ui.Type(form, "tbCode", code);
                    Ui.Call(form, "xInsert");
                    Ui.Type(form, "tbxqty", "2");
                }
                Assert.Equal("2", Ui.Text(form, "labqty"));
                Ui.Type(form, "tbDcode", "CASE1");
                Ui.Call(form, "zInsert");
                Assert.Equal("1", Ui.Text(form, "labdqty"));
                Ui.Type(form, "tbMcode", "PAL1");
                Ui.Call(form, "Insert");
                Assert.Equal("1", Ui.Text(form, "labmqty"));
            }
            // After the pallet step the day file is gone, and its two rows, each an item and a
            // case code padded to 30, are the pallet file's lines.
            Assert.False(File.Exists(day));
            Assert.Equal(new[] { TxtFile.PadRightTrim("I1", 30) + "," + TxtFile.PadRightTrim("CASE1", 30), TxtFile.PadRightTrim("I2", 30) + "," + TxtFile.PadRightTrim("CASE1", 30) },
                File.ReadAllLines(pallet));
        }

        [Fact]
        public void FrmPandianSavesTheWarehouseAndDeletes()
        {
            string file = WorkDir.Fresh("TB1.txt");
            // Set before the form is created, and the form shows it in tbst_no.
            userEntity.XTST_NO = "A01";
            using (FrmPandian form = Ui.Show(new FrmPandian()))
            {
                Assert.Equal("A01", Ui.Text(form, "tbst_no"));
                Ui.Type(form, "txtship_no", "B1");
                Ui.Type(form, "txtproduct", "P003");
                Assert.Equal("不锈钢螺栓 M6", Ui.Text(form, "labpname"));
                Ui.Type(form, "tbCode", "SN1");
                Ui.Press(form, Keys.Enter);
                Assert.Equal(99, Size(file));
                // The 10 characters from offset 31, after the 30-character code and its comma,
                // hold the warehouse.
                Assert.Equal("A01", TxtFile.Substring(TxtFile.GetRecordByIndex(file, 99, 0), 31, 10).Trim());

                Ui.Get<CheckBox>(form, "chkDel").Checked = true;
                Ui.Type(form, "tbCode", "SN1");
                Ui.Press(form, Keys.Enter);
                // Deleting the only record leaves no bytes, and the count drops to 0.
                Assert.Equal(0, Size(file));
                Assert.Equal("0", Ui.Text(form, "labqty"));
            }
        }

        [Fact]
        public void FrmRtManageSavesAReturnOnceForAKnownCustomer()
        {
            string file = WorkDir.Fresh("RR1.txt");
            using (FrmRtManage form = Ui.Show(new FrmRtManage()))
            {
                Ui.Type(form, "txtship_no", "R1");
                Ui.Type(form, "txtCustName", "C003");
                // Typing the customer code fills in the customer's name.
                Assert.Equal("上海华东贸易公司", Ui.Text(form, "labcu_name"));
                foreach (string code in new[] { "RB1", "RB1" })
                {
                    Ui.Type(form, "tbCode", code);
                    Ui.Press(form, Keys.Enter);
                }
                Assert.Equal("条码重复！", Ui.Text(form, "lbNotice"));
                // The repeated RB1 is refused, so one 89-byte record remains.
                Assert.Equal(89, Size(file));
                Assert.Equal("1", Ui.Text(form, "labqty"));
            }
        }
    }
}
