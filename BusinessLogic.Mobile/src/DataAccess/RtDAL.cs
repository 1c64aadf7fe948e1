/*
 * Stores records as fixed-width lines in one text file and converts them to and from RtEntity
 * objects through the TxtFile helpers. Each record is seven fields laid end to end at the widths
 * RtEntity defines: DsorCode, DealCode, CustCode, CustName, Total, UnRtCount and PdaUser.
 * RtEntity.LineLen also counts a two-character separator after them. Reads cut a line into fields
 * by byte offset. Writes pad each field to its width and refuse any line whose length is not
 * LineLen minus 2. All methods share the static file path that the constructor sets.
 */
using System;
using System.Collections.Generic;
using System.Text;
using BusinessLogic.Mobile.Entity;
using BusinessLogic.Mobile.Pub_Res;
using BusinessLogic.Mobile.Interface;

namespace BusinessLogic.Mobile.DataAccess
{
    class RtDAL:IDal
    {
        #region 其他

        /// <summary>
        /// Shared by every instance: each constructor call overwrites it, and it stays empty until
        /// the first RtDAL is created.
        /// </summary>
        static string filePath = string.Empty;
        public RtDAL()
        {
            // The path is whatever TxtFile.GetDirectFileName returns for this relative name, and
            // every read and write below goes to that one file.
            RtDAL.filePath = TxtFile.GetDirectFileName("ScanFiles\\rt\\R-Order-M.txt");
        }

        #endregion

        #region IDal 成员

        /// <summary>
        /// Walks record indexes 0 to GetCount() - 1 and fetches each fixed-length record, skipping
        /// any that comes back empty, so the list can hold fewer entries than the count.
        /// </summary>
        public List<IEntity> Read()
        {

            List<IEntity> list = new List<IEntity>();
            string line = "";
            int count = 0;
            count = GetCount();
            for (int i = 0; i < count; i++)
            {
                line = TxtFile.GetRecordByIndex(RtDAL.filePath, RtEntity.LineLen, i);
                if (line != string.Empty)
                {
                    RtEntity rt = new RtEntity();
                    // The line becomes bytes with Encoding.Default because the field widths are
                    // byte counts, so a character that encodes to two bytes fills two bytes of its
                    // field.
                    byte[] byteLine = Encoding.Default.GetBytes(line);
                    byte[] _dsorCode = new byte[RtEntity.dsorCodeLen];
                    byte[] _dealCode = new byte[RtEntity.dealCodeLen];
                    byte[] _custCode = new byte[RtEntity.custCodeLen];
                    byte[] _custName = new byte[RtEntity.custNameLen];
                    byte[] _total = new byte[RtEntity.totalLen];
                    byte[] _unRtCount = new byte[RtEntity.unRtLen];
                    byte[] _pdaUser = new byte[RtEntity.pdaUserLen];

                    int iDsorCodeStart = 0;
                    // Each start offset is the sum of all earlier widths; for example, if
                    // dsorCodeLen were 30 and dealCodeLen 10, CustCode would start at byte 40 and
                    // CustName at 40 + custCodeLen.
                    int iDealCodeStart = RtEntity.dsorCodeLen;
                    int iCustCodeStart = iDealCodeStart + RtEntity.dealCodeLen;
                    int iCustNameStart = iCustCodeStart + RtEntity.custCodeLen;
                    int iTotalStart = iCustNameStart + RtEntity.custNameLen;
                    int iUnRtCountStart = iTotalStart + RtEntity.totalLen;
                    int iPdaUserStart = iUnRtCountStart + RtEntity.unRtLen;
                    Array.Copy(byteLine, iDsorCodeStart, _dsorCode, 0, RtEntity.dsorCodeLen);
                    Array.Copy(byteLine, iDealCodeStart, _dealCode, 0, RtEntity.dealCodeLen);
                    Array.Copy(byteLine, iCustCodeStart, _custCode, 0, RtEntity.custCodeLen);
                    Array.Copy(byteLine, iCustNameStart, _custName, 0, RtEntity.custNameLen);
                    Array.Copy(byteLine, iTotalStart, _total, 0, RtEntity.totalLen);
                    Array.Copy(byteLine, iUnRtCountStart, _unRtCount, 0, RtEntity.unRtLen);
                    Array.Copy(byteLine, iPdaUserStart, _pdaUser, 0, RtEntity.pdaUserLen);
                    // The decoded text keeps any padding characters written by PadRightTrim;
                    // Update trims DsorCode before reusing it as a key.
                    rt.DsorCode = Encoding.Default.GetString(_dsorCode, 0, RtEntity.dsorCodeLen);
                    rt.DealCode = Encoding.Default.GetString(_dealCode, 0, RtEntity.dealCodeLen);
                    rt.CustCode = Encoding.Default.GetString(_custCode, 0, RtEntity.custCodeLen);
                    rt.CustName = Encoding.Default.GetString(_custName, 0, RtEntity.custNameLen);
                    rt.Total = Convert.ToDouble(Encoding.Default.GetString(_total, 0, RtEntity.totalLen));
                    rt.UnRtCount = Convert.ToDouble(Encoding.Default.GetString(_unRtCount, 0, RtEntity.unRtLen));
                    rt.PdaUser = Encoding.Default.GetString(_pdaUser, 0, RtEntity.pdaUserLen);
                    list.Add(rt);
                }
            }
            return list;
        }

