/*
 * Stores code records as fixed-width lines in one text file and converts them to and from
 * RtCodeEntity objects through the IDal members. Each record holds DsorCode, ProdCode, Ccode and
 * ScanTime in that order, each padded to the width RtCodeEntity declares, and record i is
 * addressed at offset i × LineLen. Read, GetListByPrimaryKey and GetRecordByIndex share the same
 * byte-slicing steps, while Insert and Update share the same padding and length check before
 * anything is written. Every member depends on the constructor having set the static file path
 * first.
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
    /// 审核拒绝原因(DAL)
    /// </summary>
    public class RtCodeDAL : IDal
    {
        /// <summary>
        /// Static, so it is shared by every RtCodeDAL instance; each construction overwrites it,
        /// and every member reaches the file only through it.
        /// </summary>
        private static string filePath = string.Empty;

        /// <summary>
        /// Resolves the relative rt data file path through TxtFile before any read or write can
        /// run.
        /// </summary>
        public RtCodeDAL()
        {
            filePath = TxtFile.GetDirectFileName(@"ScanFiles\rt\R-ACCode.txt");
        }

        #region IDal 成员

        /// <summary>
        /// Walks indexes 0 to GetCount() - 1 and parses each non-empty record; a slot that comes
        /// back as string.Empty is skipped rather than added as null, so the list can be shorter
        /// than the count.
        /// </summary>
        public List<Interface.IEntity> Read()
        {
            List<IEntity> entityList = new List<IEntity>();
            string temp = "";
            int totCount = 0;

            totCount = GetCount();

            for (int i = 0; i < totCount; i++)
            {
                temp = TxtFile.GetRecordByIndex(filePath, RtCodeEntity.LineLen, i);

                if (temp != string.Empty)
                {
                    RtCodeEntity entity = new RtCodeEntity();

                    // Slicing works on Encoding.Default bytes rather than chars, so each field
                    // width is a byte count; a record shorter than the summed widths makes
                    // Array.Copy throw ArgumentException, which Read does not catch.
                    byte[] temBuf = Encoding.Default.GetBytes(temp);
                    byte[] tem01 = new byte[RtCodeEntity.DsorCodeLen];
                    byte[] tem02 = new byte[RtCodeEntity.ProdCodeLen];
                    byte[] tem03 = new byte[RtCodeEntity.CcodeLen];
                    byte[] tem04 = new byte[RtCodeEntity.DateLen];

                    // Offsets chain so each field starts where the previous one ends; with
                    // hypothetical widths 4, 6 and 3, ProdCode starts at 4, Ccode at 10 and
                    // ScanTime at 13. The EndPos values only feed the next start.
                    int StartPos = 0;
                    int EndPos = RtCodeEntity.DsorCodeLen;

                    int StartPos2 = EndPos;
                    int EndPos2 = StartPos2 + RtCodeEntity.ProdCodeLen;

                    int StartPos3 = EndPos2;
                    int EndPos3 = StartPos3 + RtCodeEntity.CcodeLen;

                    int StartPos4 = EndPos3;


                    Array.Copy(temBuf, StartPos, tem01, 0, RtCodeEntity.DsorCodeLen);
                    Array.Copy(temBuf, StartPos2, tem02, 0, RtCodeEntity.ProdCodeLen);
                    Array.Copy(temBuf, StartPos3, tem03, 0, RtCodeEntity.CcodeLen);
                    Array.Copy(temBuf, StartPos4, tem04, 0, RtCodeEntity.DateLen);

                    // Fields keep their pad characters, so callers comparing these values need to
                    // trim them.
                    entity.DsorCode = System.Text.Encoding.Default.GetString(tem01, 0, RtCodeEntity.DsorCodeLen);
                    entity.ProdCode = System.Text.Encoding.Default.GetString(tem02, 0, RtCodeEntity.ProdCodeLen);
                    entity.Ccode = System.Text.Encoding.Default.GetString(tem03, 0, RtCodeEntity.CcodeLen);
                    entity.ScanTime = System.Text.Encoding.Default.GetString(tem04, 0, RtCodeEntity.DateLen);

                    entityList.Add(entity);
                }
            }

            return entityList;
        }


        /// <summary>
        /// Builds the record from the four fields padded or cut to their widths and writes it only
        /// if its measured length is exactly LineLen - 2; otherwise it returns false without
        /// touching the file.
        /// </summary>
        public bool Insert(Interface.IEntity entity)
        {
            bool success = false;

            RtCodeEntity temEntity = (RtCodeEntity)entity;

            StringBuilder insertLineStr = new StringBuilder();
            insertLineStr.Append(TxtFile.PadRightTrim(temEntity.DsorCode, RtCodeEntity.DsorCodeLen));
            insertLineStr.Append(TxtFile.PadRightTrim(temEntity.ProdCode, RtCodeEntity.ProdCodeLen));
            insertLineStr.Append(TxtFile.PadRightTrim(temEntity.Ccode, RtCodeEntity.CcodeLen));
            insertLineStr.Append(TxtFile.PadRightTrim(temEntity.ScanTime, RtCodeEntity.DateLen));

            int reallen = TxtFile.GetStringLength(insertLineStr.ToString());

            // The written data must fill exactly LineLen - 2, matching the record slot that the
            // offset-based readers in this class assume; any other length returns false.
            if (reallen != RtCodeEntity.LineLen - 2)
            {
                return false;
            }

            try
            {
                success = TxtFile.WriteFileLineData(filePath, insertLineStr.ToString());
            }
            catch (Exception ex)
            {
                // Rewraps any failure as a plain Exception whose message is the inner exception's
                // full text, stack trace included; the original exception type is not kept.
                throw new Exception(ex.ToString());
            }

            return success;
        }


        /// <summary>
        /// Returns how many matching records were found and removed; keyLen is passed as the
        /// compared span starting at offset 0, so a short key can remove several records sharing
        /// that prefix.
        /// </summary>
        public int Delete(string primaryKey, int keyLen)
        {
            int count = 0;
            bool success = false;
            int haveIndex = -1;

            try
            {
                // The loop stops when the search returns -2 (or -1 for a missing file), and it
                // searches again from the top after each removal, because deleting a line shifts
                // the index of every line after it.
                while (haveIndex != -2)
                {
                    haveIndex = TxtFile.FindSortRecoder(filePath, RtCodeEntity.LineLen, primaryKey, 0, keyLen);
                    if (haveIndex >= 0)
                    {
                        success = TxtFile.DeleteFileRecoder(filePath, haveIndex, RtCodeEntity.LineLen);
                        // count rises for each index found, whatever DeleteFileRecoder returns
                        // into success.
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
        /// Replaces the first record whose DsorCode, ProdCode and Ccode match the entity, keeping
        /// its position in the file; returns false when no record matches or the new line has the
        /// wrong length.
        /// </summary>
        public bool Update(IEntity entity)
        {
            bool success = false;
            int haveIndex = -1;
            RtCodeEntity temEntity = (RtCodeEntity)entity;

            // Besides the full line, a lookup key of the first three fields is built from trimmed
            // then re-padded values, so stray spaces in the entity still match the padded file
            // contents; the compared span is the sum of those three widths.
            StringBuilder insertLineStr = new StringBuilder();
            insertLineStr.Append(TxtFile.PadRightTrim(temEntity.DsorCode, RtCodeEntity.DsorCodeLen));
            insertLineStr.Append(TxtFile.PadRightTrim(temEntity.ProdCode, RtCodeEntity.ProdCodeLen));
            insertLineStr.Append(TxtFile.PadRightTrim(temEntity.Ccode, RtCodeEntity.CcodeLen));
            insertLineStr.Append(TxtFile.PadRightTrim(temEntity.ScanTime, RtCodeEntity.DateLen));

            //得到主健
            haveIndex = TxtFile.FindSortRecoder(filePath, RtCodeEntity.LineLen, TxtFile.PadRightTrim(temEntity.DsorCode.Trim(), RtCodeEntity.DsorCodeLen) + TxtFile.PadRightTrim(temEntity.ProdCode.Trim(), RtCodeEntity.ProdCodeLen) + TxtFile.PadRightTrim(temEntity.Ccode.Trim(), RtCodeEntity.CcodeLen),
                                                0, RtCodeEntity.DsorCodeLen + RtCodeEntity.ProdCodeLen + RtCodeEntity.CcodeLen);

            // The search has already run by this point, so a line of the wrong length still costs
            // one lookup before false is returned.
            int reallen = TxtFile.GetStringLength(insertLineStr.ToString());

            if (reallen != RtCodeEntity.LineLen - 2)
            {
                return false;
            }

            try
            {
                if (haveIndex >= 0)
                {
                    // The record starts at haveIndex × LineLen; with a hypothetical LineLen of 40,
                    // index 3 is overwritten from offset 120 for the LineLen - 2 data bytes.
                    success = TxtFile.ChangeFileString(filePath, insertLineStr.ToString(), haveIndex * RtCodeEntity.LineLen, RtCodeEntity.LineLen - 2);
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

            return success;
        }
        /// <summary>
        /// Parses every line that TxtFile.GetListByForeignKey returns for the key, using the same
        /// slicing as Read; an empty match list gives an empty result.
        /// </summary>
        public List<IEntity> GetListByPrimaryKey(string primaryKey, int keyLen)
        {
            List<IEntity> temEntityList = new List<IEntity>();
            List<string> temList = TxtFile.GetListByForeignKey(filePath, keyLen, primaryKey);
            foreach (string temString in temList)
            {
                RtCodeEntity entity = new RtCodeEntity();

                byte[] temBuf = Encoding.Default.GetBytes(temString);
                byte[] tem01 = new byte[RtCodeEntity.DsorCodeLen];
                byte[] tem02 = new byte[RtCodeEntity.ProdCodeLen];
                byte[] tem03 = new byte[RtCodeEntity.CcodeLen];
                byte[] tem04 = new byte[RtCodeEntity.DateLen];

                int StartPos = 0;
                int EndPos = RtCodeEntity.DsorCodeLen;

                int StartPos2 = EndPos;
                int EndPos2 = StartPos2 + RtCodeEntity.ProdCodeLen;

                int StartPos3 = EndPos2;
                int EndPos3 = StartPos3 + RtCodeEntity.CcodeLen;

                int StartPos4 = EndPos3;

                Array.Copy(temBuf, StartPos, tem01, 0, RtCodeEntity.DsorCodeLen);
                Array.Copy(temBuf, StartPos2, tem02, 0, RtCodeEntity.ProdCodeLen);
                Array.Copy(temBuf, StartPos3, tem03, 0, RtCodeEntity.CcodeLen);
                Array.Copy(temBuf, StartPos4, tem04, 0, RtCodeEntity.DateLen);

                entity.DsorCode = System.Text.Encoding.Default.GetString(tem01, 0, RtCodeEntity.DsorCodeLen);
                entity.ProdCode = System.Text.Encoding.Default.GetString(tem02, 0, RtCodeEntity.ProdCodeLen);
                entity.Ccode = System.Text.Encoding.Default.GetString(tem03, 0, RtCodeEntity.CcodeLen);
                entity.ScanTime = System.Text.Encoding.Default.GetString(tem04, 0, RtCodeEntity.DateLen);

                temEntityList.Add(entity);
            }
            return temEntityList;
        }


        /// <summary>
        /// Returns the parsed record at a zero-based slot, or null when TxtFile yields string.Empty
        /// for it; slicing errors are rethrown as plain Exceptions.
        /// </summary>
        public IEntity GetRecordByIndex(int index)
        {
            RtCodeEntity entity = new RtCodeEntity();
            string temp = string.Empty;

            try
            {
                temp = TxtFile.GetRecordByIndex(filePath, RtCodeEntity.LineLen, index);

                if (temp != string.Empty)
                {
                    byte[] temBuf = System.Text.Encoding.Default.GetBytes(temp);
                    byte[] tem01 = new byte[RtCodeEntity.DsorCodeLen];
                    byte[] tem02 = new byte[RtCodeEntity.ProdCodeLen];
                    byte[] tem03 = new byte[RtCodeEntity.CcodeLen];
                    byte[] tem04 = new byte[RtCodeEntity.DateLen];

                    int StartPos = 0;
                    int EndPos = RtCodeEntity.DsorCodeLen;

                    int StartPos2 = EndPos;
                    int EndPos2 = StartPos2 + RtCodeEntity.ProdCodeLen;

                    int StartPos3 = EndPos2;
                    int EndPos3 = StartPos3 + RtCodeEntity.CcodeLen;

                    int StartPos4 = EndPos3;

                    Array.Copy(temBuf, StartPos, tem01, 0, RtCodeEntity.DsorCodeLen);
                    Array.Copy(temBuf, StartPos2, tem02, 0, RtCodeEntity.ProdCodeLen);
                    Array.Copy(temBuf, StartPos3, tem03, 0, RtCodeEntity.CcodeLen);
                    Array.Copy(temBuf, StartPos4, tem04, 0, RtCodeEntity.DateLen);

                    entity.DsorCode = System.Text.Encoding.Default.GetString(tem01, 0, RtCodeEntity.DsorCodeLen);
                    entity.ProdCode = System.Text.Encoding.Default.GetString(tem02, 0, RtCodeEntity.ProdCodeLen);
                    entity.Ccode = System.Text.Encoding.Default.GetString(tem03, 0, RtCodeEntity.CcodeLen);
                    entity.ScanTime = System.Text.Encoding.Default.GetString(tem04, 0, RtCodeEntity.DateLen);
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
        /// TxtFile derives the count from the fixed LineLen; Read uses it as the upper bound of its
        /// index loop.
        /// </summary>
        public int GetCount()
        {
            return TxtFile.GetFileRecoderCount(filePath, RtCodeEntity.LineLen);
        }

        #endregion
    }
}
