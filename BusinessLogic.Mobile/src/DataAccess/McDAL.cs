/*
 * Keeps fixed-width records in a text file and maps each one to an McEntity with five fields:
 * ProdCode, Ccode, CheckTime, PdaUser and Remark. Every read path gets a raw line from
 * Pub_Res.TxtFile, turns it into Default-encoding bytes and slices it at cumulative field widths.
 * Insert and Update build a line by padding each field to its width, and they refuse any line
 * whose length is not LineLen - 2. The file path lives in a static field that the constructor
 * sets, so an instance must be constructed before any method runs, and all instances share that
 * one path. Errors from the file helpers are rethrown as a plain Exception carrying the original's
 * text.
 */
using System;
using System.Collections.Generic;
using BusinessLogic.Mobile.Interface;
using BusinessLogic.Mobile.Entity;

namespace BusinessLogic.Mobile.DataAccess
{
    internal class McDAL : IDal
    {

        /// <summary>
        /// Shared by all instances and empty until the first constructor runs; each later
        /// construction sets it again from the same argument.
        /// </summary>
        private static string filePath = string.Empty;

        /// <summary>
        /// 构造函数
        /// </summary>
        public McDAL()
        {
            filePath = Pub_Res.TxtFile.GetDirectFileName("ScanFiles\\mc\\M-Check.txt");
        }

        /// <summary>
        /// Walks indices 0 to GetCount() - 1 and parses each record. An index whose record comes
        /// back as an empty string is skipped, so the list can be shorter than the count.
        /// </summary>
        public List<IEntity> Read()
        {
            List<IEntity> Llist = new List<IEntity>();
            string str = "";
            int cou = 0;
            cou = GetCount();

            for (int i = 0; i < cou; i++)
            {
                str = Pub_Res.TxtFile.GetRecordByIndex(filePath, McEntity.LineLen, i);
                if (str != string.Empty)
                {
                    McEntity mcEntiry = new McEntity();
                    // Slicing works on bytes, not characters, so the field widths are byte counts
                    // in the Default code page, and a character that takes two bytes there uses
                    // two positions of its field.
                    byte[] aa = System.Text.Encoding.Default.GetBytes(str);
                    byte[] cc = new byte[McEntity.ProdCodeLen];
                    byte[] dd = new byte[McEntity.CcodeLen];
                    byte[] ee = new byte[McEntity.DateLen];
                    byte[] ff = new byte[McEntity.PdaUserLen];
                    byte[] gg = new byte[McEntity.RemarkLen]; 
                    int lenFromProdCode = 0;
                    // Each start offset is the previous start plus the previous field's width; if
                    // ProdCodeLen were 10 and CcodeLen 6, Ccode would start at byte 10 and
                    // CheckTime at byte 16.
                    int lenToCcode = lenFromProdCode + McEntity.ProdCodeLen;
                    int lenToCheckTime = lenToCcode + McEntity.CcodeLen;
                    int lenToPdaUser = lenToCheckTime + McEntity.DateLen;
                    int lenToRemark = lenToPdaUser + McEntity.PdaUserLen;
                    Array.Copy(aa, lenFromProdCode,cc, 0, McEntity.ProdCodeLen);
                    Array.Copy(aa, lenToCcode, dd, 0,McEntity.CcodeLen);
                    Array.Copy(aa, lenToCheckTime, ee, 0,McEntity.DateLen);
                    Array.Copy(aa, lenToPdaUser, ff, 0,McEntity.PdaUserLen);
                    Array.Copy(aa, lenToRemark, gg, 0,McEntity.RemarkLen);
                    // Decoded fields keep their padding, so callers that compare these values may
                    // need to trim them first.
                    mcEntiry.ProdCode = System.Text.Encoding.Default.GetString(cc, 0, McEntity.ProdCodeLen);
                    mcEntiry.Ccode = System.Text.Encoding.Default.GetString(dd, 0, McEntity.CcodeLen);
                    mcEntiry.CheckTime = System.Text.Encoding.Default.GetString(ee, 0, McEntity.DateLen);
                    mcEntiry.PdaUser = System.Text.Encoding.Default.GetString(ff, 0, McEntity.PdaUserLen);
                    mcEntiry.Remark = System.Text.Encoding.Default.GetString(gg, 0, McEntity.RemarkLen);
                    Llist.Add(mcEntiry);
                }
            }
            return Llist;
        }

