/*
 * Exercises the fixed-width record store, the INI file helpers, and small string, regex and crypto
 * helpers against files in the shared work directory. Each file test gets a fresh path from
 * WorkDir.Fresh and builds records with Line. It then checks byte lengths, counts and zero-based
 * positions, so every record must stay exactly twelve bytes for the index arithmetic to hold.
 */
using System.IO;
using BusinessLogic.Mobile.Pub_Res;
using Xunit;

namespace BRINOTRA.Tests
{
    public class TxtFileTests
    {
        // 12-byte lines: "A001-001xx" + CRLF
        private static string Line(int n)
        {
            // Ten characters plus CRLF give the 12-byte width passed to every call; n above 999
            // would make the record wider.
            return "A" + n.ToString("000") + "-" + n.ToString("000") + "xx";
        }

        [Fact]
        public void RecordsAreWrittenCountedFoundAndRead()
        {
            string fn = WorkDir.Fresh("records.txt");
            // With no file the search gives -1; once records exist, a missing key gives -2
            // instead.
            Assert.Equal(-1, TxtFile.FindSortRecoder(fn, 12, "A001", 0, 4));
            Assert.Equal(0, TxtFile.GetFileRecoderCount(fn, 12));
            for (int i = 1; i <= 3; i++)
                Assert.True(TxtFile.WriteFileLineData(fn, Line(i)));

            // Three records of 12 bytes make 36, so each write appends just CRLF.
            Assert.Equal(36, new FileInfo(fn).Length);
            Assert.Equal(3, TxtFile.GetFileRecoderCount(fn, 12));
            Assert.Equal(1, TxtFile.FindSortRecoder(fn, 12, "A002", 0, 4));
            Assert.Equal(-2, TxtFile.FindSortRecoder(fn, 12, "A009", 0, 4));
            Assert.Equal(Line(3) + "\r\n", TxtFile.GetRecordByIndex(fn, 12, 2));
        }

        /// <summary>
        /// Each row is the zero-based index deleted, then the numbers left in order; deleting index
        /// 1 from 1,2,3,4 leaves 1,3,4.
        /// </summary>
        [Theory]
        [InlineData(0, 2, 3, 4)]
        [InlineData(1, 1, 3, 4)]
        [InlineData(3, 1, 2, 3)]
        public void DeletingARecordKeepsTheOthersAligned(int index, int first, int second, int third)
        {
            string fn = WorkDir.Fresh("delete.txt");
            for (int i = 1; i <= 4; i++)
                TxtFile.WriteFileLineData(fn, Line(i));

            Assert.True(TxtFile.DeleteFileRecoder(fn, index, 12));

            Assert.Equal(Line(first) + "\r\n" + Line(second) + "\r\n" + Line(third) + "\r\n",
                File.ReadAllText(fn));
        }

        [Fact]
        public void InsertingBeforeTheEndKeepsLaterAppendsAligned()
        {
            string fn = WorkDir.Fresh("insert.txt");
            foreach (int n in new[] { 1, 3, 5, 7 })
                TxtFile.WriteFileLineData(fn, Line(n));

            // The key is the first four bytes, so A004 sorts after A003 and lands at index 2; five
            // records make 60 bytes.
            Assert.True(TxtFile.InsertFileRecoder(fn, 12, Line(4), 0, 4));
            Assert.Equal(60, new FileInfo(fn).Length);
            Assert.Equal(Line(4) + "\r\n", TxtFile.GetRecordByIndex(fn, 12, 2));

            // A plain append after the insert must land at index 5, which holds only if the insert
            // left whole 12-byte records.
            TxtFile.WriteFileLineData(fn, Line(9));
            Assert.Equal(5, TxtFile.FindSortRecoder(fn, 12, "A009", 0, 4));
            Assert.Equal(6, TxtFile.GetFileRecoderCount(fn, 12));
        }

        [Fact]
        public void InsertingStartsAnEmptyFileAndCutsTheKeyByBytes()
        {
            string fn = WorkDir.Fresh("insert-wide.txt");
            File.WriteAllText(fn, "");

            // The two wide characters count as four bytes, so the key at byte 4 with length 4 is
            // "K001". The record is 4 + 6 + 2 = 12 bytes, and inserting the same key again returns
            // false.
            Assert.True(TxtFile.InsertFileRecoder(fn, 12, "中文K001xx", 4, 4));
            Assert.False(TxtFile.InsertFileRecoder(fn, 12, "中文K001xx", 4, 4));
            Assert.Equal(12, new FileInfo(fn).Length);
        }

