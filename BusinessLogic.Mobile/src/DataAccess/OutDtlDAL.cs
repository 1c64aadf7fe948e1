/*
 * Keeps outgoing-order detail lines in one fixed-width text file and converts them to and from
 * OutDtlEntity objects through the TxtFile helpers. Each line holds five fields in a fixed order,
 * with widths taken from the OutDtlEntity constants. The writers pad each field to its width and
 * the readers cut the same byte ranges back out, so both sides must list the fields identically.
 * Positions are record indexes times LineLen, a stride shared by counting, reading, updating and
 * deleting. Update finds a record by DsorCode and ProdCode together, while Delete and
 * GetListByPrimaryKey match on whatever key and length the caller passes.
 */
using System;
using System.Text;
using System.Collections.Generic;
using BusinessLogic.Mobile.Pub_Res;
using BusinessLogic.Mobile.Entity;
using BusinessLogic.Mobile.Interface;


namespace BusinessLogic.Mobile.DataAccess
{
    /// <summary>
    /// Public IDal implementation whose only state is the static file path, shared by every
    /// instance.
    /// </summary>
    public class OutDtlDAL : IDal
    {
        /// <summary>
        /// 文件存放路径
        /// </summary>
        private static string filePath = string.Empty;

        /// <summary>
        /// 文件存放路径
        /// </summary>
        public OutDtlDAL()
        {
            // Every construction reassigns the shared static path to the same resolved file.
            filePath = TxtFile.GetDirectFileName("ScanFiles\\ou\\O-Order-D.txt");
        }

        /// <summary>
        /// Builds the full list by index from 0 up to GetCount(). An empty string from the helper
        /// is skipped rather than added. A parse failure propagates out and discards the partial
        /// list.
        /// </summary>
        public List<IEntity> Read()
        {
            List<IEntity> list = new List<IEntity>();
            string strBase = "";
            int count = 0;

            count = GetCount();//从源文本中读取总记录数

            for (int i = 0; i < count; i++)
            {
                strBase = TxtFile.GetRecordByIndex(filePath, OutDtlEntity.LineLen, i);
                if (strBase != string.Empty)
                {
                    OutDtlEntity outDtl = new OutDtlEntity();
                    // Widths are in bytes of Encoding.Default, so a product name whose characters
                    // take more than one byte fills more of its slot than its character count
                    // suggests.
                    byte[] _text = System.Text.Encoding.Default.GetBytes(strBase);
                    byte[] dsorCode = new byte[OutDtlEntity.DsorCodeLen];
                    byte[] prodCode = new byte[OutDtlEntity.ProdCodeLen];
                    byte[] prodName = new byte[OutDtlEntity.ProdNameLen];
                    byte[] total = new byte[OutDtlEntity.TotalLen];
                    byte[] unSendTotal = new byte[OutDtlEntity.UnSendTotalLen];

                    int _dsorCodeStart = 0;
                    // Offsets accumulate: the dsor code starts at 0, then come the product code,
                    // name, total and unsent total, each starting where the previous width ends.
                    int _prodCodeStart = OutDtlEntity.DsorCodeLen;
                    int _prodNameStart = _prodCodeStart + OutDtlEntity.ProdCodeLen;
                    int _totalStart = _prodNameStart + OutDtlEntity.ProdNameLen;
                    int _unSendTotalStart = _totalStart + OutDtlEntity.TotalLen;
                    Array.Copy(_text, _dsorCodeStart, dsorCode, 0, OutDtlEntity.DsorCodeLen);
                    Array.Copy(_text, _prodCodeStart, prodCode, 0, OutDtlEntity.ProdCodeLen);
                    Array.Copy(_text, _prodNameStart, prodName, 0, OutDtlEntity.ProdNameLen);
                    Array.Copy(_text, _totalStart, total, 0, OutDtlEntity.TotalLen);
                    Array.Copy(_text, _unSendTotalStart, unSendTotal, 0, OutDtlEntity.UnSendTotalLen);

                    outDtl.DsorCode = System.Text.Encoding.Default.GetString(dsorCode, 0, OutDtlEntity.DsorCodeLen);
                    outDtl.ProdCode = System.Text.Encoding.Default.GetString(prodCode, 0, OutDtlEntity.ProdCodeLen);
                    // ProdName keeps its trailing pad spaces, as do the other string fields;
                    // nothing here trims them.
                    outDtl.ProdName = System.Text.Encoding.Default.GetString(prodName, 0, OutDtlEntity.ProdNameLen);
                    outDtl.Total = Convert.ToDouble(System.Text.Encoding.Default.GetString(total, 0, OutDtlEntity.TotalLen));
                    outDtl.UnSendTotal = Convert.ToDouble(System.Text.Encoding.Default.GetString(unSendTotal, 0, OutDtlEntity.UnSendTotalLen));

                    list.Add(outDtl);
                }
            }

            return list;
        }

