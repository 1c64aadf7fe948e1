/*
 * Stores scan records as fixed-width lines in one text file and converts them to and from
 * InCodeEntity objects for the IDal interface. Each line holds DsorCode, ProdCode, Ccode and
 * ScanTime back to back, at offsets that follow from the entity's length constants. Record n is
 * located by multiplying n by LineLen, so every line must keep the same width. The constructor
 * must run before any other member, because it sets the static path that every method reads, and
 * all file access goes through TxtFile helpers.
 */
using System;
using System.Text;

using System.Collections.Generic;

using BusinessLogic.Mobile.Entity;
using BusinessLogic.Mobile.Interface;
using BusinessLogic.Mobile.Pub_Res;

namespace BusinessLogic.Mobile.DataAccess
{
    /// <summary>
    /// Summary description for InCodeDAL
    /// </summary>
    internal class InCodeDAL : IDal
    {

        /// <summary>
        /// Static, so it is shared by every instance; each new InCodeDAL reassigns it, and until
        /// one is constructed it stays empty.
        /// </summary>
        static string filePath = string.Empty;
        /// <summary>
        /// 类初始化构造函数
        /// </summary>
        public InCodeDAL()
        {
            // GetDirectFileName resolves the relative name into the path used by every later call
            // in this class.
            filePath = TxtFile.GetDirectFileName(@"ScanFiles\in\I-ACCode.txt");
            
        }

        /// <summary>
        /// 读文件所有记录
        /// </summary>
        /// <returns></returns>
        public List<IEntity> Read()
        {
            // Walks indexes 0 to GetCount() - 1, fetching each record with its own
            // GetRecordByIndex call, so N records cost N calls.
            List<IEntity> lst = new List<IEntity>();
            string szTempString = "";
            int nCount = 0;
            nCount = this.GetCount();
            for (int i = 0; i < nCount; i++)
            {
                szTempString = TxtFile.GetRecordByIndex(filePath, InCodeEntity.LineLen, i);
                // Empty results are skipped, so the returned list can be shorter than GetCount().
                if (szTempString != string.Empty)
                {
                    InCodeEntity entity = new InCodeEntity();
                    // Slicing works on bytes of the system default code page, so the length
                    // constants are byte counts, and a character encoded as two bytes uses two of
                    // a field's positions.
                    byte[] byTemp = Encoding.Default.GetBytes(szTempString);
                    byte[] dsorCode = new byte[InCodeEntity.DsorCodeLen];
                    byte[] prodCode = new byte[InCodeEntity.ProdCodeLen];
                    byte[] ccode = new byte[InCodeEntity.CcodeLen];
                    byte[] date = new byte[InCodeEntity.DateLen];
                    int dsorOffset = 0;
                    // Offsets are cumulative. For example, if DsorCodeLen were 10 and ProdCodeLen
                    // 20, the product code would start at byte 10, Ccode at byte 30 and the scan
                    // time at 30 + CcodeLen.
                    int prodOffset = dsorOffset + InCodeEntity.DsorCodeLen;
                    int ccodeOffset = prodOffset + InCodeEntity.ProdCodeLen;
                    int dateOffset = ccodeOffset + InCodeEntity.CcodeLen;
                    // The line must hold at least the sum of the four field lengths in bytes, or
                    // Array.Copy throws ArgumentException.
                    Array.Copy(byTemp, dsorOffset, dsorCode, 0, InCodeEntity.DsorCodeLen);
                    Array.Copy(byTemp, prodOffset, prodCode, 0, InCodeEntity.ProdCodeLen);
                    Array.Copy(byTemp, ccodeOffset, ccode, 0, InCodeEntity.CcodeLen);
                    Array.Copy(byTemp, dateOffset, date, 0, InCodeEntity.DateLen);
                    // Fields keep whatever padding they were written with, because nothing is
                    // trimmed here.
                    entity.DsorCode = Encoding.Default.GetString(dsorCode, 0, InCodeEntity.DsorCodeLen);
                    entity.ProdCode = Encoding.Default.GetString(prodCode, 0, InCodeEntity.ProdCodeLen);
                    entity.Ccode = Encoding.Default.GetString(ccode, 0, InCodeEntity.CcodeLen);
                    entity.ScanTime = Encoding.Default.GetString(date, 0, InCodeEntity.DateLen);
                    lst.Add(entity);
                }
            }
            return lst;
        }