        [Fact]
        public void AFileCanBeWrittenAfterItsMD5IsTaken()
        {
            string fn = WorkDir.Fresh("md5.txt");
            File.WriteAllText(fn, "abc");

            // The expected value is the MD5 of "abc" in lowercase hex; the write afterwards checks
            // the file can still be written.
            Assert.Equal("900150983cd24fb0d6963f7d28e17f72", TxtFile.getFileMD5(fn));
            Assert.True(TxtFile.WriteFileLineData(fn, "d"));
        }

        [Fact]
        public void PaddingCountsAWideCharacterAsTwoBytes()
        {
            // "AB中" counts as 4 bytes, so two spaces reach 6, and a byte offset of 2 with length 2
            // picks out exactly 中.
            Assert.Equal("AB中  ", TxtFile.PadRightTrim("AB中", 6));
            Assert.Equal(6, TxtFile.GetStringLength(TxtFile.PadRightTrim("AB中", 6)));
            Assert.Equal("    AB", TxtFile.PadLeftTrim("AB", 6));
            Assert.Equal("  AB中", TxtFile.PadLeftTrim("AB中", 6));
            Assert.Equal("中", TxtFile.Substring("AB中  ", 2, 2));
        }
    }

    public class ZT_INITests
    {
        [Fact]
        public void AValuePutIsGotBackAndTheRestSurvives()
        {
            string ini = WorkDir.Fresh("test.ini");
            // With no file yet, the given default is returned.
            Assert.Equal("9", ZT_INI.GetINI("SET", "ppqty", "9", ini));

            // The puts update a key, add a key to an existing section and create a new section. A
            // key with the same name in another section and the leading comment line must survive.
            File.WriteAllLines(ini, new[] { "; comment", "[SET]", "xqty=6", "[OTHER]", "ppqty=7" });
            ZT_INI.PutINI("SET", "ppqty", "12", ini);
            ZT_INI.PutINI("SET", "xqty", "8", ini);
            ZT_INI.PutINI("NEW", "pqty", "3", ini);

            Assert.Equal("12", ZT_INI.GetINI("SET", "ppqty", "", ini));
            Assert.Equal("8", ZT_INI.GetINI("SET", "xqty", "", ini));
            Assert.Equal("7", ZT_INI.GetINI("OTHER", "ppqty", "", ini));
            Assert.Equal("3", ZT_INI.GetINI("NEW", "pqty", "", ini));
            Assert.Equal("", ZT_INI.GetINI("SET", "missing", "", ini));
            Assert.Equal("; comment", File.ReadAllLines(ini)[0]);
        }
    }

    public class HelperTests
    {
        [Fact]
        public void FindStringMatchesTheWholeString()
        {
            Assert.True(MyRegularExpress.FindString("[0-9]+", "123"));
            Assert.False(MyRegularExpress.FindString("[0-9]+", "abc"));
            // "12a" contains digits but must fail, since only a whole-string match counts.
            Assert.False(MyRegularExpress.FindString("[0-9]+", "12a"));
        }

        [Fact]
        public void TheServiceAddressIsReadFromBesideTheProgram()
        {
            File.WriteAllText(WorkDir.Fresh("ServerIp.txt"), "http://localhost/scan");

            Assert.Equal("http://localhost/scan", CryptoHelper.GetWebServiceUrl(null));
        }

        [Fact]
        public void OneCryptoHelperEncryptsAndDecryptsMoreThanOnce()
        {
            CryptoHelper helper = new CryptoHelper();
            string first = helper.Encrypt("中文ABC123测试");

            // One instance gives the same ciphertext each time and decrypts it more than once.
            Assert.Equal(first, helper.Encrypt("中文ABC123测试"));
            Assert.Equal("中文ABC123测试", helper.Decrypt(first));
            Assert.Equal("中文ABC123测试", helper.Decrypt(first));
        }

        [Fact]
        public void TheStaticHelpersUseTheGivenKey()
        {
            string encrypted = CryptoHelper.Encrypt("中文ABC123测试", "0123456789ABCDEF");

            Assert.NotEqual(new CryptoHelper().Encrypt("中文ABC123测试"), encrypted);
            Assert.Equal("中文ABC123测试", CryptoHelper.Decrypt(encrypted, "0123456789ABCDEF"));
        }
    }
}
