/*
 * Stores and retrieves AtEntity records in a fixed-width text file, one record per line, with each
 * field at a set byte offset in the Encoding.Default form of the line. The constructor sets the
 * file path, which is static and so shared by all instances. Each read method fetches raw lines
 * through Pub_Res.TxtFile and cuts them into fields. Insert and Update pad each field to its width
 * and check the total length before writing. Read walks indexes 0 to GetCount() - 1, Delete and
 * Update find records by a key compared from offset 0, and Update rewrites a line in place at
 * index times lineLen.
 */
using System;
using System.Collections.Generic;
using System.Text;
using BusinessLogic.Mobile.Interface;
using BusinessLogic.Mobile.Entity;

namespace BusinessLogic.Mobile.DataAccess
{
    public class AtDAL : IDal
    {
        /// <summary>
        /// Static, so every AtDAL shares one path; each constructor call assigns it again, always
        /// to the same name.
        /// </summary>
        static string filePath = string.Empty;
        public AtDAL()
        {
            // Every method in this class reads or writes only the file resolved here.
            filePath = Pub_Res.TxtFile.GetDirectFileName("ScanFiles\\at\\T-Order-M.txt");
        }
        #region IAtDAL
        public List<IEntity> Read()
        {
            List<IEntity> lstAt = new List<IEntity>();
            string strRead = "";
            int count = 0;
            // The count is read once before the loop, so the loop bound does not follow later
            // changes to the file.
            count = GetCount();
            for (int i = 0; i < count; i++)
            {
                // Fetches line i by its fixed length; an empty string is skipped rather than
                // parsed.
                strRead = Pub_Res.TxtFile.GetRecordByIndex(filePath,AtEntity .lineLen ,i);
                if (strRead != string.Empty)
                {
                    AtEntity  atEntity = new AtEntity ();
                    // Fields are cut by byte position, not character position, so a field holding
                    // characters that take two bytes in Encoding.Default fits half as many
                    // characters. If the line is shorter than the summed widths, Array.Copy
                    // throws.
                    byte[] bRead = Encoding.Default.GetBytes(strRead);
                    byte[] dsorCodeByte = new byte[AtEntity .dsorCodeLen ];
                    byte[] outDealCodeByte = new byte[AtEntity .outDealCodeLen ];
                    byte[] inDealCodeByte = new byte[AtEntity .inDealCodeLen ];
                    byte[] inDealNameByte = new byte[AtEntity .inDealNameLen ];
                    byte[] totalByte = new byte[AtEntity .totalLen ];
                    byte[] unSentCountByte = new byte[AtEntity .unSentCountLen ];
                    byte[] pdaUserByte = new byte[AtEntity.pdaUserLen];


                    // Each offset is the previous offset plus the previous field's width, so the
                    // fields sit back to back in the order DsorCode, OutDealCode, InDealCode,
                    // InDealName, Total, UnSentCount, PdaUser. Changing one width moves every
                    // field after it.
                    int dsorCodeOffsetByte = 0;
                    int outDealCodeOffetByte = dsorCodeOffsetByte + AtEntity .dsorCodeLen;
                    int inDealCodeOffsetByte = outDealCodeOffetByte + AtEntity .outDealCodeLen;
                    int inDealNameOffsetByte = inDealCodeOffsetByte + AtEntity .inDealCodeLen;
                    int totalOffsetByte = inDealNameOffsetByte + AtEntity .inDealNameLen;
                    int unSentCountOffsetByte = totalOffsetByte + AtEntity .totalLen;
                    int pdaUserOffsetByte = unSentCountOffsetByte + AtEntity.unSentCountLen;

                    Array.Copy(bRead, dsorCodeOffsetByte, dsorCodeByte, 0, AtEntity .dsorCodeLen );
                    Array.Copy(bRead, outDealCodeOffetByte, outDealCodeByte, 0, AtEntity .outDealCodeLen );
                    Array.Copy(bRead, inDealCodeOffsetByte, inDealCodeByte, 0, AtEntity .inDealCodeLen);
                    Array.Copy(bRead, inDealNameOffsetByte, inDealNameByte, 0, AtEntity .inDealNameLen);
                    Array.Copy(bRead, totalOffsetByte, totalByte, 0, AtEntity .totalLen );
                    Array.Copy(bRead, unSentCountOffsetByte, unSentCountByte, 0, AtEntity .unSentCountLen );
                    Array.Copy(bRead, pdaUserOffsetByte, pdaUserByte, 0, AtEntity.pdaUserLen);

                    // The full width is decoded, so the strings keep whatever filler the writer
                    // put after the value.
                    atEntity.DsorCode = Encoding.Default.GetString(dsorCodeByte, 0, AtEntity .dsorCodeLen );
                    atEntity.OutDealCode = Encoding.Default.GetString(outDealCodeByte, 0, AtEntity .outDealCodeLen);
                    atEntity.InDealCode = Encoding.Default.GetString(inDealCodeByte, 0, AtEntity .inDealCodeLen);
                    atEntity.InDealName = Encoding.Default.GetString(inDealNameByte, 0, AtEntity .inDealNameLen);
                    atEntity.Total = Convert.ToDouble(Encoding.Default.GetString(totalByte, 0, AtEntity .totalLen));
                    atEntity.UnSentCount = Convert.ToDouble(Encoding.Default.GetString(unSentCountByte, 0, AtEntity .unSentCountLen ));
                    atEntity.PdaUser = Encoding.Default.GetString(pdaUserByte, 0, AtEntity .pdaUserLen);
                    lstAt.Add(atEntity);
                }
            }
            return lstAt;
        }
        /// <summary>
        /// Appends one record: the fields go through PadRightTrim at their widths, in the same
        /// order Read cuts them, and are then written as a new line. Returns false without writing
        /// when the built text does not measure lineLen - 2. An argument that is not an AtEntity
        /// fails at the cast.
        /// </summary>
        public bool Insert(IEntity entity)
        {
            bool bRest = false;

            AtEntity  atEntity = (AtEntity )entity;
            StringBuilder sbWrite = new StringBuilder();
            sbWrite.Append(Pub_Res.TxtFile.PadRightTrim(atEntity.DsorCode,AtEntity .dsorCodeLen));
            sbWrite.Append(Pub_Res.TxtFile.PadRightTrim(atEntity.OutDealCode, AtEntity .outDealCodeLen));
            sbWrite.Append(Pub_Res.TxtFile.PadRightTrim(atEntity.InDealCode, AtEntity .inDealCodeLen));
            sbWrite.Append(Pub_Res.TxtFile.PadRightTrim(atEntity.InDealName, AtEntity .inDealNameLen));
            sbWrite.Append(Pub_Res.TxtFile.PadRightTrim(atEntity.Total.ToString(), AtEntity .totalLen));
            sbWrite.Append(Pub_Res.TxtFile.PadRightTrim(atEntity.UnSentCount.ToString(), AtEntity .unSentCountLen));
            sbWrite.Append(Pub_Res.TxtFile.PadRightTrim(atEntity.PdaUser, AtEntity.pdaUserLen));

            int nlen = Pub_Res.TxtFile.GetStringLength(sbWrite.ToString());
            // A record of any other length would push every later line off the index * lineLen
            // grid that GetRecordByIndex and Update depend on.
            if (nlen != AtEntity.lineLen - 2)
            {
                return false;
            }
             
            try
            {
                bRest = Pub_Res.TxtFile.WriteFileLineData(filePath, sbWrite.ToString());
            }
            catch (Exception e)
            {
                // Rethrows as a plain Exception whose message holds the full text of the original,
                // so callers cannot catch by the original exception type.
                throw new Exception(e.ToString());
            }
            return bRest;
        }
        /// <summary>
        /// Removes each line whose key matches primaryKey and returns how many matches were found
        /// and passed to DeleteFileRecoder. The result is 0 when the first search finds nothing or
        /// the file is absent.
        /// </summary>
        public int Delete(string primaryKey, int keyLen)
        {
            int iRetures = 0;
            bool bRetures = false;
            // Starts at -1 only so the while test passes on first entry; the first search replaces
            // it.
            int nIndex=-1;
            try
            {
                // Searches again after each delete because the following lines move up and the old
                // index no longer points to the same record. The loop stops when FindSortRecoder
                // returns -2, or -1 when the file is missing.
                while (nIndex != -2)
                {
                    // The key is compared from offset 0 over keyLen units. Update pads its key to
                    // the field width before the same search, but here primaryKey is passed
                    // exactly as given.
                    nIndex = Pub_Res.TxtFile.FindSortRecoder(filePath, AtEntity .lineLen, primaryKey, 0, keyLen);
                    if (nIndex >= 0)
                    {
                        bRetures = Pub_Res.TxtFile.DeleteFileRecoder(filePath, nIndex, AtEntity .lineLen);
                        iRetures++;
                    }
                    else if (nIndex == -1)
                    {
                        break;
                    }
                }

            }
            catch (Exception e)
            {
                throw new Exception(e.ToString());

            }
            return iRetures;
        }

