/*
 * Keeps customer records as fixed-width lines in one text file, each holding CustCode followed by
 * CustName at the widths TemCustEntity declares, and maps them to and from TemCustEntity through
 * the IDal members. Record i sits at offset i × LineLen, which is how Update overwrites a line in
 * place. Read, GetListByPrimaryKey and GetRecordByIndex slice lines by Encoding.Default bytes,
 * while Insert and Update pad the fields and reject any line whose length is not LineLen - 2.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using BusinessLogic.Mobile.Entity;
using BusinessLogic.Mobile.Pub_Res;
using BusinessLogic.Mobile.Interface;

namespace BusinessLogic.Mobile.DataAccess
{
    /// <summary>
    /// 临时客户(DAL)
    /// </summary>
    class TemCustDAL : IDal
    {
        /// <summary>
        /// Static and shared with every instance; each constructor call reassigns it before use.
        /// </summary>
        private static string filePath = string.Empty;

        public TemCustDAL()
        {
            filePath = TxtFile.GetDirectFileName(@"ScanFiles\customer\Cust.txt");
        }


        #region IDal 成员

        /// <summary>
        /// Skips indexes whose record text is string.Empty, so the result may hold fewer entities
        /// than GetCount reports.
        /// </summary>
        public List<Interface.IEntity> Read()
        {
            List<IEntity> entityList = new List<IEntity>();
            string temp = "";
            int totCount = 0;

            totCount = GetCount();

            for (int i = 0; i < totCount; i++)
            {
                temp = TxtFile.GetRecordByIndex(filePath, TemCustEntity.LineLen, i);

                if (temp != string.Empty)
                {
                    TemCustEntity entity = new TemCustEntity();

                    // Widths are byte counts under Encoding.Default, so multi-byte characters in a
                    // name use more than one unit of CustNameLen; a line shorter than both widths
                    // makes Array.Copy throw.
                    byte[] temBuf = Encoding.Default.GetBytes(temp);
                    byte[] tem01 = new byte[TemCustEntity.CustCodeLen];
                    byte[] tem02 = new byte[TemCustEntity.CustNameLen];

                    int StartPos = 0;
                    int EndPos = TemCustEntity.CustCodeLen;

                    // CustName starts right after CustCode; a hypothetical CustCodeLen of 10 puts
                    // the name at byte 10.
                    int StartPos2 = EndPos;

                    Array.Copy(temBuf, StartPos, tem01, 0, TemCustEntity.CustCodeLen);
                    Array.Copy(temBuf, StartPos2, tem02, 0, TemCustEntity.CustNameLen);

                    entity.CustCode = System.Text.Encoding.Default.GetString(tem01, 0, TemCustEntity.CustCodeLen);
                    entity.CustName = System.Text.Encoding.Default.GetString(tem02, 0, TemCustEntity.CustNameLen);

                    entityList.Add(entity);
                }
            }

            return entityList;
        }


        /// <summary>
        /// Pads or cuts each field to its width, then writes the line only if its measured length
        /// is exactly LineLen - 2; any other length returns false with no write.
        /// </summary>
        public bool Insert(Interface.IEntity entity)
        {
            bool success = false;

            TemCustEntity temEntity = (TemCustEntity)entity;

            StringBuilder insertLineStr = new StringBuilder();
            insertLineStr.Append(TxtFile.PadRightTrim(temEntity.CustCode, TemCustEntity.CustCodeLen));
            insertLineStr.Append(TxtFile.PadRightTrim(temEntity.CustName, TemCustEntity.CustNameLen));

            int reallen = TxtFile.GetStringLength(insertLineStr.ToString());

            if (reallen != TemCustEntity.LineLen - 2)
            {
                return false;
            }

            try
            {
                success = TxtFile.WriteFileLineData(filePath, insertLineStr.ToString());
            }
            catch (Exception ex)
            {
                // Failures surface as a plain Exception carrying the inner exception's full text
                // and stack trace as its message.
                throw new Exception(ex.ToString());
            }

            return success;
        }


        /// <summary>
        /// Removes every record whose first keyLen bytes match, searching again from the top after
        /// each removal because later indexes shift; the loop ends when the search returns -2, or
        /// -1 when the file is missing.
        /// </summary>
        public int Delete(string primaryKey, int keyLen)
        {
            int count = 0;
            bool success = false;
            int haveIndex = -1;

            try
            {
                while (haveIndex != -2)
                {
                    // keyLen is the compared span from offset 0, so a partial customer code can
                    // match and remove several records.
                    haveIndex = TxtFile.FindSortRecoder(filePath, TemCustEntity.LineLen, primaryKey, 0, keyLen);
                    if (haveIndex >= 0)
                    {
                        success = TxtFile.DeleteFileRecoder(filePath, haveIndex, TemCustEntity.LineLen);
                        count++;
                    }
                    else if (haveIndex == -1)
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


        /// <summary>
        /// Locates the record by CustCode alone, trimmed and re-padded to CustCodeLen so padding
        /// differences still match, then rewrites the whole line, name included.
        /// </summary>
        public bool Update(Interface.IEntity entity)
        {
            TemCustEntity temEntity = (TemCustEntity)entity;
            bool success = false;
            int haveIndex = -1;

            StringBuilder insertLineStr = new StringBuilder();
            insertLineStr.Append(TxtFile.PadRightTrim(temEntity.CustCode, TemCustEntity.CustCodeLen));
            insertLineStr.Append(TxtFile.PadRightTrim(temEntity.CustName, TemCustEntity.CustNameLen));

            //得到主健
            haveIndex = TxtFile.FindSortRecoder(filePath, TemCustEntity.LineLen, TxtFile.PadRightTrim(temEntity.CustCode.Trim(), TemCustEntity.CustCodeLen),
                                                0, TemCustEntity.CustCodeLen);

            int reallen = TxtFile.GetStringLength(insertLineStr.ToString());

            if (reallen != TemCustEntity.LineLen - 2)
            {
                return false;
            }

            try
            {
                if (haveIndex >= 0)
                {
                    // With a hypothetical LineLen of 30, index 2 is overwritten from offset 60 for
                    // LineLen - 2 bytes.
                    success = TxtFile.ChangeFileString(filePath, insertLineStr.ToString(), haveIndex * TemCustEntity.LineLen, TemCustEntity.LineLen - 2);
                }
                else
                {
                    // No record with this code means nothing is written and false is returned, so
                    // Update never inserts.
                    return false;
                }
            }
            catch (Exception ex)
            {
                throw new Exception(ex.ToString());
            }

            return success;
        }


        public List<Interface.IEntity> GetListByPrimaryKey(string primaryKey, int keyLen)
        {
            List<IEntity> temEntityList = new List<IEntity>();
            List<string> temList = TxtFile.GetListByForeignKey(filePath, keyLen, primaryKey);
            // A null list from TxtFile is treated as no matches and yields an empty result.
            if (temList != null)
            {
                foreach (string temString in temList)
                {
                    TemCustEntity entity = new TemCustEntity();

                    byte[] temBuf = Encoding.Default.GetBytes(temString);
                    byte[] tem01 = new byte[TemCustEntity.CustCodeLen];
                    byte[] tem02 = new byte[TemCustEntity.CustNameLen];

                    int StartPos = 0;
                    int EndPos = TemCustEntity.CustCodeLen;

                    int StartPos2 = EndPos;

                    Array.Copy(temBuf, StartPos, tem01, 0, TemCustEntity.CustCodeLen);
                    Array.Copy(temBuf, StartPos2, tem02, 0, TemCustEntity.CustNameLen);

                    entity.CustCode = System.Text.Encoding.Default.GetString(tem01, 0, TemCustEntity.CustCodeLen);
                    entity.CustName = System.Text.Encoding.Default.GetString(tem02, 0, TemCustEntity.CustNameLen);

                    temEntityList.Add(entity);
                }
            }
            return temEntityList;
        }


        /// <summary>
        /// Returns null for an empty slot instead of an entity with blank fields; the fields of a
        /// found record keep their padding.
        /// </summary>
        public IEntity GetRecordByIndex(int index)
        {
            TemCustEntity entity = new TemCustEntity();
            string temp = string.Empty;

            try
            {
                temp = TxtFile.GetRecordByIndex(filePath, TemCustEntity.LineLen, index);

                if (temp != string.Empty)
                {
                    byte[] temBuf = System.Text.Encoding.Default.GetBytes(temp);
                    byte[] tem01 = new byte[TemCustEntity.CustCodeLen];
                    byte[] tem02 = new byte[TemCustEntity.CustNameLen];

                    int StartPos = 0;
                    int EndPos = TemCustEntity.CustCodeLen;

                    int StartPos2 = EndPos;

                    Array.Copy(temBuf, StartPos, tem01, 0, TemCustEntity.CustCodeLen);
                    Array.Copy(temBuf, StartPos2, tem02, 0, TemCustEntity.CustNameLen);

                    entity.CustCode = System.Text.Encoding.Default.GetString(tem01, 0, TemCustEntity.CustCodeLen);
                    entity.CustName = System.Text.Encoding.Default.GetString(tem02, 0, TemCustEntity.CustNameLen);
                }
                else
                {
                    return null;
                }

                return entity;
            }
            catch (Exception ex)
            {
                throw new Exception(ex.ToString());
            }
        }


        /// <summary>
        /// This is the same count Read uses as its loop bound.
        /// </summary>
        public int GetCount()
        {
            return TxtFile.GetFileRecoderCount(filePath, TemCustEntity.LineLen);
        }

        #endregion
    }
}