        /// <summary>
        /// Builds one record from the entity's fields and hands it to TxtFile.WriteFileLineData;
        /// the entity must be an RtEntity or the cast throws InvalidCastException.
        /// </summary>
        public bool Insert(IEntity entity)
        {
            RtEntity rt = (RtEntity)entity;
            bool res = false;
            StringBuilder sbStr = new StringBuilder();
            sbStr.Append(TxtFile.PadRightTrim(rt.DsorCode, RtEntity.dsorCodeLen));
            sbStr.Append(TxtFile.PadRightTrim(rt.DealCode, RtEntity.dealCodeLen));
            sbStr.Append(TxtFile.PadRightTrim(rt.CustCode, RtEntity.custCodeLen));
            sbStr.Append(TxtFile.PadRightTrim(rt.CustName, RtEntity.custNameLen));
            sbStr.Append(TxtFile.PadRightTrim(rt.Total.ToString(), RtEntity.totalLen));
            sbStr.Append(TxtFile.PadRightTrim(rt.UnRtCount.ToString(), RtEntity.unRtLen));
            sbStr.Append(TxtFile.PadRightTrim(rt.PdaUser, RtEntity.pdaUserLen));
            int len = TxtFile.GetStringLength(sbStr.ToString());
            // The built record must measure exactly LineLen - 2, leaving the separator to the
            // write; any other length returns false without touching the file.
            if (len != RtEntity.LineLen - 2)
            {
                return false;
            }
            try
            {
                res = TxtFile.WriteFileLineData(RtDAL.filePath, sbStr.ToString());
            }
            catch (Exception ex)
            {
                // The original exception's full text, stack trace included, becomes the message of
                // a plain Exception, so callers see only that type.
                throw new Exception(ex.ToString());
            }

            return res;
        }

