/*
 * Stores AtCodeEntity records in a single text file that is resolved when the class is
 * constructed. Each record is one fixed-width line of AtCodeEntity.lineLen bytes, CRLF included,
 * and the class maps records to and from entities through the TxtFile helpers. Records are found
 * by index times lineLen, so Insert and Update first check that the assembled fields encode to
 * exactly lineLen - 2 bytes. Read, GetListByPrimaryKey and GetRecordByIndex slice each record's
 * bytes into the four fields at running offsets. Delete and Update find records by a key compared
 * at byte offset 0, and GetCount derives the record count from the file size.
 */
using System;
using System.Collections.Generic;
using System.Text;
using BusinessLogic.Mobile.Interface;
using BusinessLogic.Mobile.Entity;
using BusinessLogic.Mobile.Pub_Res;

namespace BusinessLogic.Mobile.DataAccess
{
    public class AtCodeDAL : IDal
    {
        /// <summary>
        /// Static, so every instance shares one path; each constructor call sets it again to the
        /// same value.
        /// </summary>
        private static string filePath = string.Empty;
        public AtCodeDAL()
        {
            // Resolved against the running assembly's folder on Windows CE or the current
            // directory elsewhere, as GetDirectFileName does.
            filePath = TxtFile.GetDirectFileName("ScanFiles\\at\\T-ACCode.txt");//文件路径
        }
        /// <summary>
        /// 读出所有数据信息
        /// </summary>
        /// <returns></returns>
        public List<IEntity> Read()
        {
            List<IEntity> list = new List<IEntity>();
            string str = "";
            int count = 0;
            // The count is the file size divided by lineLen, so a trailing partial record is not
            // read.
            count = GetCount();
            for (int i = 0; i < count; i++)
            {
                str = TxtFile.GetRecordByIndex(filePath, AtCodeEntity.lineLen, i);
                // An empty string comes back only when the file is absent; otherwise the record's
                // lineLen bytes are returned, CRLF included.
                if (str != string.Empty)
                {
                    AtCodeEntity entity = new AtCodeEntity();
                    // Fields are cut by byte offset, not by char index, because a wide char takes
                    // more than one byte in the default code page and would shift char positions.
                    byte[] byteVer = Encoding.Default.GetBytes(str);
                    byte[] dsorCodeByte = new byte[AtCodeEntity.dsorCodeLen];
                    byte[] prodCodeByte = new byte[AtCodeEntity.prodCodeLen];
                    byte[] cCodeByte = new byte[AtCodeEntity.cCodeLen];
                    byte[] scanTimeByte = new byte[AtCodeEntity.scanTimeLen];

                    int startIndex = 0;
                    // Each field starts where the previous one ends: ProdCode at dsorCodeLen,
                    // CCode after both, ScanTime after all three; the record's last two bytes, the
                    // CRLF, are left out.
                    int startIndex1 = AtCodeEntity.dsorCodeLen;
                    int startIndex2 = startIndex1 + AtCodeEntity.prodCodeLen;
                    int startIndex3 = startIndex2 + AtCodeEntity.cCodeLen;

                    Array.Copy(byteVer, startIndex, dsorCodeByte, 0, dsorCodeByte.Length);
                    Array.Copy(byteVer, startIndex1, prodCodeByte, 0, prodCodeByte.Length);
                    Array.Copy(byteVer, startIndex2, cCodeByte, 0, cCodeByte.Length);
                    Array.Copy(byteVer, startIndex3, scanTimeByte, 0, scanTimeByte.Length);


                    entity.DsorCode = Encoding.Default.GetString(dsorCodeByte, 0, AtCodeEntity.dsorCodeLen);
                    entity.ProdCode = Encoding.Default.GetString(prodCodeByte, 0, AtCodeEntity.prodCodeLen);
                    entity.CCode = Encoding.Default.GetString(cCodeByte, 0, AtCodeEntity.cCodeLen);
                    entity.ScanTime = Encoding.Default.GetString(scanTimeByte, 0, AtCodeEntity.scanTimeLen);

                    list.Add(entity);
                }
            }

            return list;
        }
        /// <summary>
        /// 添加一笔数据
        /// </summary>
        /// <returns></returns>
        public bool Insert(IEntity entity)
        {
            bool ok = false;
            AtCodeEntity usersEntity = (AtCodeEntity)entity;
            StringBuilder StrBuild = new StringBuilder();
            // Each field is padded until its byte count reaches the field width, with wide chars
            // counted as two bytes. A value too long for its field is not cut, and a value whose
            // wide chars alone fill the field becomes empty.
            StrBuild.Append(TxtFile.PadRightTrim(usersEntity.DsorCode, AtCodeEntity.dsorCodeLen));
            StrBuild.Append(TxtFile.PadRightTrim(usersEntity.ProdCode, AtCodeEntity.prodCodeLen));
            StrBuild.Append(TxtFile.PadRightTrim(usersEntity.CCode, AtCodeEntity.cCodeLen));
            StrBuild.Append(TxtFile.PadRightTrim(usersEntity.ScanTime, AtCodeEntity.scanTimeLen));

            int stringLen = TxtFile.GetStringLength(StrBuild.ToString());
            // The line must be exactly lineLen - 2 bytes, with the CRLF added by WriteFileLineData
            // making up the rest. Otherwise later records would no longer start at multiples of
            // lineLen. Any field of the wrong width makes Insert return false with nothing
            // written.
            if (stringLen != (AtCodeEntity.lineLen - 2))
            {
                return false;
            }
            try
            {
                // Appends at the end of the file, creating it if needed, without looking for an
                // existing record with the same key.
                ok = TxtFile.WriteFileLineData(filePath, StrBuild.ToString());
            }
            catch (Exception ee)
            {
                // The new exception carries the original's full text, type and stack trace
                // included, as its message.
                throw new Exception(ee.ToString());
            }

            return ok;
        }