        /// <summary>
        /// Overwrites the stored line whose DsorCode matches the entity's and keeps the line at its
        /// position in the file. Returns false when no line matches or the rebuilt text is not
        /// lineLen - 2 long. Only the line at the index FindSortRecoder returns is changed.
        /// </summary>
        public bool Update(IEntity entity)
        {
            bool rest = false;
            int nIndex = -1;
            AtEntity  atEntity = (AtEntity )entity;
            StringBuilder sbRead = new StringBuilder();
            sbRead.Append(Pub_Res.TxtFile.PadRightTrim(atEntity.DsorCode, AtEntity .dsorCodeLen));
            sbRead.Append(Pub_Res.TxtFile.PadRightTrim(atEntity.OutDealCode, AtEntity .outDealCodeLen));
            sbRead.Append(Pub_Res.TxtFile.PadRightTrim(atEntity.InDealCode, AtEntity .inDealCodeLen));
            sbRead.Append(Pub_Res.TxtFile.PadRightTrim(atEntity.InDealName, AtEntity .inDealNameLen));
            sbRead.Append(Pub_Res.TxtFile.PadRightTrim(atEntity.Total.ToString(), AtEntity .totalLen));
            sbRead.Append(Pub_Res.TxtFile.PadRightTrim(atEntity.UnSentCount.ToString(), AtEntity .unSentCountLen));
            sbRead.Append(Pub_Res.TxtFile.PadRightTrim(atEntity.PdaUser, AtEntity.pdaUserLen));

            //查找当前记录的偏移
            nIndex = Pub_Res.TxtFile.FindSortRecoder(filePath, AtEntity .lineLen, Pub_Res.TxtFile.PadRightTrim(atEntity.DsorCode, AtEntity .dsorCodeLen),0,AtEntity .dsorCodeLen );

            // Same width rule as Insert: a rebuilt record of any other length is refused and the
            // file is left unchanged.
            int nlen = Pub_Res.TxtFile.GetStringLength(sbRead.ToString());
            if (nlen != AtEntity .lineLen  - 2)
            {
                return false;
            }
            try
            {
                // Any negative index returns false; this covers the -1 (file missing) and -2 (no
                // match) results that Delete also handles.
                if (nIndex >= 0)
                {
                    // The write starts at index times the full line length, so for index 3 it
                    // starts at 3 * lineLen. Only lineLen - 2 units are written, so the last two
                    // units of the line stay as they were.
                    rest = Pub_Res.TxtFile.ChangeFileString(filePath, sbRead.ToString(), nIndex * AtEntity .lineLen, AtEntity .lineLen - 2);
                }
                else
                {
                    return false;
                }
            }
            catch (Exception e)
            {
                throw new Exception(e.ToString());
            }
            return rest;
        }