        /// <summary>
        /// Repeats a lookup on the key, passing offset 0 and keyLen, and deletes each record found;
        /// it returns how many records were deleted, 0 when nothing matches.
        /// </summary>
        public int Delete(string primaryKey, int keyLen)
        {
            int code = 0;
            bool result = false;
            int index = -1;
            try
            {
                // The search starts afresh after each deletion, so no index found before a
                // deletion is reused; a result of -1 breaks out and -2 ends the loop through its
                // condition.
                while (index != -2)
                {
                    index = TxtFile.FindSortRecoder(RtDAL.filePath, RtEntity.LineLen, primaryKey, 0, keyLen);
                    if (index >= 0)
                    {
                        result = TxtFile.DeleteFileRecoder(RtDAL.filePath, index, RtEntity.LineLen);
                        code++;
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
            return code;
        }

        /// <summary>
        /// Rebuilds the record from the entity and overwrites the stored record whose DsorCode
        /// matches; it returns false when the rebuilt line has the wrong length or no record
        /// matches.
        /// </summary>
        public bool Update(IEntity entity)
        {
            RtEntity rt = (RtEntity)entity;
            bool res = false;
            int index = -1;
            StringBuilder sbStr = new StringBuilder();
            sbStr.Append(TxtFile.PadRightTrim(rt.DsorCode, RtEntity.dsorCodeLen));
            sbStr.Append(TxtFile.PadRightTrim(rt.DealCode, RtEntity.dealCodeLen));
            sbStr.Append(TxtFile.PadRightTrim(rt.CustCode, RtEntity.custCodeLen));
            sbStr.Append(TxtFile.PadRightTrim(rt.CustName, RtEntity.custNameLen));
            sbStr.Append(TxtFile.PadRightTrim(rt.Total.ToString(), RtEntity.totalLen));
            sbStr.Append(TxtFile.PadRightTrim(rt.UnRtCount.ToString(), RtEntity.unRtLen));
            sbStr.Append(TxtFile.PadRightTrim(rt.PdaUser, RtEntity.pdaUserLen));
            // The key is trimmed and re-padded to dsorCodeLen so it has the same padded form as
            // the stored field, searched at offset 0.
            index = TxtFile.FindSortRecoder(RtDAL.filePath, RtEntity.LineLen, TxtFile.PadRightTrim(rt.DsorCode.Trim(), RtEntity.dsorCodeLen), 0, RtEntity.dsorCodeLen);
            int len = TxtFile.GetStringLength(sbStr.ToString());
            if (len != RtEntity.LineLen - 2)
            {
                return false;
            }
            try
            {
                if (index >= 0)
                {
                    // The write starts at index * LineLen and covers LineLen - 2, so the record's
                    // separator is left as it was; for index 3 it begins 3 * LineLen into the
                    // file.
                    res = TxtFile.ChangeFileString(RtDAL.filePath, sbStr.ToString(), index * RtEntity.LineLen, RtEntity.LineLen - 2);
                }
                else
                    return false;
            }
            catch (Exception ex)
            {
                throw new Exception(ex.ToString());
            }


            return res;
        }

        /// <summary>
        /// Reads the header lines sharing the given key and cuts each with the same layout as Read.
        /// </summary>
        public List<IEntity> GetListByPrimaryKey(string primaryKey, int keyLen)
        {
            List<IEntity> enList = new List<IEntity>();
            // Every line returned by TxtFile.GetListByForeignKey is sliced with no empty check, so
            // each one is taken as a full record.
            List<string> list = TxtFile.GetListByForeignKey(RtDAL.filePath, keyLen, primaryKey);

            foreach (string line in list)
            {
                RtEntity rt = new RtEntity();
                byte[] byteLine = Encoding.Default.GetBytes(line);
                byte[] _dsorCode = new byte[RtEntity.dsorCodeLen];
                byte[] _dealCode = new byte[RtEntity.dealCodeLen];
                byte[] _custCode = new byte[RtEntity.custCodeLen];
                byte[] _custName = new byte[RtEntity.custNameLen];
                byte[] _total = new byte[RtEntity.totalLen];
                byte[] _unRtCount = new byte[RtEntity.unRtLen];
                byte[] _pdaUser = new byte[RtEntity.pdaUserLen];

                int iDsorCodeStart = 0;
                int iDealCodeStart = RtEntity.dsorCodeLen;
                int iCustCodeStart = iDealCodeStart + RtEntity.dealCodeLen;
                int iCustNameStart = iCustCodeStart + RtEntity.custCodeLen;
                int iTotalStart = iCustNameStart + RtEntity.custNameLen;
                int iUnRtCountStart = iTotalStart + RtEntity.totalLen;
                int iPdaUserStart = iUnRtCountStart + RtEntity.unRtLen;
                Array.Copy(byteLine, iDsorCodeStart, _dsorCode, 0, RtEntity.dsorCodeLen);
                Array.Copy(byteLine, iDealCodeStart, _dealCode, 0, RtEntity.dealCodeLen);
                Array.Copy(byteLine, iCustCodeStart, _custCode, 0, RtEntity.custCodeLen);
                Array.Copy(byteLine, iCustNameStart, _custName, 0, RtEntity.custNameLen);
                Array.Copy(byteLine, iTotalStart, _total, 0, RtEntity.totalLen);
                Array.Copy(byteLine, iUnRtCountStart, _unRtCount, 0, RtEntity.unRtLen);
                Array.Copy(byteLine, iPdaUserStart, _pdaUser, 0, RtEntity.pdaUserLen);
                rt.DsorCode = Encoding.Default.GetString(_dsorCode, 0, RtEntity.dsorCodeLen);
                rt.DealCode = Encoding.Default.GetString(_dealCode, 0, RtEntity.dealCodeLen);
                rt.CustCode = Encoding.Default.GetString(_custCode, 0, RtEntity.custCodeLen);
                rt.CustName = Encoding.Default.GetString(_custName, 0, RtEntity.custNameLen);
                rt.Total = Convert.ToDouble(Encoding.Default.GetString(_total, 0, RtEntity.totalLen));
                rt.UnRtCount = Convert.ToDouble(Encoding.Default.GetString(_unRtCount, 0, RtEntity.unRtLen));
                rt.PdaUser = Encoding.Default.GetString(_pdaUser, 0, RtEntity.pdaUserLen);
                enList.Add(rt);
            }
            return enList;
        }

        /// <summary>
        /// Returns the record at a zero-based index, or null when TxtFile yields an empty line for
        /// it; any read or parse failure is rethrown as a plain Exception.
        /// </summary>
        public IEntity GetRecordByIndex(int index)
        {
            RtEntity rt = new RtEntity();
            string line = string.Empty;
            try
            {
                line = TxtFile.GetRecordByIndex(RtDAL.filePath, RtEntity.LineLen, index);
                if (line != string.Empty)
                {
                    byte[] byteLine = Encoding.Default.GetBytes(line);
                    byte[] _dsorCode = new byte[RtEntity.dsorCodeLen];
                    byte[] _dealCode = new byte[RtEntity.dealCodeLen];
                    byte[] _custCode = new byte[RtEntity.custCodeLen];
                    byte[] _custName = new byte[RtEntity.custNameLen];
                    byte[] _total = new byte[RtEntity.totalLen];
                    byte[] _unRtCount = new byte[RtEntity.unRtLen];
                    byte[] _pdaUser = new byte[RtEntity.pdaUserLen];

                    int iDsorCodeStart = 0;
                    int iDealCodeStart = RtEntity.dsorCodeLen;
                    int iCustCodeStart = iDealCodeStart + RtEntity.dealCodeLen;
                    int iCustNameStart = iCustCodeStart + RtEntity.custCodeLen;
                    int iTotalStart = iCustNameStart + RtEntity.custNameLen;
                    int iUnRtCountStart = iTotalStart + RtEntity.totalLen;
                    int iPdaUserStart = iUnRtCountStart + RtEntity.unRtLen;
                    Array.Copy(byteLine, iDsorCodeStart, _dsorCode, 0, RtEntity.dsorCodeLen);
                    Array.Copy(byteLine, iDealCodeStart, _dealCode, 0, RtEntity.dealCodeLen);
                    Array.Copy(byteLine, iCustCodeStart, _custCode, 0, RtEntity.custCodeLen);
                    Array.Copy(byteLine, iCustNameStart, _custName, 0, RtEntity.custNameLen);
                    Array.Copy(byteLine, iTotalStart, _total, 0, RtEntity.totalLen);
                    Array.Copy(byteLine, iUnRtCountStart, _unRtCount, 0, RtEntity.unRtLen);
                    Array.Copy(byteLine, iPdaUserStart, _pdaUser, 0, RtEntity.pdaUserLen);
                    rt.DsorCode = Encoding.Default.GetString(_dsorCode, 0, RtEntity.dsorCodeLen);
                    rt.DealCode = Encoding.Default.GetString(_dealCode, 0, RtEntity.dealCodeLen);
                    rt.CustCode = Encoding.Default.GetString(_custCode, 0, RtEntity.custCodeLen);
                    rt.CustName = Encoding.Default.GetString(_custName, 0, RtEntity.custNameLen);
                    rt.Total = Convert.ToDouble(Encoding.Default.GetString(_total, 0, RtEntity.totalLen));
                    rt.UnRtCount = Convert.ToDouble(Encoding.Default.GetString(_unRtCount, 0, RtEntity.unRtLen));
                    rt.PdaUser = Encoding.Default.GetString(_pdaUser, 0, RtEntity.pdaUserLen);
                }
                else
                {
                    return null;
                }

                return rt;
            }
            catch (Exception ex)
            {
                throw new Exception(ex.ToString());
            }
        }

        public int GetCount()
        {
            // The count is what TxtFile derives from the file and the fixed LineLen; Read uses it
            // as its loop bound.
            return TxtFile.GetFileRecoderCount(RtDAL.filePath, RtEntity.LineLen);
        }

        #endregion
    }
}