        /// <summary>
        /// Appends one new detail line, built in the same field order the readers cut. Nothing is
        /// written unless its length is exactly LineLen - 2. No check is made for an existing
        /// record with the same keys, so a duplicate line can be appended.
        /// </summary>
        public bool Insert(IEntity entity)
        {
            bool status = false;//新增写入文件标志位
            OutDtlEntity outDtl = (OutDtlEntity)entity;
            StringBuilder strInsert = new StringBuilder();//新增字符串

            //生成新增数据记录
            strInsert.Append(TxtFile.PadRightTrim(outDtl.DsorCode, OutDtlEntity.DsorCodeLen));
            strInsert.Append(TxtFile.PadRightTrim(outDtl.ProdCode, OutDtlEntity.ProdCodeLen));
            strInsert.Append(TxtFile.PadRightTrim(outDtl.ProdName, OutDtlEntity.ProdNameLen));
            strInsert.Append(TxtFile.PadRightTrim(outDtl.Total.ToString(), OutDtlEntity.TotalLen));
            strInsert.Append(TxtFile.PadRightTrim(outDtl.UnSendTotal.ToString(), OutDtlEntity.UnSendTotalLen));

            int temp = TxtFile.GetStringLength(strInsert.ToString());
            // The length check runs after the line is built and before any file access, so a false
            // from here means the file was not touched.
            if (temp != (OutDtlEntity.LineLen - 2))
            {
                return false;
            }

            try
            {
                //追加插入到数据文件末尾。
                status = TxtFile.WriteFileLineData(filePath, strInsert.ToString());
            }
            catch (Exception e)
            {
                throw new Exception(e.ToString());
            }

            return status;
        }

        /// <summary>
        /// Deletes all records matching primaryKey over its first keyLen characters from position
        /// 0, and returns the number deleted. A key as wide as DsorCodeLen removes every line
        /// sharing that DsorCode.
        /// </summary>
        public int Delete(string primaryKey, int keyLen)
        {
            //计数器
            int itemCount = 0;
            bool status = false;
            //Delete 后的下一条记录                
            int ptrNext = -1;
            try
            {
                // The search restarts from the top after each delete because removing a record
                // shifts the positions of the ones after it; the loop ends when the finder
                // returns -2, or -1 for a missing file.
                while (ptrNext != -2)
                {
                    ptrNext = TxtFile.FindSortRecoder(filePath, OutDtlEntity.LineLen, primaryKey, 0, keyLen);
                    if (ptrNext >= 0)
                    {
                        // The count goes up for each found index; DeleteFileRecoder's return value
                        // does not affect it.
                        status = TxtFile.DeleteFileRecoder(filePath, ptrNext, OutDtlEntity.LineLen);
                        itemCount++;
                    }
                    else if (ptrNext == -1)
                    {
                        break;
                    }
                }
            }
            catch (Exception e)
            {
                throw new Exception(e.ToString());
            }

            return itemCount;
        }

