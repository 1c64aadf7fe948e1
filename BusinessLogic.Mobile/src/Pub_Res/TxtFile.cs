/*
 * Static helpers for files of fixed-width text records, plus a few sound, date and barcode
 * utilities. A record is a line of nLineLen bytes, CRLF included, so record i starts at byte i *
 * nLineLen. Searches, reads and in-place overwrites seek to those offsets on a FileStream. Inserts
 * and deletes rebuild the file: they save the tail, truncate with SetFileLength and append again
 * with WriteFileLineData. Lengths are counted in bytes, and the padding helpers count each char at
 * or above 128 as two bytes so padded fields keep their byte widths. Each file helper opens and
 * closes its own stream, and the class holds no fields.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Reflection;
using System.Security.Cryptography;

using System.Text;
using System.Runtime.InteropServices;

using System.IO;

//文件操作函数库
namespace BusinessLogic.Mobile.Pub_Res
{
    public class TxtFile
    {
        /// <summary>
        /// The values are passed to MessageBeep to choose the system sound; SimpleBeep is -1.
        /// </summary>
        public enum BeepType : int
        {
            SimpleBeep = -1,
            IconAsterisk = 0x00000040,
            IconExclamation = 0x00000030,
            IconHand = 0x00000010,
            IconQuestion = 0x00000020,
            /// <summary>
            /// OK
            /// </summary>
            Ok = 0x00000000,
        }

        #region 系统的API
        /// <summary>
        /// 蜂鸣器声音
        /// </summary>
        /// <param name="freq"></param>
        /// <param name="duration"></param>
        /// <returns></returns>
        [DllImport("kernel32.dll")]
        public static extern bool Beep(int freq, int duration);
        /// <summary>
        /// 产生的声音
        /// </summary>
        /// <param name="beepType"></param>
        /// <returns></returns>
        [DllImport("user32.dll", EntryPoint = "MessageBeep")]
        public static extern bool MessageBeep(BeepType beepType);
        //ini文件操作函数
        [DllImport("kernel32", EntryPoint = "GetPrivateProfileInt")]
        private static extern int GetPrivateProfileInt(string lpApplicationName, string lpKeyName, int nDefault, string lpFileName);
        [DllImport("kernel32", EntryPoint = "GetPrivateProfileString")]
        private static extern bool GetPrivateProfileString(string lpApplicationName, string lpKeyName, string lpDefault, StringBuilder lpReturnedString, int nSize, string lpFileName);
        [DllImport("kernel32", EntryPoint = "WritePrivateProfileString")]
        private static extern bool WritePrivateProfileString(string lpApplicationName, string lpKeyName, string lpString, string lpFileName);
        [DllImport("kernel32", EntryPoint = "GetPrivateProfileSection")]
        private static extern bool GetPrivateProfileSection(string lpAppName, StringBuilder lpReturnedString, int nSize, string lpFileName);
        [DllImport("kernel32", EntryPoint = "WritePrivateProfileSection")]
        private static extern bool WritePrivateProfileSection(string lpAppName, string lpString, string lpFileName);
        [DllImport("user32.dll", EntryPoint = "SendMessage")]
        public static extern int SendMessage(int hWnd, uint Msg, int wParam, int lParam);
        #endregion

        /// <summary>
        /// 得到字符串的真实长度
        /// </summary>
        /// <param name="szString"></param>
        /// <returns></returns>
        public static int GetStringLength(string szString)
        {
            // Byte length in the default encoding, so a wide char can count as more than one; the
            // data access classes use it to check that an assembled record fills its width.
            byte[] buf = System.Text.Encoding.Default.GetBytes(szString);
            return buf.Length;
        }
        /// <summary>
        /// 获取加载文件的全路径
        /// </summary>
        /// <param name="szFileName"></param>
        /// <returns></returns>
        public static string GetDirectFileName(string szFileName)
        {
            string cfg_path = "";
            string path = szFileName;
            // Windows CE has no current directory, so the folder of the running assembly's
            // CodeBase is used there.
            if (Environment.OSVersion.Platform == PlatformID.WinCE)
                cfg_path = System.IO.Path.GetDirectoryName(Assembly.GetExecutingAssembly().GetName().CodeBase);
            else
                cfg_path = Directory.GetCurrentDirectory();

            // When the base folder is the root "\", the name is returned unchanged rather than
            // prefixed.
            if (cfg_path.CompareTo("\\") != 0)
            {
                path = cfg_path + "\\" + szFileName;
            }
            return path;
        }
        /// <summary>
        /// 返回文件的大小
        /// </summary>
        /// <param name="szFileName"></param>
        /// <returns></returns>
        public static int GetFileSize(string szFileName)
        {
            if (!File.Exists(szFileName))
                return 0;
            else
            {
                FileInfo fileInfo = new FileInfo(szFileName);
                // Cast to int, so the file size is taken as fitting in 32 bits.
                return (int)fileInfo.Length;
            }
        }
        /// <summary>
        /// 返回文件的行数
        /// </summary>
        /// <param name="szFileName"></param>
        /// <param name="nLineLen"></param>
        /// <returns></returns>
        public static int GetFileRecoderCount(string szFileName, int nLineLen)
        {
            // Integer division drops a trailing partial record: 250 bytes with nLineLen 88 gives
            // 2.
            int count = GetFileSize(szFileName) / nLineLen;
            return count;
        }

        /// <summary>
        /// Reads line by line and splits each line on commas. It returns the zero-based number of
        /// the first line that has a field exactly equal to szFindString. The result is -1 when the
        /// file is absent and -2 when no field matches.
        /// </summary>
        public static int FindRecoder(string szFileName, int nLineLen, string szFindString)
        {
            // return -1 文件不存在
            if (!File.Exists(szFileName))
                return -1;
            else
            {
                string szline = "";
                FileStream fs = new FileStream(szFileName, FileMode.Open);
                StreamReader r = new StreamReader(fs, Encoding.Default);
                int recoder = 0;
                szline = r.ReadLine();
                while (szline != null)
                {
                    string[] words = szline.Split(',');
                    for (int index = 0; index < words.Length; index++)
                    {
                        if (words[index].CompareTo(szFindString) == 0)
                        {
                            r.Close();
                            fs.Close();

                            return recoder;
                        }
                    }
                    recoder++;
                    szline = r.ReadLine();
                }
                fs.Close();
                r.Close();

                return -2;
            }

        }

        /// <summary>
        /// Scans records in order from record 0, comparing the nFindLen bytes at nStarOffset in
        /// each record with szFindString, and returns the first matching index. -1 means the file
        /// is absent and -2 means no match; AtCodeDAL.Delete relies on this to end its loop. The
        /// scan does not need a sorted file.
        /// </summary>
        public static int FindSortRecoder(string szFileName, int nLineLen, string szFindString, int nStarOffset, int nFindLen)
        {
            // return -1 文件不存在
            if (!File.Exists(szFileName))
                return -1;
            else
            {
                int maxRecoder = GetFileRecoderCount(szFileName, nLineLen) - 1;
                int minRecoder = 0;
                string strPointLine = "";
                // szFindString must be nFindLen bytes wide, padded as it is stored, for a
                // comparison to succeed.
                byte[] lineChar = new byte[nFindLen];

                FileStream fs = new FileStream(szFileName, FileMode.Open);
                StreamReader r = new StreamReader(fs, Encoding.Default);

                while (minRecoder <= maxRecoder)
                {
                    fs.Seek(minRecoder * nLineLen + nStarOffset, SeekOrigin.Begin);
                    fs.Read(lineChar, 0, nFindLen);
                    strPointLine = Encoding.Default.GetString(lineChar, 0, nFindLen);
                    // CompareTo is culture-sensitive; only a result of 0 counts as a match.
                    if (strPointLine.CompareTo(szFindString) == 0)
                    {
                        fs.Close();
                        r.Close();
                        return minRecoder;
                    }

                    minRecoder++;

                }
                fs.Close();
                r.Close();
                return -2;
            }
        }

        /// <summary>
        /// 得到符合外键的数据列表
        /// </summary>
        /// <param name="szFileName"></param>
        /// <param name="foreignKeyLen"></param>
        /// <param name="foreignKeyValue"></param>
        /// <returns></returns>
        public static List<string> GetListByForeignKey(string szFileName, int foreignKeyLen, string foreignKeyValue)
        {
            // The list is returned even when the file is absent, so callers get an empty list
            // rather than null.
            List<string> result = new List<string>();
            if (!File.Exists(szFileName))
            {
                return result;
            }
            FileStream fs = new FileStream(szFileName, FileMode.Open);
            StreamReader r = new StreamReader(fs, Encoding.Default);
            while (r.EndOfStream == false)
            {
                // ReadLine strips the CRLF, so each line added to the result is the record without
                // it.
                string strLine = r.ReadLine();
                byte[] lineChar = Encoding.Default.GetBytes(strLine);
                byte[] tempByte = new byte[foreignKeyLen];
                // Compares the first foreignKeyLen bytes of the line; a line shorter than that
                // makes Array.Copy throw.
                Array.Copy(lineChar, 0, tempByte, 0, foreignKeyLen);
                string strTemp = Encoding.Default.GetString(tempByte, 0, foreignKeyLen);
                if (strTemp == foreignKeyValue)
                {
                    result.Add(strLine);
                }
            }
            fs.Close();
            r.Close();
            return result;
        }

        public static string GetRecordByIndex(string szFileName, int nLineLen, int index)
        {
            if (!File.Exists(szFileName))
                return "";
            else
            {
                string strPointLine = "";
                byte[] lineChar = new byte[nLineLen];

                FileStream fs = new FileStream(szFileName, FileMode.Open);
                StreamReader r = new StreamReader(fs, Encoding.Default);

                // Reads the whole record, CRLF included; an index past the end reads fewer bytes
                // and leaves the rest of the buffer zero.
                fs.Seek(index * nLineLen, SeekOrigin.Begin);
                fs.Read(lineChar, 0, nLineLen);
                strPointLine = Encoding.Default.GetString(lineChar, 0, nLineLen);
                fs.Close();
                r.Close();
                return strPointLine;
            }
        }

        /// <summary>
        /// 从文件中起始位置取出指定长度的字符串
        /// </summary>
        /// <param name="szFileName"></param>
        /// <param name="nStartOffset"></param>
        /// <param name="nReadLen"></param>
        /// <returns></returns>
        public static string ReadFileString(string szFileName, int nStartOffset, int nReadLen)
        {
            string strLine = "";
            if (!File.Exists(szFileName))
                return strLine;
            else
            {
                byte[] firstChar = new byte[nReadLen];
                // Opened read-only with FileShare.ReadWrite, so other open handles on the file do
                // not block the read.
                FileStream fs = new FileStream(szFileName, FileMode.Open, FileAccess.Read, FileShare.ReadWrite);

                StreamReader r = new StreamReader(fs, Encoding.Default);
                fs.Seek(nStartOffset, SeekOrigin.Begin);
                fs.Read(firstChar, 0, nReadLen);
                // Decodes exactly nReadLen bytes; any bytes past the end of the file stay zero.
                strLine = Encoding.Default.GetString(firstChar, 0, nReadLen);
                fs.Close();
                r.Close();
                return strLine;
            }
        }

        /// <summary>
        /// 向文件末尾写如一行字符串若文件不存在将创建此文件
        /// </summary>
        /// <param name="szFileName"></param>
        /// <param name="szWriteBuf"></param>
        /// <returns></returns>
        public static bool WriteFileLineData(string szFileName, string szWriteBuf)
        {
            bool exist;
            if (!File.Exists(szFileName))
                exist = false;
            else
                exist = true;
            // Appends when the file exists, otherwise creates it. Lines are encoded as GB2312,
            // while the rest of this class reads and measures with Encoding.Default, so record
            // offsets hold only where both give the same bytes.
            StreamWriter sw = new StreamWriter(szFileName, exist, System.Text.Encoding.GetEncoding("GB2312"));
            // With CRLF, each appended line is its payload plus 2 bytes, matching the 2 that
            // record lengths reserve.
            sw.NewLine = "\r\n";
            sw.WriteLine(szWriteBuf);
            sw.Close();


            return true;

        }
        /// <summary>
        /// 找到要插入的位置
        /// </summary>
        /// <param name="szFileName"></param>
        /// <param name="nLineLen"></param>
        /// <param name="szFindString"></param>
        /// <param name="nStarOffset"></param>
        /// <param name="nFindLen"></param>
        /// <returns></returns>
        public static int FindSortInsertRecoder(string szFileName, int nLineLen, string szFindString, int nStarOffset, int nFindLen)
        {
            // return -1 文件不存在
            if (!File.Exists(szFileName))
                return -1;
            else
            {
                // The binary search assumes records are sorted ascending by the key at
                // nStarOffset, in the same CompareTo order used here.
                int maxRecoder = GetFileRecoderCount(szFileName, nLineLen) - 1;
                int minRecoder = 0;
                int recoder = 0;
                string strPointLine = "";
                byte[] lineChar = new byte[nFindLen];
                FileStream fs = new FileStream(szFileName, FileMode.Open);
                StreamReader r = new StreamReader(fs, Encoding.Default);

                while (minRecoder <= maxRecoder)
                {
                    // Example with keys A, C, E, looking for D: midpoint 1 (C < D) moves min to 2,
                    // then midpoint 2 (E > D) moves max to 1. The loop ends and 2 is returned, the
                    // slot before E.
                    recoder = (minRecoder + maxRecoder) / 2;

                    fs.Seek(recoder * nLineLen + nStarOffset, SeekOrigin.Begin);
                    fs.Read(lineChar, 0, nFindLen);
                    strPointLine = Encoding.Default.GetString(lineChar, 0, nFindLen);
                    if (strPointLine.CompareTo(szFindString) == 0)
                    {
                        fs.Close();
                        r.Close();
                        return recoder;
                    }
                    else if (strPointLine.CompareTo(szFindString) < 0)
                        minRecoder = recoder + 1;
                    else
                        maxRecoder = recoder - 1;

                }
                fs.Close();
                r.Close();
                // After a miss, the last midpoint decides the position: one after it if its key
                // was smaller, otherwise at it. A file with no records gives 0.
                if (maxRecoder >= 0 && strPointLine.CompareTo(szFindString) < 0)
                    return recoder + 1;
                else
                    return recoder;

            }
        }
        /// <summary>
        /// 向文件指定指定位置插入一行记录若文件不存在则创建文件
        /// </summary>
        /// <param name="szFileName"></param>
        /// <param name="nLineLen"></param>
        /// <param name="szWriteStr"></param>
        /// <param name="nStartOffset"></param>
        /// <param name="nFindLen"></param>
        /// <returns></returns>
        public static bool InsertFileRecoder(string szFileName, int nLineLen, string szWriteStr, int nStartOffset, int nFindLen)
        {
            // The key is cut by bytes, as the file is searched by byte offset.
            string szFindString = Substring(szWriteStr, nStartOffset, nFindLen);
            // Searched first to reject duplicates: an existing key returns false with nothing
            // written. For an absent file the result is -1, and the file is created below with
            // this line as its only record.
            long recoder = FindSortRecoder(szFileName, nLineLen, szFindString, nStartOffset, nFindLen);
            if (!File.Exists(szFileName))
                return WriteFileLineData(szFileName, szWriteStr);
            else if (recoder >= 0)
                return false;
            else
            {
                long maxFileRecoder = GetFileRecoderCount(szFileName, nLineLen);
                long insertFileRecoder = FindSortInsertRecoder(szFileName, nLineLen, szFindString, nStartOffset, nFindLen);

                // An insert point equal to the record count means the key sorts after every
                // record, so a plain append keeps the order.
                if (insertFileRecoder == maxFileRecoder)
                {
                    return WriteFileLineData(szFileName, szWriteStr);
                }
                else
                {
                    string strReadStr = "";
                    // Saves the tail from the insert point onward, cuts the file there, appends
                    // the new line, then appends the saved tail. The tail is read without its
                    // final CRLF, because WriteFileLineData adds it back.
                    strReadStr = ReadFileString(szFileName, (int)insertFileRecoder * nLineLen, (int)(maxFileRecoder - insertFileRecoder) * nLineLen - 2);
                    SetFileLength(szFileName, insertFileRecoder * nLineLen);
                    WriteFileLineData(szFileName, szWriteStr);
                    // The result is that of the second append; szWriteStr must be nLineLen - 2
                    // bytes for the saved tail to land on record boundaries.
                    return WriteFileLineData(szFileName, strReadStr);
                }
            }
        }
        /// <summary>
        /// 将文件替换为预先设定的值存在的话
        /// </summary>
        /// <param name="szFileName"></param>
        /// <param name="szWriteStr"></param>
        /// <param name="nStartOffset"></param>
        /// <param name="nReadLen"></param>
        /// <returns></returns>
        public static bool ChangeFileString(string szFileName, string szWriteStr, int nStartOffset, int nReadLen)
        {
            if (!File.Exists(szFileName))
                return false;
            else
            {
                // Writes nReadLen bytes of the encoded text over the file at nStartOffset. The
                // text must encode to at least nReadLen bytes, or Write throws. The file length
                // changes only if the write runs past the end.
                byte[] firstChar = System.Text.Encoding.Default.GetBytes(szWriteStr);
                FileStream fs = new FileStream(szFileName, FileMode.Open);
                StreamReader r = new StreamReader(fs, Encoding.Default);
                fs.Seek(nStartOffset, SeekOrigin.Begin);
                fs.Write(firstChar, 0, nReadLen);

                fs.Close();
                r.Close();
                return true;
            }
        }
        /// <summary>
        /// 设置文件的长度
        /// </summary>
        /// <param name="szFileName"></param>
        /// <param name="nFileLen"></param>
        /// <returns></returns>
        public static bool SetFileLength(string szFileName, long nFileLen)
        {
            // OpenOrCreate, so a missing file is created at the given length; SetLength cuts or
            // extends the file.
            FileStream fs = new FileStream(szFileName, FileMode.OpenOrCreate, FileAccess.Write, FileShare.Read);
            fs.SetLength(nFileLen);
            fs.Close();
            return true;
        }
        /// <summary>
        /// 删除文件中的一行记录也即把一行记录以后的内容向前移一行
        /// </summary>
        /// <param name="szFileName"></param>
        /// <param name="nRecoder"></param>
        /// <returns></returns>
        public static bool DeleteFileRecoder(string szFileName, int nRecoder, int nFileLine)
        {
            long maxRecoder = GetFileRecoderCount(szFileName, nFileLine);
            // Deleting the last record needs only a truncation.
            if (maxRecoder - 1 == nRecoder)
            {
                SetFileLength(szFileName, nRecoder * nFileLine);
                return true;
            }
            else
            {
                // Example with 4 records of 88 bytes, deleting record 1: 174 bytes from offset 176
                // are saved and the file is cut to 88. Appending them with CRLF brings it back to
                // 264 bytes, 3 records. nRecoder must be below the record count.
                string strReadStr = ReadFileString(szFileName, (nRecoder + 1) * nFileLine, (int)(maxRecoder - nRecoder - 1) * nFileLine - 2);
                SetFileLength(szFileName, nRecoder * nFileLine);
                return WriteFileLineData(szFileName, strReadStr);
            }
        }

        /// <summary>
        /// 得到文件的MD5散列列校验码
        /// </summary>
        /// <param name="szFileName"></param>
        /// <returns></returns>
        public static string getFileMD5(string szFileName)
        {
            string md5 = "";
            FileStream get_file = new FileStream(szFileName, FileMode.Open, FileAccess.Read);
            MD5CryptoServiceProvider get_md5 = new MD5CryptoServiceProvider();
            // Hashes the whole file stream; the file must exist, or the FileStream constructor
            // throws.
            byte[] hash_byte = get_md5.ComputeHash(get_file);
            get_file.Close();
            int ilmd, ihigh;
            foreach (byte b in hash_byte)
            {
                ilmd = b;
                // Each byte becomes two lowercase hex digits, high nibble first, so 0x3A gives
                // "3a" and the result is 32 chars. A nibble always converts to one digit, which
                // keeps leading zeros.
                ihigh = ilmd >> 4;
                md5 = md5 + Convert.ToString(ihigh, 16);
                // Shifting left 4, masking with 0xf0 and shifting back leaves the low nibble, the
                // same as b & 0x0f.
                ihigh = ((ilmd << 4) & 0xf0) >> 4;
                md5 = md5 + Convert.ToString(ihigh, 16);

            }
            return md5;
        }

        /// <summary>
        /// 得到字符串的长度,一个汉字为两个字节的长度
        /// </summary>
        /// <param name="str"></param>
        /// <returns></returns>
        public static int GetStringLen(string str)
        {
            // Counts only chars at 128 or above, not the full length: "AB中文" gives 2. PadRightTrim
            // and PadLeftTrim subtract this count, taking each such char as one extra byte.
            int count = 0;
            for (int index = 0; index < str.Length; index++)
            {
                if (IsChina(str[index]))
                    count++;
            }
            return count;
        }
        /// <summary>
        /// 判断是否为汉字
        /// </summary>
        /// <param name="chr"></param>
        /// <returns></returns>
        public static bool IsChina(char chr)
        {
            //一个汉字为两个字节的长度
            if (chr < 128)
            {
                return false;
            }
            else
            {
                return true;
            }
        }
        /// <summary>
        /// 在字符串右侧附加空格
        /// </summary>
        /// <param name="szString"></param>
        /// <param name="nLength"></param>
        /// <returns></returns>
        public static string PadRightTrim(string szString, int nLength)
        {
            // Example with nLength 20 and "中文AB": with 2 wide chars it pads to 18 chars, 4 chars
            // plus 14 spaces, which is 20 bytes when each wide char encodes as two. PadRight never
            // cuts, so a longer value comes back unpadded and too wide; when the wide count
            // reaches nLength the result is empty.
            int nStrLen = GetStringLen(szString);
            string szRet = "";
            if (nLength - nStrLen > 0)
                szRet = szString.PadRight(nLength - nStrLen, ' ');
            return szRet;
        }
        /// <summary>
        /// 在字符串右侧附加空格
        /// </summary>
        /// <param name="szString"></param>
        /// <param name="nLength"></param>
        /// <returns></returns>
        public static string PadRightTrimByQty(string szString, int nLength)
        {
            string szRet = "";
            // Counts chars, not bytes: the result is exactly nLength chars, cut or space-padded,
            // whatever its byte length.
            if (szString.Length > nLength)
                szRet = szString.Substring(0, nLength);
            else
                szRet = szString.PadRight(nLength, ' ');
            return szRet;
        }
        /// <summary>
        /// 在字符串左侧附加空格
        /// </summary>
        /// <param name="szString"></param>
        /// <param name="nLength"></param>
        /// <returns></returns>
        public static string PadLeftTrim(string szString, int nLength)
        {
            // Pads to nLength minus the number of wide chars, as PadRightTrim does, so the result
            // is nLength bytes.
            int nStrLen = GetStringLen(szString);
            string szRet = "";
            // As in PadRightTrim, a value already too wide is not cut, and the result is empty
            // when the wide count reaches nLength.
            if (nLength - nStrLen > 0)
                szRet = szString.PadLeft(nLength - nStrLen, ' ');
            return szRet;
        }

        public static string Substring(string strValue, int startIndex, int length)
        {
            // Slices by bytes of the default encoding, so startIndex and length are byte
            // positions; a range past the encoded length throws.
            byte[] buf = Encoding.Default.GetBytes(strValue.ToCharArray());
            return Encoding.Default.GetString(buf, startIndex, length);
        }

        //日期格式化
        /// <summary>
        /// 格式化系统当前日期
        /// </summary>
        /// <returns></returns>
        public static String FormatSystemDate()
        {

            DateTime dt = DateTime.Now;
            // Eight digits, year, month and day, with no separators.
            return String.Format("{0:yyyyMMdd}", dt);
        }
        /// <summary>
        /// 格式化系统当前日期扩展
        /// </summary>
        /// <returns></returns>
        public static string FormatSystemDateEx()
        {
            DateTime dt = DateTime.Now;
            return String.Format("{0:yyyy-MM-dd}", dt);
        }
        /// <summary>
        /// 得到系统当前时间
        /// </summary>
        /// <returns></returns>
        public static string GetSystemDateTime()
        {
            // An empty format string means the general pattern, and InvariantInfo keeps the text
            // the same whatever the device's regional settings.
            return DateTime.Now.ToString("", DateTimeFormatInfo.InvariantInfo);
        }

        public static string DateBetween(DateTime t1, DateTime t2)
        {
            // Whole days only, truncated toward zero, and negative when t2 is earlier than t1.
            return (t2 - t1).Days.ToString();

        }

        public static string barno2code(string szString)
        {
            // Takes the text after the last '=' when that sign is past the first char and
            // something follows it; otherwise the whole trimmed string.
            int index = szString.Trim().LastIndexOf("=");
            string code;
            if (index > 0 && szString.Trim().Length > index + 1)
                code = szString.Trim().Substring(index + 1, szString.Trim().Length - index - 1);
            else
                code = szString.Trim();
            // The last space is then looked up in the trimmed input, not in the result above, and
            // when found its tail replaces that result: "K=AB CD" gives "CD".
            index = szString.Trim().LastIndexOf(" ");
            if (index > 0 && szString.Trim().Length > index + 1)
                code = szString.Trim().Substring(index + 1, szString.Trim().Length - index - 1);
            // The code is capped at 30 chars.
            if (code.Length > 30)
                code = code.Substring(0, 30);
            return code;
        }
    }
}