        /// <summary>
        /// Returns the lines that GetListByForeignKey selects for primaryKey and keyLen, each
        /// parsed with the same offsets and widths as Read; an empty result gives an empty list.
        /// </summary>
        public List<IEntity> GetListByPrimaryKey(string primaryKey, int keyLen)
        {
            List<IEntity> lstAt = new List<IEntity>();
            List<string> lstRead = Pub_Res.TxtFile.GetListByForeignKey(filePath, keyLen, primaryKey);
            foreach (string strRead in lstRead)
             {
                  AtEntity atEntity = new AtEntity ();
                  // Same cutting as Read: byte offsets in Encoding.Default, each field starting
                  // where the previous one ends.
                  byte[] bRead = Encoding.Default.GetBytes(strRead);
                  byte[] dsorCodeByte = new byte[AtEntity .dsorCodeLen ];
                   byte[] outDealCodeByte = new byte[AtEntity .outDealCodeLen ];
                    byte[] inDealCodeByte = new byte[AtEntity .inDealCodeLen ];
                    byte[] inDealNameByte = new byte[AtEntity .inDealNameLen ];
                    byte[] totalByte = new byte[AtEntity .totalLen ];
                    byte[] unSentCountByte = new byte[AtEntity .unSentCountLen ];
                    byte[] pdaUserByte = new byte[AtEntity.pdaUserLen];

                     int dsorCodeOffsetByte = 0;
                    int outDealCodeOffetByte = dsorCodeOffsetByte + AtEntity .dsorCodeLen;
                    int inDealCodeOffsetByte = outDealCodeOffetByte + AtEntity .outDealCodeLen;
                    int inDealNameOffsetByte = inDealCodeOffsetByte + AtEntity .inDealCodeLen;
                    int totalOffsetByte = inDealNameOffsetByte + AtEntity .inDealNameLen;
                    int unSentCountOffsetByte = totalOffsetByte + AtEntity .totalLen;
                    int pdaUserOffsetByte = unSentCountOffsetByte + AtEntity.unSentCountLen;

                    Array.Copy(bRead, dsorCodeOffsetByte, dsorCodeByte, 0, AtEntity .dsorCodeLen );
                    Array.Copy(bRead, outDealCodeOffetByte, outDealCodeByte, 0, AtEntity .outDealCodeLen );
                    Array.Copy(bRead, inDealCodeOffsetByte, inDealCodeByte, 0, AtEntity .inDealCodeLen);
                    Array.Copy(bRead, inDealNameOffsetByte, inDealNameByte, 0, AtEntity .inDealNameLen);
                    Array.Copy(bRead, totalOffsetByte, totalByte, 0, AtEntity .totalLen );
                    Array.Copy(bRead, unSentCountOffsetByte, unSentCountByte, 0, AtEntity .unSentCountLen );
                    Array.Copy(bRead, pdaUserOffsetByte, pdaUserByte, 0, AtEntity.pdaUserLen);

                    atEntity.DsorCode = Encoding.Default.GetString(dsorCodeByte, 0, AtEntity .dsorCodeLen );
                    atEntity.OutDealCode = Encoding.Default.GetString(outDealCodeByte, 0, AtEntity .outDealCodeLen);
                    atEntity.InDealCode = Encoding.Default.GetString(inDealCodeByte, 0, AtEntity .inDealCodeLen);
                    atEntity.InDealName = Encoding.Default.GetString(inDealNameByte, 0, AtEntity .inDealNameLen);
                    atEntity.Total = Convert.ToDouble(Encoding.Default.GetString(totalByte, 0, AtEntity .totalLen));
                    atEntity.UnSentCount = Convert.ToDouble(Encoding.Default.GetString(unSentCountByte, 0, AtEntity .unSentCountLen ));
                    atEntity.PdaUser = Encoding.Default.GetString(pdaUserByte, 0, AtEntity.pdaUserLen);

                lstAt.Add(atEntity);
            }
            return lstAt;
        }
        /// <summary>
        /// Returns the record at a zero-based index, or null when the line there comes back empty.
        /// Parse errors reach the caller as a plain Exception that carries the original exception's
        /// text.
        /// </summary>
        public IEntity GetRecordByIndex(int index)
        {
            string strRead = string.Empty;
            AtEntity atEntity = new AtEntity();
            try
            {
                strRead = Pub_Res.TxtFile.GetRecordByIndex(filePath, AtEntity .lineLen, index);
                if (strRead != string.Empty)
                {
                     byte[] bRead = Encoding.Default.GetBytes(strRead);
                     byte[] dsorCodeByte = new byte[AtEntity .dsorCodeLen ];
                   byte[] outDealCodeByte = new byte[AtEntity .outDealCodeLen ];
                    byte[] inDealCodeByte = new byte[AtEntity .inDealCodeLen ];
                    byte[] inDealNameByte = new byte[AtEntity .inDealNameLen ];
                    byte[] totalByte = new byte[AtEntity .totalLen ];
                    byte[] unSentCountByte = new byte[AtEntity .unSentCountLen ];
                    byte[] pdaUserByte = new byte[AtEntity.pdaUserLen];

                     int dsorCodeOffsetByte = 0;
                    int outDealCodeOffetByte = dsorCodeOffsetByte + AtEntity .dsorCodeLen;
                    int inDealCodeOffsetByte = outDealCodeOffetByte + AtEntity .outDealCodeLen;
                    int inDealNameOffsetByte = inDealCodeOffsetByte + AtEntity .inDealCodeLen;
                    int totalOffsetByte = inDealNameOffsetByte + AtEntity .inDealNameLen;
                    int unSentCountOffsetByte = totalOffsetByte + AtEntity .totalLen;
                    int pdaUserOffsetByte = unSentCountOffsetByte + AtEntity.unSentCountLen;

                    Array.Copy(bRead, dsorCodeOffsetByte, dsorCodeByte, 0, AtEntity .dsorCodeLen );
                    Array.Copy(bRead, outDealCodeOffetByte, outDealCodeByte, 0, AtEntity .outDealCodeLen );
                    Array.Copy(bRead, inDealCodeOffsetByte, inDealCodeByte, 0, AtEntity .inDealCodeLen);
                    Array.Copy(bRead, inDealNameOffsetByte, inDealNameByte, 0, AtEntity .inDealNameLen);
                    Array.Copy(bRead, totalOffsetByte, totalByte, 0, AtEntity .totalLen );
                    Array.Copy(bRead, unSentCountOffsetByte, unSentCountByte, 0, AtEntity .unSentCountLen );
                    Array.Copy(bRead, pdaUserOffsetByte, pdaUserByte, 0, AtEntity.pdaUserLen);

                    atEntity.DsorCode = Encoding.Default.GetString(dsorCodeByte, 0, AtEntity .dsorCodeLen );
                    atEntity.OutDealCode = Encoding.Default.GetString(outDealCodeByte, 0, AtEntity .outDealCodeLen);
                    atEntity.InDealCode = Encoding.Default.GetString(inDealCodeByte, 0, AtEntity .inDealCodeLen);
                    atEntity.InDealName = Encoding.Default.GetString(inDealNameByte, 0, AtEntity .inDealNameLen);
                    atEntity.Total = Convert.ToDouble(Encoding.Default.GetString(totalByte, 0, AtEntity .totalLen));
                    atEntity.UnSentCount = Convert.ToDouble(Encoding.Default.GetString(unSentCountByte, 0, AtEntity .unSentCountLen ));
                    atEntity.PdaUser = Encoding.Default.GetString(pdaUserByte, 0, AtEntity.pdaUserLen);
                }
                else
                {
                    //记录集无数据
                    return null;
                }
                return atEntity;
            }
            catch (Exception e)
            {
                throw new Exception(e.ToString());
            }
        }
        /// <summary>
        /// Record count as reported by GetFileRecoderCount for this file and line length; Read uses
        /// it as its loop bound.
        /// </summary>
        public int GetCount()
        {
            return Pub_Res.TxtFile.GetFileRecoderCount(filePath, AtEntity .lineLen);

        }
        #endregion

    }
}