        /// <summary>
        /// Appends one new record built from the entity's fields in file order. It does not look
        /// for an existing record with the same key first, so the same key can end up on several
        /// lines.
        /// </summary>
        public bool Insert(IEntity entity)
        {
            bool retult = false;
            // An argument that is not an McEntity makes this cast throw InvalidCastException
            // before anything is written.
            McEntity mcEntiry = (McEntity)entity;
            System.Text.StringBuilder sbufInfo = new System.Text.StringBuilder();
            sbufInfo.Append(Pub_Res.TxtFile.PadRightTrim(mcEntiry.ProdCode, McEntity.ProdCodeLen));
            sbufInfo.Append(Pub_Res.TxtFile.PadRightTrim(mcEntiry.Ccode, McEntity.CcodeLen)); 
            sbufInfo.Append(Pub_Res.TxtFile.PadRightTrim(mcEntiry.CheckTime, McEntity.DateLen)); 
            sbufInfo.Append(Pub_Res.TxtFile.PadRightTrim(mcEntiry.PdaUser, McEntity.PdaUserLen));
            sbufInfo.Append(Pub_Res.TxtFile.PadRightTrim(mcEntiry.Remark, McEntity.RemarkLen)); 
            int iLen = Pub_Res.TxtFile.GetStringLength(sbufInfo.ToString());
            // Each record takes LineLen positions in the file, and the field data fills LineLen -
            // 2 of them; a built line of any other length is refused with false, and nothing is
            // written.
            if (iLen != McEntity.LineLen - 2)
            {
                return false;
            }
            try
            {
                retult = Pub_Res.TxtFile.WriteFileLineData(filePath,sbufInfo.ToString());
            }
            catch (Exception ee)
            {
                // The new Exception holds only the original's text, so callers cannot catch the
                // original exception type.
                throw new Exception(ee.ToString());
            }

            return retult;
        }

        /// <summary>
        /// Deletes every record whose first keyLen characters match primaryKey and returns how many
        /// were removed. The search restarts from the top after each removal, because the later
        /// line numbers move up. The loop ends when FindSortRecoder returns -2, or -1 when the
        /// file is missing.
        /// </summary>
        public int Delete(string primaryKey, int keyLen)
        {
            int result = 0;
            bool bResult = false;
            int lineno = -1;
            try
            {
                while (lineno != -2)
                {
                    lineno = Pub_Res.TxtFile.FindSortRecoder(filePath, McEntity.LineLen, primaryKey, 0, keyLen);
                    if (lineno >= 0)
                    {
                        bResult = Pub_Res.TxtFile.DeleteFileRecoder(filePath, lineno, McEntity.LineLen);
                        result++;
                    }
                    else if (lineno == -1)
                    {
                        break;
                    }
                }
            }
            catch (Exception ee)
            {
                throw new Exception(ee.ToString());
            }
            return result;
        }

        /// <summary>
        /// Finds the record by its ProdCode plus Ccode key and overwrites its field data in place.
        /// It returns false without writing when the built line has the wrong length or when no
        /// record matches.
        /// </summary>
        public bool Update(IEntity entity)
        {
            McEntity mcEntiry = (McEntity)entity;
            bool retult = false;
            int lineno = -1;
            System.Text.StringBuilder sbufInfo = new System.Text.StringBuilder();
            sbufInfo.Append(Pub_Res.TxtFile.PadRightTrim(mcEntiry.ProdCode, McEntity.ProdCodeLen));
            sbufInfo.Append(Pub_Res.TxtFile.PadRightTrim(mcEntiry.Ccode, McEntity.CcodeLen)); 
            sbufInfo.Append(Pub_Res.TxtFile.PadRightTrim(mcEntiry.CheckTime, McEntity.DateLen)); 
            sbufInfo.Append(Pub_Res.TxtFile.PadRightTrim(mcEntiry.PdaUser, McEntity.PdaUserLen)); 
            sbufInfo.Append(Pub_Res.TxtFile.PadRightTrim(mcEntiry.Remark, McEntity.RemarkLen));
            // The key is built from trimmed and re-padded ProdCode and Ccode, so it lines up with
            // how Insert lays those fields out. It is compared over their combined width, starting
            // at column 0.
            lineno = Pub_Res.TxtFile.FindSortRecoder(filePath, McEntity.LineLen,
                                 Pub_Res.TxtFile.PadRightTrim(mcEntiry.ProdCode.Trim(), McEntity.ProdCodeLen) +
                                 Pub_Res.TxtFile.PadRightTrim(mcEntiry.Ccode.Trim(), McEntity.CcodeLen), 0,
                                 McEntity.ProdCodeLen + McEntity.CcodeLen);
            int iLen = Pub_Res.TxtFile.GetStringLength(sbufInfo.ToString());
            if (iLen != McEntity.LineLen - 2)
            {
                return false;
            }
            try
            {
                if (lineno >= 0)
                {
                    // The write begins at the record's first position, lineno * LineLen, and
                    // covers LineLen - 2 positions, which leaves the record's last two as they
                    // were; for lineno 3 it begins at 3 * LineLen. Only this one line is changed,
                    // so other lines with the same key keep their old data.
                    retult = Pub_Res.TxtFile.ChangeFileString(filePath, sbufInfo.ToString(), lineno * McEntity.LineLen,McEntity.LineLen - 2);
                }
                else
                {
                    return false;
                }
            }
            catch (Exception ee)
            {

                throw new Exception(ee.ToString());
            }

            return retult;
        }

