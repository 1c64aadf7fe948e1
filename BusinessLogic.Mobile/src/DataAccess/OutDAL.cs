/*
 * Keeps order records as fixed-width lines in one text file and converts between those lines and
 * OutEntity objects. Every method passes TxtFile the same static path and the record width
 * OutEntity.LineLen. The instance constructor sets that path, so an OutDAL must be created before
 * any method runs, and all instances share the value. Writes join seven fields padded to their
 * widths in a fixed order. Reads turn a line into bytes with the system default encoding and cut
 * the same seven fields at running byte offsets. Read walks indexes from zero up to GetCount,
 * while Update and Delete find records by matching a key at the start of the line.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using BusinessLogic.Mobile.Interface;
using BusinessLogic.Mobile.Entity;
using BusinessLogic.Mobile.Pub_Res;

namespace BusinessLogic.Mobile.DataAccess
{
    /// <summary>
    /// Implements IDal over a single file and caches no records, so each call works on the file as
    /// it stands at that moment.
    /// </summary>
    public class OutDAL : IDal
    {
        #region 构造函数
        /// <summary>
        /// 构造函数
        /// </summary>
        public OutDAL()
        {
            //实例化文件路径
            filePath = TxtFile.GetDirectFileName("ScanFiles\\ou\\O-Order-M.txt");
        }
        #endregion
        #region 读取
        /// <summary>
        /// 读取发货单信息
        /// </summary>
        /// <returns></returns>
        public List<BusinessLogic.Mobile.Interface.IEntity> Read()
        {
            // Holds the entities in file order; if the count is zero the loop never runs and an
            // empty list is returned.
            List<IEntity> li = new List<IEntity>();
            string strRecord = "";
            int iCount = 0;
            //实例化OutEntity
            OutEntity outEntity;
            //声明临时数组
            byte[] bDsorCode, bDealCode, bCustCode, bCustName, bTotal, bUnSend, bPdaUser;
            // iIndex stays 0 throughout; iNum1 to iNum6 become the starting byte offsets of the
            // second to seventh fields.
            int iIndex = 0, iNum1 = 0, iNum2 = 0, iNum3 = 0, iNum4 = 0, iNum5 = 0, iNum6 = 0;
            //得到记录条数
            iCount = GetCount();
            // Indexes run from 0 to count minus 1, because GetCount and GetRecordByIndex both
            // measure records by OutEntity.LineLen.
            for (int i = 0; i < iCount; i++)
            {
                strRecord = TxtFile.GetRecordByIndex(filePath, OutEntity.LineLen, i);
                // A lookup that returns an empty string is skipped, so the list can hold fewer
                // entities than GetCount reported.
                if (strRecord != string.Empty)
                {
                    outEntity = new OutEntity();
                    bDsorCode = new byte[OutEntity.dsorCodeLen];
                    bDealCode = new byte[OutEntity.dealCodeLen];
                    bCustCode = new byte[OutEntity.custCodeLen];
                    bCustName = new byte[OutEntity.custNameLen];
                    bTotal = new byte[OutEntity.totalLen];
                    bUnSend = new byte[OutEntity.unSendLen];
                    // Slicing is done on bytes, not characters, because the field widths are byte
                    // counts in the default encoding; a character that takes two bytes there would
                    // shift every later field if the string were cut by characters. Array.Copy
                    // throws if the record is shorter than the widths added together.
                    byte[] outRecord = System.Text.Encoding.Default.GetBytes(strRecord);
                    Array.Copy(outRecord, iIndex, bDsorCode, 0, OutEntity.dsorCodeLen);
                    iNum1 = OutEntity.dsorCodeLen;
                    Array.Copy(outRecord, iNum1, bDealCode, 0, OutEntity.dealCodeLen);
                    // Each offset is the previous offset plus the previous width; for example,
                    // with dsorCodeLen 10 and dealCodeLen 8, DealCode starts at byte 10 and
                    // CustCode at byte 18.
                    iNum2 = iNum1 + OutEntity.dealCodeLen;
                    Array.Copy(outRecord, iNum2, bCustCode, 0, OutEntity.custCodeLen);
                    iNum3 = iNum2 + OutEntity.custCodeLen;
                    Array.Copy(outRecord, iNum3, bCustName, 0, OutEntity.custNameLen);
                    iNum4 = iNum3 + OutEntity.custNameLen;
                    Array.Copy(outRecord, iNum4, bTotal, 0, OutEntity.totalLen);
                    iNum5 = iNum4 + OutEntity.totalLen;
                    Array.Copy(outRecord, iNum5, bUnSend, 0, OutEntity.unSendLen);
                    bPdaUser = new byte[OutEntity.pdaUserLen];
                    iNum6 = iNum5 + OutEntity.unSendLen;
                    Array.Copy(outRecord, iNum6, bPdaUser, 0, OutEntity.pdaUserLen);
                    // The text fields keep whatever padding the file holds, because nothing here
                    // trims them.
                    outEntity.DsorCode = System.Text.Encoding.Default.GetString(bDsorCode, 0, OutEntity.dsorCodeLen);
                    outEntity.DealCode = System.Text.Encoding.Default.GetString(bDealCode, 0, OutEntity.dealCodeLen);
                    outEntity.CustCode = System.Text.Encoding.Default.GetString(bCustCode, 0, OutEntity.custCodeLen);
                    outEntity.CustName = System.Text.Encoding.Default.GetString(bCustName, 0, OutEntity.custNameLen);
                    outEntity.Total = Convert.ToDouble(System.Text.Encoding.Default.GetString(bTotal, 0, OutEntity.totalLen));
                    outEntity.UnSendCount = Convert.ToDouble(System.Text.Encoding.Default.GetString(bUnSend, 0, OutEntity.unSendLen));
                    outEntity.PdaUser = System.Text.Encoding.Default.GetString(bPdaUser, 0, OutEntity.pdaUserLen);
                    li.Add(outEntity);
                }
            }

            return li;
        }
        #endregion
        #region 写入
        /// <summary>
        /// 写入一条发货单信息
        /// </summary>
        /// <param name="entity">IEntity，发货单数据结构的实例</param>
        /// <returns>bool，返回插入操作的成功失败标识</returns>
        public bool Insert(IEntity entity)
        {
            bool isOk = false;
            // The cast throws InvalidCastException for any IEntity that is not an OutEntity.
            OutEntity outEntity = (OutEntity)entity;
            StringBuilder sbRecoder = new StringBuilder();
            // The append order must match the offsets used by Read, GetListByPrimaryKey and
            // GetRecordByIndex, because the line has no separators between fields.
            sbRecoder.Append(
             TxtFile.PadRightTrim(outEntity.DsorCode, OutEntity.dsorCodeLen));         
            sbRecoder.Append(
                TxtFile.PadRightTrim(outEntity.DealCode, OutEntity.dealCodeLen));
            sbRecoder.Append(
                TxtFile.PadRightTrim(outEntity.CustCode, OutEntity.custCodeLen));
            sbRecoder.Append(
                TxtFile.PadRightTrim(outEntity.CustName, OutEntity.custNameLen));
            sbRecoder.Append(
                TxtFile.PadRightTrim(outEntity.Total.ToString(), OutEntity.totalLen));
            sbRecoder.Append(
                TxtFile.PadRightTrim(outEntity.UnSendCount.ToString(), OutEntity.unSendLen));
            sbRecoder.Append(
                TxtFile.PadRightTrim(outEntity.PdaUser, OutEntity.pdaUserLen));

            // The whole padded string must be exactly LineLen minus two long; any other length
            // returns false and nothing is written.
            int i = TxtFile.GetStringLength(sbRecoder.ToString());
            if (i != (OutEntity.LineLen - 2))
                return false;

            try
            {
                // The result is whatever WriteFileLineData reports for appending the assembled
                // line.
                isOk = TxtFile.WriteFileLineData(filePath, sbRecoder.ToString());
            }
            catch (Exception ex)
            {
                // A failure is rethrown as a plain Exception whose message is the full text of the
                // original, so callers cannot catch the original exception type.
                throw new Exception(ex.ToString());
            }

            return isOk;
        }
        #endregion
        #region 删除
        /// <summary>
        /// 删除文件中的记录
        /// </summary>
        /// <param name="primaryKey">string，要删除的记录关键字</param>
        /// <param name="keyLen">int，关键字长度</param>
        /// <returns>int，返回删除的记录条数</returns>
        public int Delete(string primaryKey, int keyLen)
        {
            int count = 0;
            bool isDeleteOk = false;            
            // Starts at -1 only so that the while condition lets the first search run.
            int index = -1;

            try
            {
                // The loop ends when the lookup returns -2, or -1 for a missing file. Each pass
                // searches again from the file as it is after the last deletion, so repeated keys
                // are all removed one by one.
                while (index != -2)
                {
                    // The key is compared from offset 0 over keyLen positions, so it matches the
                    // leading part of each line; with keyLen equal to dsorCodeLen it matches
                    // DsorCode.
                    index = TxtFile.FindSortRecoder(filePath, OutEntity.LineLen, primaryKey, 0, keyLen);
                    if (index >= 0)
                    {
                        isDeleteOk = TxtFile.DeleteFileRecoder(filePath, index, OutEntity.LineLen);
                        // count is the number of passes that found a match; with three lines
                        // sharing a key, three passes find and delete them and a fourth ends the
                        // loop.
                        count++;
                    }
                    else if (index == -1)
                    {
                        break;
                    }
                }
            }
            catch (Exception ex)
            {
                throw new Exception(ex.ToString());
            }

            return count;
        }
        #endregion
        #region 修改
        /// <summary>
        /// 更改文件中的发货单信息
        /// </summary>
        /// <param name="entity">IEntity，发货单数据结构的实例</param>
        /// <returns>返回操作成功或失败的标识，true成功，false失败</returns>
        public bool Update(IEntity entity)
        {
            bool isChangePwdOk = false;
            int index = -1;
            // The same field order and widths as in Insert must be kept here, or the rewritten
            // line would not match the read offsets.
            OutEntity outEntity = (OutEntity)entity;
            StringBuilder sbRecoder = new StringBuilder();
            sbRecoder.Append(
                TxtFile.PadRightTrim(outEntity.DsorCode, OutEntity.dsorCodeLen));
            sbRecoder.Append(
                TxtFile.PadRightTrim(outEntity.DealCode, OutEntity.dealCodeLen));
            sbRecoder.Append(
                TxtFile.PadRightTrim(outEntity.CustCode, OutEntity.custCodeLen));
            sbRecoder.Append(
                TxtFile.PadRightTrim(outEntity.CustName, OutEntity.custNameLen));
            sbRecoder.Append(
                TxtFile.PadRightTrim(outEntity.Total.ToString(), OutEntity.totalLen));
            sbRecoder.Append(
                TxtFile.PadRightTrim(outEntity.UnSendCount.ToString(), OutEntity.unSendLen));
            sbRecoder.Append(
                TxtFile.PadRightTrim(outEntity.PdaUser, OutEntity.pdaUserLen));
            // The lookup key is the entity's own DsorCode padded to its width, so Update can
            // change every field except DsorCode. An entity whose DsorCode is not in the file gets
            // false, and only the first index the lookup returns is rewritten.
            index = TxtFile.FindSortRecoder(filePath, OutEntity.LineLen,
                TxtFile.PadRightTrim(outEntity.DsorCode, OutEntity.dsorCodeLen),
                0, OutEntity.dsorCodeLen);
            // The length check runs after the lookup, and a line of the wrong length returns false
            // before anything is written.
            int i = TxtFile.GetStringLength(sbRecoder.ToString());
            if (i != (OutEntity.LineLen - 2))
                return false;

            try
            {
                //将修改记录写入文件
                if (index >= 0)
                {
                    // The write starts at index times LineLen and covers LineLen minus two
                    // positions, leaving the last two of the record untouched; for example, index
                    // 3 with LineLen 100 writes 98 positions starting at 300.
                    isChangePwdOk = TxtFile.ChangeFileString(filePath, sbRecoder.ToString(),
                                        index * OutEntity.LineLen, OutEntity.LineLen - 2);
                }
                else
                {
                    return false;
                }
            }
            catch (Exception ex)
            {
                throw new Exception(ex.ToString());
            }

            return isChangePwdOk;

        }
        #endregion
        #region 按照关键字查询
        /// <summary>
        /// 按照外键值查询
        /// </summary>
        /// <param name="primaryKey"></param>
        /// <param name="keyLen"></param>
        /// <returns></returns>
        public List<IEntity> GetListByPrimaryKey(string primaryKey, int keyLen)
        {
            List<IEntity> li = new List<IEntity>();
            // GetListByForeignKey gets keyLen and the key and returns the matching lines as
            // strings, and each one is parsed with the same layout as in Read.
            List<string> ls = TxtFile.GetListByForeignKey(filePath, keyLen, primaryKey);
            OutEntity outEntity;
            byte[] bDsorCode, bDealCode, bCustCode, bCustName, bTotal, bUnSend, bPdaUser;
            int iIndex = 0, iNum1 = 0, iNum2 = 0, iNum3 = 0, iNum4 = 0, iNum5 = 0, iNum6 = 0;
            foreach (string strRecord in ls)
            {
                outEntity = new OutEntity();                
                // Unlike Read, there is no check for an empty string here, so every returned
                // string must hold the full layout or Array.Copy throws.
                byte[] outRecord = System.Text.Encoding.Default.GetBytes(strRecord);
                bDsorCode = new byte[OutEntity.dsorCodeLen];
                bDealCode = new byte[OutEntity.dealCodeLen];
                bCustCode = new byte[OutEntity.custCodeLen];
                bCustName = new byte[OutEntity.custNameLen];
                bTotal = new byte[OutEntity.totalLen];
                bUnSend = new byte[OutEntity.unSendLen];
                bPdaUser = new byte[OutEntity.pdaUserLen];
                // The offsets are set again on each pass, but they are the same for every record
                // because they depend only on the width constants.
                iIndex = 0; iNum1 = OutEntity.dsorCodeLen;
                iNum2 = iNum1 + OutEntity.dealCodeLen;
                iNum3 = iNum2 + OutEntity.custCodeLen;
                iNum4 = iNum3 + OutEntity.custNameLen;
                iNum5 = iNum4 + OutEntity.totalLen;
                iNum6 = iNum5 + OutEntity.unSendLen;

                Array.Copy(outRecord, iIndex, bDsorCode, 0, OutEntity.dsorCodeLen);
                Array.Copy(outRecord, iNum1, bDealCode, 0, OutEntity.dealCodeLen);
                Array.Copy(outRecord, iNum2, bCustCode, 0, OutEntity.custCodeLen);
                Array.Copy(outRecord, iNum3, bCustName, 0, OutEntity.custNameLen);
                Array.Copy(outRecord, iNum4, bTotal, 0, OutEntity.totalLen);
                Array.Copy(outRecord, iNum5, bUnSend, 0, OutEntity.unSendLen);
                Array.Copy(outRecord, iNum6, bPdaUser, 0, OutEntity.pdaUserLen);

                outEntity.DsorCode = System.Text.Encoding.Default.GetString(bDsorCode, 0, OutEntity.dsorCodeLen);
                outEntity.DealCode = System.Text.Encoding.Default.GetString(bDealCode, 0, OutEntity.dealCodeLen);
                outEntity.CustCode = System.Text.Encoding.Default.GetString(bCustCode, 0, OutEntity.custCodeLen);
                outEntity.CustName = System.Text.Encoding.Default.GetString(bCustName, 0, OutEntity.custNameLen);
                outEntity.Total = Convert.ToDouble(System.Text.Encoding.Default.GetString(bTotal, 0, OutEntity.totalLen));
                outEntity.UnSendCount = Convert.ToDouble(System.Text.Encoding.Default.GetString(bUnSend, 0, OutEntity.unSendLen));
                outEntity.PdaUser = System.Text.Encoding.Default.GetString(bPdaUser, 0, OutEntity.pdaUserLen);
                li.Add(outEntity);
            }

            return li;
        }
        #endregion
        #region 按照索引取得记录
        /// <summary>
        /// 某个发货单的一条订单
        /// </summary>
        /// <param name="index"></param>
        /// <returns></returns>
        public IEntity GetRecordByIndex(int index)
        {
            // A new entity is made before the lookup, but it is returned only when the record is
            // not empty.
            OutEntity outEntity = new OutEntity();
            string strRecord = string.Empty;
            try
            {
                strRecord = TxtFile.GetRecordByIndex(filePath, OutEntity.LineLen, index);
                if (strRecord != string.Empty)
                {
                    byte[] outRecord = System.Text.Encoding.Default.GetBytes(strRecord);

                    byte[] bDsorCode = new byte[OutEntity.dsorCodeLen];
                    byte[] bDealCode = new byte[OutEntity.dealCodeLen];
                    byte[] bCustCode = new byte[OutEntity.custCodeLen];
                    byte[] bCustName = new byte[OutEntity.custNameLen];
                    byte[] bTotal = new byte[OutEntity.totalLen];
                    byte[] bPdaUser = new byte[OutEntity.pdaUserLen];
                    byte[] bUnSend = new byte[OutEntity.unSendLen];
                    int iIndex = 0;
                    int iNum1 = OutEntity.dsorCodeLen;
                    int iNum2 = iNum1 + OutEntity.dealCodeLen;
                    int iNum3 = iNum2 + OutEntity.custCodeLen;
                    int iNum4 = iNum3 + OutEntity.custNameLen;
                    // PdaUser starts after both Total and UnSendCount, so its offset adds both
                    // widths. UnSendCount is taken from the position right after Total on the copy
                    // below. The positions are the same as in Read, even though the copies run in
                    // a different order.
                    int iNum5 = iNum4 + OutEntity.totalLen + OutEntity.unSendLen;
                    Array.Copy(outRecord, iIndex, bDsorCode, 0, OutEntity.dsorCodeLen);
                    Array.Copy(outRecord, iNum1, bDealCode, 0, OutEntity.dealCodeLen);
                    Array.Copy(outRecord, iNum2, bCustCode, 0, OutEntity.custCodeLen);
                    Array.Copy(outRecord, iNum3, bCustName, 0, OutEntity.custNameLen);
                    Array.Copy(outRecord, iNum4, bTotal, 0, OutEntity.totalLen);
                    Array.Copy(outRecord, iNum5, bPdaUser, 0, OutEntity.pdaUserLen);
                    Array.Copy(outRecord, iNum4 + OutEntity.totalLen, bUnSend, 0, OutEntity.unSendLen);
                    outEntity.DsorCode = System.Text.Encoding.Default.GetString(bDsorCode, 0, OutEntity.dsorCodeLen);
                    outEntity.DealCode = System.Text.Encoding.Default.GetString(bDealCode, 0, OutEntity.dealCodeLen);
                    outEntity.CustCode = System.Text.Encoding.Default.GetString(bCustCode, 0, OutEntity.custCodeLen);
                    outEntity.CustName = System.Text.Encoding.Default.GetString(bCustName, 0, OutEntity.custNameLen);
                    outEntity.Total = Convert.ToDouble(System.Text.Encoding.Default.GetString(bTotal, 0, OutEntity.totalLen));
                    outEntity.UnSendCount = Convert.ToDouble(System.Text.Encoding.Default.GetString(bUnSend, 0, OutEntity.unSendLen));
                    outEntity.PdaUser = System.Text.Encoding.Default.GetString(bPdaUser, 0, OutEntity.pdaUserLen);
                }
                else
                {
                    // An empty record at this index gives null rather than an entity with empty
                    // fields.
                    return null;
                }

                return outEntity;
            }
            catch (Exception ex)
            {
                // A parse or copy failure reaches the caller as a plain Exception that carries the
                // original exception's text.
                throw new Exception(ex.ToString());
            }
        }
        #endregion
        #region 取得记录条数
        /// <summary>
        /// 取得发货单订单记录条数
        /// </summary>
        /// <returns></returns>
        public int GetCount()
        {
            // The count is whatever TxtFile works out from the file and LineLen, and Read uses it
            // as the upper bound of its loop.
            return TxtFile.GetFileRecoderCount(filePath, OutEntity.LineLen);
        }
        #endregion 
        #region 私有字段
        /// <summary>
        /// 私有字段，发货单主文件(O-Order-M.txt)的路径和名称
        /// </summary>
        private static string filePath = string.Empty;
        #endregion
    }
}