        /// <summary>
        /// 添加一条记录
        /// </summary>
        /// <param name="entity">InCodeEntity</param>
        public bool Insert(IEntity entity)
        {
            bool ret = false;
            // The cast throws InvalidCastException for any IEntity that is not an InCodeEntity.
            InCodeEntity inserEntity = (InCodeEntity)entity;
            StringBuilder sb = new StringBuilder();
            // Values are fitted to their widths in the same order that Read slices them, so the
            // write layout and the read layout must change together.
            sb.Append(TxtFile.PadRightTrim(inserEntity.DsorCode, InCodeEntity.DsorCodeLen));
            sb.Append(TxtFile.PadRightTrim(inserEntity.ProdCode, InCodeEntity.ProdCodeLen));
            sb.Append(TxtFile.PadRightTrim(inserEntity.Ccode, InCodeEntity.CcodeLen));
            sb.Append(TxtFile.PadRightTrim(inserEntity.ScanTime, InCodeEntity.DateLen));
            // The content must be exactly two characters shorter than LineLen, or nothing is
            // written and false is returned. This keeps every line the same width, which is what
            // lets index * LineLen find records.
            int length = TxtFile.GetStringLength(sb.ToString());
            if (length != InCodeEntity.LineLen - 2)
            {
                return false;
            }
            try
            {
                ret = TxtFile.WriteFileLineData(filePath, sb.ToString());
            }
            catch (Exception e)
            {
                // Rewrapping keeps the inner exception's full text, stack trace included, in the
                // message, but the type becomes plain Exception, so callers can only catch
                // Exception.
                throw new Exception(e.ToString());
            }
            return ret;
        }
        /// <summary>
        /// 删除记录
        /// </summary>
        /// <param name="primaryKey">要删除的记录的主键</param>
        /// <param name="keyLen">主键长度</param>
        /// <returns>返回删除的记录数</returns>
        public int Delete(string primaryKey, int keyLen)
        {
            int deleteNum = 0;
            bool ret = false;
            int index = -1;
            try
            {
                // The loop stops when the search returns -2, or -1 for a missing file. Each match
                // it finds is deleted and the search then starts again on the shortened file.
                while (index != -2)
                {
                    // Compares keyLen characters starting at column 0 of each line against
                    // primaryKey. For example, a key that matches three lines gives three
                    // deletions, and the fourth search ends the loop, so 3 is returned.
                    index = TxtFile.FindSortRecoder(filePath, InCodeEntity.LineLen, primaryKey, 0, keyLen);
                    if (index >= 0)
                    {
                        ret = TxtFile.DeleteFileRecoder(filePath, index, InCodeEntity.LineLen);
                        // The count rises for every found index, whatever DeleteFileRecoder
                        // returns.
                        deleteNum++;
                    }
                    else if (index == -1)
                    {
                        break;
                    }
                }
            }
            catch (Exception e)
            {
                throw new Exception(e.ToString());
            }

            return deleteNum;

        }
        /// <summary>
        /// 修改记录
        /// </summary>
        /// <param name="entity">修改后的记录</param>
        public bool Update(IEntity entity)
        {
            bool ret = false;
            int nRecoderIndex = -1;
            InCodeEntity updateEntity = (InCodeEntity)entity;
            StringBuilder sb = new StringBuilder();
            sb.Append(TxtFile.PadRightTrim(updateEntity.DsorCode, InCodeEntity.DsorCodeLen));//供应商代码
            sb.Append(TxtFile.PadRightTrim(updateEntity.ProdCode, InCodeEntity.ProdCodeLen));//商品代码
            sb.Append(TxtFile.PadRightTrim(updateEntity.Ccode, InCodeEntity.CcodeLen));//商品条码
            sb.Append(TxtFile.PadRightTrim(updateEntity.ScanTime, InCodeEntity.DateLen));//扫描时间
            // The line is found by DsorCode, ProdCode and Ccode together, so in effect only
            // ScanTime can differ from the stored line. Each value is trimmed and re-padded to
            // match a stored padded field; a null field throws NullReferenceException here,
            // outside the try.
            nRecoderIndex = TxtFile.FindSortRecoder(filePath, InCodeEntity.LineLen, TxtFile.PadRightTrim(updateEntity.DsorCode.Trim(), InCodeEntity.DsorCodeLen)
            + TxtFile.PadRightTrim(updateEntity.ProdCode.Trim(), InCodeEntity.ProdCodeLen)
            + TxtFile.PadRightTrim(updateEntity.Ccode.Trim(), InCodeEntity.CcodeLen)
              , 0, InCodeEntity.DsorCodeLen + InCodeEntity.ProdCodeLen + InCodeEntity.CcodeLen);

            int length = TxtFile.GetStringLength(sb.ToString());
            // This is the same width rule as Insert; the search above has already run even when
            // this check returns false.
            if (length != InCodeEntity.LineLen - 2)
            {
                return false;
            }
            try
            {
                if (nRecoderIndex >= 0)
                {
                    // Overwrites LineLen - 2 characters starting at nRecoderIndex * LineLen, which
                    // leaves the last two characters of the record's slot untouched.
                    ret = TxtFile.ChangeFileString(filePath, sb.ToString(), nRecoderIndex * InCodeEntity.LineLen, InCodeEntity.LineLen - 2);
                }
                else
                {
                    // No line matched the three key fields, so false is returned without writing.
                    return false;
                }
            }
            catch (Exception e)
            {
                throw new Exception(e.ToString());
            }
            return ret;
        }
        /// <summary>
        /// 根据主键查询记录
        /// </summary>
        /// <param name="primaryKey">要查找的记录的主键</param>
        /// <param name="keyLen">主键长度</param>
        /// <returns>返回查找到的记录列表</returns>
        public List<IEntity> GetListByPrimaryKey(string primaryKey, int keyLen)
        {
            List<IEntity> lst = new List<IEntity>();
            // Each returned string is parsed with the same byte layout as Read, but with no
            // empty-string check, so every string must carry the full field layout.
            List<string> strList = TxtFile.GetListByForeignKey(filePath, keyLen, primaryKey);

            foreach (string tempStr in strList)
            {
                InCodeEntity entity = new InCodeEntity();
                byte[] byTemp = Encoding.Default.GetBytes(tempStr);
                byte[] dsorCode = new byte[InCodeEntity.DsorCodeLen];
                byte[] prodCode = new byte[InCodeEntity.ProdCodeLen];
                byte[] ccode = new byte[InCodeEntity.CcodeLen];
                byte[] date = new byte[InCodeEntity.DateLen];
                int dsorOffset = 0;
                int prodOffset = dsorOffset + InCodeEntity.DsorCodeLen;
                int ccodeOffset = prodOffset + InCodeEntity.ProdCodeLen;
                int dateOffset = ccodeOffset + InCodeEntity.CcodeLen;
                Array.Copy(byTemp, dsorOffset, dsorCode, 0, InCodeEntity.DsorCodeLen);
                Array.Copy(byTemp, prodOffset, prodCode, 0, InCodeEntity.ProdCodeLen);
                Array.Copy(byTemp, ccodeOffset, ccode, 0, InCodeEntity.CcodeLen);
                Array.Copy(byTemp, dateOffset, date, 0, InCodeEntity.DateLen);
                entity.DsorCode = Encoding.Default.GetString(dsorCode, 0, InCodeEntity.DsorCodeLen);
                entity.ProdCode = Encoding.Default.GetString(prodCode, 0, InCodeEntity.ProdCodeLen);
                entity.Ccode = Encoding.Default.GetString(ccode, 0, InCodeEntity.CcodeLen);
                entity.ScanTime = Encoding.Default.GetString(date, 0, InCodeEntity.DateLen);
                lst.Add(entity);
            }
            return lst;
        }
        /// <summary>
        /// 根据index查询记录并转换成实体对象
        /// </summary>
        /// <param name="index">索引号</param>
        /// <returns>返回查找到的数据，查找不到则返回空</returns>
        public IEntity GetRecordByIndex(int index)
        {

            string szTempString = string.Empty;
            InCodeEntity entity = new InCodeEntity();
            try
            {
                // An empty result gives null; any failure while reading or slicing is rewrapped as
                // a plain Exception.
                szTempString = TxtFile.GetRecordByIndex(filePath, InCodeEntity.LineLen, index);
                if (szTempString != string.Empty)
                {
                    byte[] byTemp = Encoding.Default.GetBytes(szTempString);
                    byte[] dsorCode = new byte[InCodeEntity.DsorCodeLen];
                    byte[] prodCode = new byte[InCodeEntity.ProdCodeLen];
                    byte[] ccode = new byte[InCodeEntity.CcodeLen];
                    byte[] date = new byte[InCodeEntity.DateLen];
                    int dsorOffset = 0;
                    int prodOffset = dsorOffset + InCodeEntity.DsorCodeLen;
                    int ccodeOffset = prodOffset + InCodeEntity.ProdCodeLen;
                    int dateOffset = ccodeOffset + InCodeEntity.CcodeLen;
                    Array.Copy(byTemp, dsorOffset, dsorCode, 0, InCodeEntity.DsorCodeLen);
                    Array.Copy(byTemp, prodOffset, prodCode, 0, InCodeEntity.ProdCodeLen);
                    Array.Copy(byTemp, ccodeOffset, ccode, 0, InCodeEntity.CcodeLen);
                    Array.Copy(byTemp, dateOffset, date, 0, InCodeEntity.DateLen);
                    entity.DsorCode = Encoding.Default.GetString(dsorCode, 0, InCodeEntity.DsorCodeLen);
                    entity.ProdCode = Encoding.Default.GetString(prodCode, 0, InCodeEntity.ProdCodeLen);
                    entity.Ccode = Encoding.Default.GetString(ccode, 0, InCodeEntity.CcodeLen);
                    entity.ScanTime = Encoding.Default.GetString(date, 0, InCodeEntity.DateLen);
                }
                else
                {
                    return null;
                }
                return entity;
            }
            catch (Exception e)
            {
                throw new Exception(e.ToString());
            }
        }
        /// <summary>
        /// 获取目标文件记录数
        /// </summary>
        /// <returns>返回文件条数</returns>
        public int GetCount()
        {
            // Read uses this value as its loop bound, so it is counted in LineLen-sized records.
            return TxtFile.GetFileRecoderCount(filePath, InCodeEntity.LineLen);

        }

    }
}