        /// <summary>
        /// 删除一笔指定的数据信息
        /// </summary>
        /// <returns></returns>
        public int Delete(string primaryKey, int keyLen)
        {
            int deleteCount = 0;
            bool writeOk = false;
            int recoder = -1;
            try
            {
                // Each pass searches again from the first record and deletes the first match, so
                // every record whose first keyLen bytes equal primaryKey is removed. The loop ends
                // on -2, meaning no match is left, or on -1, meaning the file is absent.
                while (recoder != -2)
                {
                    // primaryKey must already be padded to keyLen bytes, since it is compared with
                    // exactly keyLen bytes read at offset 0 of each record.
                    recoder = TxtFile.FindSortRecoder(filePath, AtCodeEntity.lineLen, primaryKey, 0, keyLen);
                    if (recoder >= 0)
                    {
                        writeOk = TxtFile.DeleteFileRecoder(filePath, recoder, AtCodeEntity.lineLen);
                        // Counts deletions; the result is 0 when the file is absent or nothing
                        // matched.
                        deleteCount++;
                    }
                    else if (recoder == -1)
                    {
                        break;
                    }
                }
            }
            catch (Exception ee)
            {
                throw new Exception(ee.ToString());
            }
            return deleteCount;
        }
        /// <summary>
        /// 更新一笔指定的数据信息
        /// </summary>
        /// <returns></returns>
        public bool Update(IEntity entity)
        {
            bool ok = false;
            int recoder = -1;
            AtCodeEntity usersEntity = (AtCodeEntity)entity;
            StringBuilder StrBuild = new StringBuilder();
            StrBuild.Append(TxtFile.PadRightTrim(usersEntity.DsorCode, AtCodeEntity.dsorCodeLen));
            StrBuild.Append(TxtFile.PadRightTrim(usersEntity.ProdCode, AtCodeEntity.prodCodeLen));
            StrBuild.Append(TxtFile.PadRightTrim(usersEntity.CCode, AtCodeEntity.cCodeLen));
            StrBuild.Append(TxtFile.PadRightTrim(usersEntity.ScanTime, AtCodeEntity.scanTimeLen));

            // The lookup key is DsorCode, ProdCode and CCode, each trimmed and padded again to its
            // width, compared against the same byte span at the start of each record. A record is
            // thus found by those three fields together, and its ScanTime may differ.
            recoder = TxtFile.FindSortRecoder(filePath, AtCodeEntity.lineLen, TxtFile.PadRightTrim(usersEntity.DsorCode.Trim(), AtCodeEntity.dsorCodeLen) + TxtFile.PadRightTrim(usersEntity.ProdCode.Trim(), AtCodeEntity.prodCodeLen) + TxtFile.PadRightTrim(usersEntity.CCode.Trim(), AtCodeEntity.cCodeLen), 0, AtCodeEntity.prodCodeLen + AtCodeEntity.dsorCodeLen + AtCodeEntity.cCodeLen);

            int stringLen = TxtFile.GetStringLength(StrBuild.ToString());
            if (stringLen != (AtCodeEntity.lineLen - 2))
            {
                return false;
            }
            try
            {
                //记录存在时更新文件记录
                if (recoder >= 0)
                {
                    // Overwrites lineLen - 2 bytes at the record's start, leaving its CRLF and the
                    // file length unchanged; with lineLen 88, record 3 is written from byte 264.
                    ok = TxtFile.ChangeFileString(filePath, StrBuild.ToString(), recoder * AtCodeEntity.lineLen, AtCodeEntity.lineLen - 2);
                }
                else
                {
                    // When no record has that key, nothing is written: Update does not insert.
                    return false;
                }
            }
            catch (Exception ee)
            {
                throw new Exception(ee.ToString());
            }

            return ok;
        }
        /// <summary>
        /// 以主键的形式读出数据列表
        /// </summary>
        /// <returns></returns>
        public List<IEntity> GetListByPrimaryKey(string primaryKey, int keyLen)
        {
            List<IEntity> list = new List<IEntity>();
            // Matches lines whose first keyLen bytes equal primaryKey, so the key must be padded
            // to keyLen bytes; an absent file gives an empty list.
            List<string> strList = TxtFile.GetListByForeignKey(filePath, keyLen, primaryKey);
            if (strList == null)
            {
                return list;
            }
            foreach (string str in strList)
            {
                AtCodeEntity entity = new AtCodeEntity();
                // Lines from GetListByForeignKey come without their CRLF, but the fields are
                // sliced at the same offsets as in Read.
                byte[] byteVer = Encoding.Default.GetBytes(str);
                byte[] dsorCodeByte = new byte[AtCodeEntity.dsorCodeLen];
                byte[] prodCodeByte = new byte[AtCodeEntity.prodCodeLen];
                byte[] cCodeByte = new byte[AtCodeEntity.cCodeLen];
                byte[] scanTimeByte = new byte[AtCodeEntity.scanTimeLen];

                int startIndex = 0;
                int startIndex1 = AtCodeEntity.dsorCodeLen;
                int startIndex2 = startIndex1 + AtCodeEntity.prodCodeLen;
                int startIndex3 = startIndex2 + AtCodeEntity.cCodeLen;

                Array.Copy(byteVer, startIndex, dsorCodeByte, 0, dsorCodeByte.Length);
                Array.Copy(byteVer, startIndex1, prodCodeByte, 0, prodCodeByte.Length);
                Array.Copy(byteVer, startIndex2, cCodeByte, 0, cCodeByte.Length);
                Array.Copy(byteVer, startIndex3, scanTimeByte, 0, scanTimeByte.Length);


                entity.DsorCode = Encoding.Default.GetString(dsorCodeByte, 0, AtCodeEntity.dsorCodeLen);
                entity.ProdCode = Encoding.Default.GetString(prodCodeByte, 0, AtCodeEntity.prodCodeLen);
                entity.CCode = Encoding.Default.GetString(cCodeByte, 0, AtCodeEntity.cCodeLen);
                entity.ScanTime = Encoding.Default.GetString(scanTimeByte, 0, AtCodeEntity.scanTimeLen);
                list.Add(entity);
            }
            return list;
        }
        /// <summary>
        /// 以指定的索引读出相应的数据信息
        /// </summary>
        /// <returns></returns>
        public IEntity GetRecordByIndex(int index)
        {
            AtCodeEntity entity = new AtCodeEntity();
            string str = string.Empty;
            try
            {
                // Past the last record, fewer bytes are read and the rest of the buffer stays
                // zero, so a string still comes back and the fields hold NUL chars.
                str = TxtFile.GetRecordByIndex(filePath, AtCodeEntity.lineLen, index);
                if (str != string.Empty)
                {

                    byte[] byteVer = Encoding.Default.GetBytes(str);
                    byte[] dsorCodeByte = new byte[AtCodeEntity.dsorCodeLen];
                    byte[] prodCodeByte = new byte[AtCodeEntity.prodCodeLen];
                    byte[] cCodeByte = new byte[AtCodeEntity.cCodeLen];
                    byte[] scanTimeByte = new byte[AtCodeEntity.scanTimeLen];

                    int startIndex = 0;
                    int startIndex1 = AtCodeEntity.dsorCodeLen;
                    int startIndex2 = startIndex1 + AtCodeEntity.prodCodeLen;
                    int startIndex3 = startIndex2 + AtCodeEntity.cCodeLen;

                    Array.Copy(byteVer, startIndex, dsorCodeByte, 0, dsorCodeByte.Length);
                    Array.Copy(byteVer, startIndex1, prodCodeByte, 0, prodCodeByte.Length);
                    Array.Copy(byteVer, startIndex2, cCodeByte, 0, cCodeByte.Length);
                    Array.Copy(byteVer, startIndex3, scanTimeByte, 0, scanTimeByte.Length);


                    entity.DsorCode = Encoding.Default.GetString(dsorCodeByte, 0, AtCodeEntity.dsorCodeLen);
                    entity.ProdCode = Encoding.Default.GetString(prodCodeByte, 0, AtCodeEntity.prodCodeLen);
                    entity.CCode = Encoding.Default.GetString(cCodeByte, 0, AtCodeEntity.cCodeLen);
                    entity.ScanTime = Encoding.Default.GetString(scanTimeByte, 0, AtCodeEntity.scanTimeLen);
                }
                else
                {
                    // null is returned only when the file is absent.
                    return null;
                }
                return entity;
            }
            catch (Exception ee)
            {
                throw new Exception(ee.ToString());
            }
        }
        /// <summary>
        /// 得到文件条数
        /// </summary>
        /// <returns></returns>
        public int GetCount()
        {
            // Integer division: a 200-byte file with lineLen 88 gives 2 records.
            return TxtFile.GetFileRecoderCount(filePath, AtCodeEntity.lineLen);
        }

    }
}