        /// <summary>
        /// Rewrites the record whose DsorCode and ProdCode both match the entity. Returns false if
        /// none is found or the built line has the wrong length.
        /// </summary>
        public bool Update(IEntity entity)
        {
            bool status = false;//更新标志
            int index = -1;
            OutDtlEntity outDtl = (OutDtlEntity)entity;
            StringBuilder strInsert = new StringBuilder();//新增字符串

            //生成新增数据记录
            strInsert.Append(TxtFile.PadRightTrim(outDtl.DsorCode, OutDtlEntity.DsorCodeLen));
            strInsert.Append(TxtFile.PadRightTrim(outDtl.ProdCode, OutDtlEntity.ProdCodeLen));
            strInsert.Append(TxtFile.PadRightTrim(outDtl.ProdName, OutDtlEntity.ProdNameLen));
            strInsert.Append(TxtFile.PadRightTrim(outDtl.Total.ToString(), OutDtlEntity.TotalLen));
            strInsert.Append(TxtFile.PadRightTrim(outDtl.UnSendTotal.ToString(), OutDtlEntity.UnSendTotalLen));

            // The search key is the two key fields, each trimmed, re-padded to its width and then
            // joined, and it is matched from offset 0 over both widths. For example, widths of 10
            // and 20 give a 30-character key, so a line matches only when both its codes match.
            index = TxtFile.FindSortRecoder(filePath, OutDtlEntity.LineLen, TxtFile.PadRightTrim(outDtl.DsorCode.Trim(), OutDtlEntity.DsorCodeLen) + TxtFile.PadRightTrim(outDtl.ProdCode.Trim(), OutDtlEntity.ProdCodeLen), 0, OutDtlEntity.DsorCodeLen + OutDtlEntity.ProdCodeLen);//0表示主键起始位置

            int temp = TxtFile.GetStringLength(strInsert.ToString());
            if (temp != (OutDtlEntity.LineLen - 2))
            {
                return false;
            }

            try
            {
                if (index >= 0)
                {
                    // Writes LineLen - 2 characters starting at index times LineLen, e.g. index 2
                    // with a LineLen of 80 starts at 160.
                    status = TxtFile.ChangeFileString(filePath, strInsert.ToString(), index * OutDtlEntity.LineLen, (OutDtlEntity.LineLen - 2));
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


            return status;

        }

        /// <summary>
        /// Parses, with the Read layout, each line the helper returns for primaryKey and keyLen. An
        /// empty helper result gives an empty list, and unlike Read no line is skipped as empty.
        /// </summary>
        public List<IEntity> GetListByPrimaryKey(string primaryKey, int keyLen)
        {
            List<IEntity> list = new List<IEntity>();

            List<string> strBaseList = TxtFile.GetListByForeignKey(filePath, keyLen, primaryKey);

            foreach (string strBase in strBaseList)
            {
                OutDtlEntity outDtl = new OutDtlEntity();
                byte[] _text = System.Text.Encoding.Default.GetBytes(strBase);
                byte[] dsorCode = new byte[OutDtlEntity.DsorCodeLen];
                byte[] prodCode = new byte[OutDtlEntity.ProdCodeLen];
                byte[] prodName = new byte[OutDtlEntity.ProdNameLen];
                byte[] total = new byte[OutDtlEntity.TotalLen];
                byte[] unSendTotal = new byte[OutDtlEntity.UnSendTotalLen];

                int _dsorCodeStart = 0;
                int _prodCodeStart = OutDtlEntity.DsorCodeLen;
                int _prodNameStart = _prodCodeStart + OutDtlEntity.ProdCodeLen;
                int _totalStart = _prodNameStart + OutDtlEntity.ProdNameLen;
                int _unSendTotalStart = _totalStart + OutDtlEntity.TotalLen;
                Array.Copy(_text, _dsorCodeStart, dsorCode, 0, OutDtlEntity.DsorCodeLen);
                Array.Copy(_text, _prodCodeStart, prodCode, 0, OutDtlEntity.ProdCodeLen);
                Array.Copy(_text, _prodNameStart, prodName, 0, OutDtlEntity.ProdNameLen);
                Array.Copy(_text, _totalStart, total, 0, OutDtlEntity.TotalLen);
                Array.Copy(_text, _unSendTotalStart, unSendTotal, 0, OutDtlEntity.UnSendTotalLen);

                outDtl.DsorCode = System.Text.Encoding.Default.GetString(dsorCode, 0, OutDtlEntity.DsorCodeLen);
                outDtl.ProdCode = System.Text.Encoding.Default.GetString(prodCode, 0, OutDtlEntity.ProdCodeLen);
                outDtl.ProdName = System.Text.Encoding.Default.GetString(prodName, 0, OutDtlEntity.ProdNameLen);
                outDtl.Total = Convert.ToDouble(System.Text.Encoding.Default.GetString(total, 0, OutDtlEntity.TotalLen));
                outDtl.UnSendTotal = Convert.ToDouble(System.Text.Encoding.Default.GetString(unSendTotal, 0, OutDtlEntity.UnSendTotalLen));

                list.Add(outDtl);
            }

            return list;
        }

        /// <summary>
        /// Parses the record at a zero-based index. An empty string from the helper yields null,
        /// and the entity created up front is then dropped.
        /// </summary>
        public IEntity GetRecordByIndex(int index)
        {
            OutDtlEntity outDtl = new OutDtlEntity();
            string strBase = string.Empty;

            try
            {
                strBase = TxtFile.GetRecordByIndex(filePath, OutDtlEntity.LineLen, index);
                if (strBase != string.Empty)
                {
                    //默认一行代表一条记录
                    byte[] _text = System.Text.Encoding.Default.GetBytes(strBase);
                    byte[] dsorCode = new byte[OutDtlEntity.DsorCodeLen];
                    byte[] prodCode = new byte[OutDtlEntity.ProdCodeLen];
                    byte[] prodName = new byte[OutDtlEntity.ProdNameLen];
                    byte[] total = new byte[OutDtlEntity.TotalLen];
                    byte[] unSendTotal = new byte[OutDtlEntity.UnSendTotalLen];

                    int _dsorCodeStart = 0;
                    int _prodCodeStart = OutDtlEntity.DsorCodeLen;
                    int _prodNameStart = _prodCodeStart + OutDtlEntity.ProdCodeLen;
                    int _totalStart = _prodNameStart + OutDtlEntity.ProdNameLen;
                    int _unSendTotalStart = _totalStart + OutDtlEntity.TotalLen;
                    Array.Copy(_text, _dsorCodeStart, dsorCode, 0, OutDtlEntity.DsorCodeLen);
                    Array.Copy(_text, _prodCodeStart, prodCode, 0, OutDtlEntity.ProdCodeLen);
                    Array.Copy(_text, _prodNameStart, prodName, 0, OutDtlEntity.ProdNameLen);
                    Array.Copy(_text, _totalStart, total, 0, OutDtlEntity.TotalLen);
                    Array.Copy(_text, _unSendTotalStart, unSendTotal, 0, OutDtlEntity.UnSendTotalLen);

                    outDtl.DsorCode = System.Text.Encoding.Default.GetString(dsorCode, 0, OutDtlEntity.DsorCodeLen);
                    outDtl.ProdCode = System.Text.Encoding.Default.GetString(prodCode, 0, OutDtlEntity.ProdCodeLen);
                    outDtl.ProdName = System.Text.Encoding.Default.GetString(prodName, 0, OutDtlEntity.ProdNameLen);
                    outDtl.Total = Convert.ToDouble(System.Text.Encoding.Default.GetString(total, 0, OutDtlEntity.TotalLen));
                    outDtl.UnSendTotal = Convert.ToDouble(System.Text.Encoding.Default.GetString(unSendTotal, 0, OutDtlEntity.UnSendTotalLen));

                }
                else
                {
                    return null;
                }

                return outDtl;
            }
            catch (Exception e)
            {
                // Rethrown as a plain Exception carrying the original's text, so a FormatException
                // or ArgumentException from parsing can't be caught by its type.
                throw new Exception(e.ToString());
            }

        }

        /// <summary>
        /// Count derived by the helper from the file using LineLen, the stride that every
        /// index-based method here assumes.
        /// </summary>
        public int GetCount()
        {
            return TxtFile.GetFileRecoderCount(filePath, OutDtlEntity.LineLen);
        }

    }

}