        /// <summary>
        /// Asks Pub_Res.TxtFile.GetListByForeignKey for the raw lines matching primaryKey over
        /// keyLen, then parses each one the same way Read does. A null answer gives an empty list,
        /// never null.
        /// </summary>
        public List<IEntity> GetListByPrimaryKey(string primaryKey, int keyLen)
        {
            List<IEntity> list = new List<IEntity>();

            List<string> oldList=Pub_Res.TxtFile.GetListByForeignKey(filePath,keyLen,primaryKey);
            if (oldList != null)
            {
                foreach (string str in oldList)
                {
                    McEntity mcEntiry = new McEntity();
                    byte[] aa = System.Text.Encoding.Default.GetBytes(str);
                    byte[] cc = new byte[McEntity.ProdCodeLen];
                    byte[] dd = new byte[McEntity.CcodeLen];
                    byte[] ee = new byte[McEntity.DateLen];
                    byte[] ff = new byte[McEntity.PdaUserLen];
                    byte[] gg = new byte[McEntity.RemarkLen]; 
                    int lenFromProdCode = 0;
                    int lenToCcode = lenFromProdCode + McEntity.ProdCodeLen;
                    int lenToCheckTime = lenToCcode + McEntity.CcodeLen;
                    int lenToPdaUser = lenToCheckTime + McEntity.DateLen;
                    int lenToRemark = lenToPdaUser + McEntity.PdaUserLen;
                    Array.Copy(aa, lenFromProdCode, cc, 0, McEntity.ProdCodeLen);
                    Array.Copy(aa, lenToCcode, dd, 0, McEntity.CcodeLen);
                    Array.Copy(aa, lenToCheckTime, ee, 0, McEntity.DateLen);
                    Array.Copy(aa, lenToPdaUser, ff, 0, McEntity.PdaUserLen);
                    Array.Copy(aa, lenToRemark, gg, 0, McEntity.RemarkLen);
                    mcEntiry.ProdCode = System.Text.Encoding.Default.GetString(cc, 0, McEntity.ProdCodeLen);
                    mcEntiry.Ccode = System.Text.Encoding.Default.GetString(dd, 0, McEntity.CcodeLen);
                    mcEntiry.CheckTime = System.Text.Encoding.Default.GetString(ee, 0, McEntity.DateLen);
                    mcEntiry.PdaUser = System.Text.Encoding.Default.GetString(ff, 0, McEntity.PdaUserLen);
                    mcEntiry.Remark = System.Text.Encoding.Default.GetString(gg, 0, McEntity.RemarkLen);
                    list.Add(mcEntiry);
                }
            }
            return list;
        }

        /// <summary>
        /// Parses the record at a zero-based index, the same numbering Read uses. An empty string
        /// from the file helper yields null instead of an entity.
        /// </summary>
        public IEntity GetRecordByIndex(int index)
        {
            McEntity mcEntity = new McEntity();
            string str=string.Empty;
            try
            {
                str = Pub_Res.TxtFile.GetRecordByIndex(filePath, McEntity.LineLen,index);
                if (str != string.Empty)
                {
                    byte[] aa = System.Text.Encoding.Default.GetBytes(str);
                    byte[] cc = new byte[McEntity.ProdCodeLen];
                    byte[] dd = new byte[McEntity.CcodeLen];
                    byte[] ee = new byte[McEntity.DateLen];
                    byte[] ff = new byte[McEntity.PdaUserLen];
                    byte[] gg = new byte[McEntity.RemarkLen]; 
                    int lenFromProdCode = 0;
                    int lenToCcode = lenFromProdCode + McEntity.ProdCodeLen;
                    int lenToCheckTime = lenToCcode + McEntity.CcodeLen;
                    int lenToPdaUser = lenToCheckTime + McEntity.DateLen;
                    int lenToRemark = lenToPdaUser + McEntity.PdaUserLen;
                    Array.Copy(aa, lenFromProdCode, cc, 0, McEntity.ProdCodeLen);
                    Array.Copy(aa, lenToCcode, dd, 0,McEntity.CcodeLen);
                    Array.Copy(aa, lenToCheckTime, ee, 0,McEntity.DateLen);
                    Array.Copy(aa, lenToPdaUser, ff, 0,McEntity.PdaUserLen);
                    Array.Copy(aa, lenToRemark, gg, 0, McEntity.RemarkLen);
                    mcEntity.ProdCode = System.Text.Encoding.Default.GetString(cc, 0, McEntity.ProdCodeLen);
                    mcEntity.Ccode = System.Text.Encoding.Default.GetString(dd, 0, McEntity.CcodeLen);
                    mcEntity.CheckTime = System.Text.Encoding.Default.GetString(ee, 0, McEntity.DateLen);
                    mcEntity.PdaUser = System.Text.Encoding.Default.GetString(ff, 0, McEntity.PdaUserLen);
                    mcEntity.Remark = System.Text.Encoding.Default.GetString(gg, 0, McEntity.RemarkLen);
                }
                else
                {
                    return null;
                }

                return mcEntity;
            }
            catch (Exception ex)
            {
                throw new Exception(ex.ToString());
            }
        }

        /// <summary>
        /// Counts the records in units of LineLen through GetFileRecoderCount; Read uses this
        /// number as the bound for its index loop.
        /// </summary>
        public int GetCount()
        {
            return Pub_Res.TxtFile.GetFileRecoderCount(filePath, McEntity.LineLen);
        }

    }
}
