/*
 * Stores and reads incoming-order records as fixed-width lines in one text file, going through the
 * TxtFile helpers for every file access. Each record is five fields laid end to end at byte
 * offsets taken from the InEntity length constants. Insert and Update build a line by padding each
 * field to its width, and the read methods cut the same widths back out in the same order. Record
 * positions are line indexes times lineLen, which ties GetCount, GetRecordByIndex, Update and
 * Delete to that one stride. The file path is a static field set by the constructor, so an
 * instance must be constructed before any method runs.
 */
using System;
using System.Collections.Generic;
using System.Text;
using BusinessLogic.Mobile.Entity;
using BusinessLogic.Mobile.Interface;
using BusinessLogic.Mobile.Pub_Res;

namespace BusinessLogic.Mobile.DataAccess
{
    /// <summary>
    /// Implements IDal over a single file; every instance shares the static path, and no other
    /// state is kept between calls.
    /// </summary>
    internal class InDAL : IDal
    {
        /// <summary>
        /// 文件存放路径
        /// </summary>
        private static string filePath = string.Empty;

        /// <summary>
        /// 文件存放路径
        /// </summary>
        public InDAL()
        {
            // Resolved on each construction; because the field is static, each new instance
            // overwrites it for all instances, always with the same relative name.
            filePath = TxtFile.GetDirectFileName("ScanFiles\\in\\I-Order-M.txt");
        }

        public List<IEntity> Read()
        {
            List<IEntity> list = new List<IEntity>();
            string strBase = "";
            int count = 0;

            count = GetCount();//从源文本中读取总记录数

            for (int i = 0; i < count; i++)
            {
                strBase = TxtFile.GetRecordByIndex(filePath, InEntity.lineLen, i);
                if (strBase != string.Empty)
                {
                    InEntity inEntity = new InEntity();
                    // Slicing works on Encoding.Default bytes, not characters, so the widths are
                    // byte counts; a record whose byte length is shorter than the sum of the
                    // widths makes Array.Copy throw.
                    byte[] _text = System.Text.Encoding.Default.GetBytes(strBase);
                    byte[] dsorCode = new byte[InEntity.dsorCodeLen];
                    byte[] dealCode = new byte[InEntity.dealCodeLen];
                    byte[] total = new byte[InEntity.totalLen];
                    byte[] unreceived = new byte[InEntity.unreceivedLen];
                    byte[] pdaUser = new byte[InEntity.pdaUserLen];

                    int _dsorCodeStart = 0;
                    // Each start is the previous start plus the previous width, e.g. widths 10,
                    // 20, 12 and 12 would give offsets 0, 10, 30, 42 and 54; this order must match
                    // the Append order in Insert and Update.
                    int _dealCodeStart = InEntity.dsorCodeLen;
                    int _totalStart = _dealCodeStart + InEntity.dealCodeLen;
                    int _unreceivedStart = _totalStart + InEntity.totalLen;
                    int _pdaUserStart = _unreceivedStart + InEntity.unreceivedLen;
                    Array.Copy(_text, _dsorCodeStart, dsorCode, 0, InEntity.dsorCodeLen);
                    Array.Copy(_text, _dealCodeStart, dealCode, 0, InEntity.dealCodeLen);
                    Array.Copy(_text, _totalStart, total, 0, InEntity.totalLen);
                    Array.Copy(_text, _unreceivedStart, unreceived, 0, InEntity.unreceivedLen);
                    Array.Copy(_text, _pdaUserStart, pdaUser, 0, InEntity.pdaUserLen);

                    // String fields keep their trailing pad spaces; only Update trims DsorCode
                    // before using it as a key.
                    inEntity.DsorCode = System.Text.Encoding.Default.GetString(dsorCode, 0, InEntity.dsorCodeLen);
                    inEntity.DealCode = System.Text.Encoding.Default.GetString(dealCode, 0, InEntity.dealCodeLen);
                    inEntity.Total = Convert.ToDouble(System.Text.Encoding.Default.GetString(total, 0, InEntity.totalLen));
                    inEntity.Unreceived = Convert.ToDouble(System.Text.Encoding.Default.GetString(unreceived, 0, InEntity.unreceivedLen));
                    inEntity.PdaUser = System.Text.Encoding.Default.GetString(pdaUser, 0, InEntity.pdaUserLen);
                    list.Add(inEntity);
                }
            }

            return list;
        }

        /// <summary>
        /// Serializes the entity as one fixed-width line and appends it. Returns false without
        /// writing if the line is not exactly lineLen - 2 long, otherwise the helper's result. The
        /// cast throws InvalidCastException for any other IEntity type.
        /// </summary>
        public bool Insert(IEntity entity)
        {
            bool status = false;//新增写入文件标志位
            InEntity inEntity = (InEntity)entity;
            StringBuilder strInsert = new StringBuilder();//新增字符串

            //生成新增数据记录
            strInsert.Append(TxtFile.PadRightTrim(inEntity.DsorCode, InEntity.dsorCodeLen));
            strInsert.Append(TxtFile.PadRightTrim(inEntity.DealCode, InEntity.dealCodeLen));
            strInsert.Append(TxtFile.PadRightTrim(inEntity.Total.ToString(), InEntity.totalLen));
            strInsert.Append(TxtFile.PadRightTrim(inEntity.Unreceived.ToString(), InEntity.unreceivedLen));
            strInsert.Append(TxtFile.PadRightTrim(inEntity.PdaUser, InEntity.pdaUserLen));

            int temp = TxtFile.GetStringLength(strInsert.ToString());
            // The body must fill the record slot less two, because every offset elsewhere uses the
            // full lineLen stride; a line of any other length would shift every later record.
            if (temp != (InEntity.lineLen - 2))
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
                // Only the text of the original exception survives, so callers get a plain
                // Exception whatever the original type was.
                throw new Exception(e.ToString());
            }

            return status;
        }

        /// <summary>
        /// Removes every record that matches primaryKey over keyLen characters from position 0, and
        /// returns how many were removed, 0 if none.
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
                // -2 from the finder ends the loop, and so does -1 for a missing file.
                while (ptrNext != -2)
                {
                    ptrNext = TxtFile.FindSortRecoder(filePath, InEntity.lineLen, primaryKey, 0, keyLen);
                    if (ptrNext >= 0)
                    {
                        status = TxtFile.DeleteFileRecoder(filePath, ptrNext, InEntity.lineLen);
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
        /// Overwrites in place the record FindSortRecoder returns for the entity's DsorCode.
        /// Returns false, leaving the file unchanged, when no record matches or the built line has
        /// the wrong length.
        /// </summary>
        public bool Update(IEntity entity)
        {
            bool status = false;//更新标志
            int index = -1;
            InEntity inEntity = (InEntity)entity;
            StringBuilder strInsert = new StringBuilder();//新增字符串

            //生成新增数据记录
            strInsert.Append(TxtFile.PadRightTrim(inEntity.DsorCode, InEntity.dsorCodeLen));
            strInsert.Append(TxtFile.PadRightTrim(inEntity.DealCode, InEntity.dealCodeLen));
            strInsert.Append(TxtFile.PadRightTrim(inEntity.Total.ToString(), InEntity.totalLen));
            strInsert.Append(TxtFile.PadRightTrim(inEntity.Unreceived.ToString(), InEntity.unreceivedLen));
            strInsert.Append(TxtFile.PadRightTrim(inEntity.PdaUser, InEntity.pdaUserLen));

            // Trimming and then re-padding to dsorCodeLen gives the key the same form as the
            // stored field, whatever padding the caller left on DsorCode.
            index = TxtFile.FindSortRecoder(filePath, InEntity.lineLen, TxtFile.PadRightTrim(inEntity.DsorCode.Trim(), InEntity.dsorCodeLen), 0, InEntity.dsorCodeLen);//0表示主键起始位置

            int temp = TxtFile.GetStringLength(strInsert.ToString());
            if (temp != (InEntity.lineLen - 2))
            {
                return false;
            }

            try
            {
                if (index >= 0)
                {
                    // The offset is index times the stride, e.g. index 3 with a lineLen of 50
                    // starts at 150. Only lineLen - 2 characters are replaced, and the rest of the
                    // slot is left as it was.
                    status = TxtFile.ChangeFileString(filePath, strInsert.ToString(), index * InEntity.lineLen, (InEntity.lineLen - 2));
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
        /// Decodes every line that TxtFile.GetListByForeignKey returns, using the same layout as
        /// Read. The helper takes keyLen before the key and is not given lineLen. Unlike Read, no
        /// line is skipped as empty.
        /// </summary>
        public List<IEntity> GetListByPrimaryKey(string primaryKey, int keyLen)
        {
            List<IEntity> list = new List<IEntity>();

            List<string> strBaseList = TxtFile.GetListByForeignKey(filePath, keyLen, primaryKey);

            foreach (string strBase in strBaseList)
            {
                InEntity inEntity = new InEntity();
                byte[] _text = System.Text.Encoding.Default.GetBytes(strBase);
                byte[] dsorCode = new byte[InEntity.dsorCodeLen];
                byte[] dealCode = new byte[InEntity.dealCodeLen];
                byte[] total = new byte[InEntity.totalLen];
                byte[] unreceived = new byte[InEntity.unreceivedLen];
                byte[] pdaUser = new byte[InEntity.pdaUserLen];

                int _dsorCodeStart = 0;
                int _dealCodeStart = InEntity.dsorCodeLen;
                int _totalStart = _dealCodeStart + InEntity.dealCodeLen;
                int _unreceivedStart = _totalStart + InEntity.totalLen;
                int _pdaUserStart = _unreceivedStart + InEntity.unreceivedLen;
                Array.Copy(_text, _dsorCodeStart, dsorCode, 0, InEntity.dsorCodeLen);
                Array.Copy(_text, _dealCodeStart, dealCode, 0, InEntity.dealCodeLen);
                Array.Copy(_text, _totalStart, total, 0, InEntity.totalLen);
                Array.Copy(_text, _unreceivedStart, unreceived, 0, InEntity.unreceivedLen);
                Array.Copy(_text, _pdaUserStart, pdaUser, 0, InEntity.pdaUserLen);

                inEntity.DsorCode = System.Text.Encoding.Default.GetString(dsorCode, 0, InEntity.dsorCodeLen);
                inEntity.DealCode = System.Text.Encoding.Default.GetString(dealCode, 0, InEntity.dealCodeLen);
                inEntity.Total = Convert.ToDouble(System.Text.Encoding.Default.GetString(total, 0, InEntity.totalLen));
                inEntity.Unreceived = Convert.ToDouble(System.Text.Encoding.Default.GetString(unreceived, 0, InEntity.unreceivedLen));
                inEntity.PdaUser = System.Text.Encoding.Default.GetString(pdaUser, 0, InEntity.pdaUserLen);
                list.Add(inEntity);
            }

            return list;
        }

        /// <summary>
        /// Returns the record at a zero-based index, or null when the helper gives back an empty
        /// string; parse errors are rethrown as a plain Exception.
        /// </summary>
        public IEntity GetRecordByIndex(int index)
        {
            string strBase = string.Empty;
            InEntity inEntity = new InEntity();

            try
            {
                strBase = TxtFile.GetRecordByIndex(filePath, InEntity.lineLen, index);
                if (strBase != string.Empty)
                {
                    byte[] _text = System.Text.Encoding.Default.GetBytes(strBase);
                    byte[] dsorCode = new byte[InEntity.dsorCodeLen];
                    byte[] dealCode = new byte[InEntity.dealCodeLen];
                    byte[] total = new byte[InEntity.totalLen];
                    byte[] unreceived = new byte[InEntity.unreceivedLen];
                    byte[] pdaUser = new byte[InEntity.pdaUserLen];

                    int _dsorCodeStart = 0;
                    int _dealCodeStart = InEntity.dsorCodeLen;
                    int _totalStart = _dealCodeStart + InEntity.dealCodeLen;
                    int _unreceivedStart = _totalStart + InEntity.totalLen;
                    int _pdaUserStart = _unreceivedStart + InEntity.unreceivedLen;
                    Array.Copy(_text, _dsorCodeStart, dsorCode, 0, InEntity.dsorCodeLen);
                    Array.Copy(_text, _dealCodeStart, dealCode, 0, InEntity.dealCodeLen);
                    Array.Copy(_text, _totalStart, total, 0, InEntity.totalLen);
                    Array.Copy(_text, _unreceivedStart, unreceived, 0, InEntity.unreceivedLen);
                    Array.Copy(_text, _pdaUserStart, pdaUser, 0, InEntity.pdaUserLen);

                    inEntity.DsorCode = System.Text.Encoding.Default.GetString(dsorCode, 0, InEntity.dsorCodeLen);
                    inEntity.DealCode = System.Text.Encoding.Default.GetString(dealCode, 0, InEntity.dealCodeLen);
                    inEntity.Total = Convert.ToDouble(System.Text.Encoding.Default.GetString(total, 0, InEntity.totalLen));
                    inEntity.Unreceived = Convert.ToDouble(System.Text.Encoding.Default.GetString(unreceived, 0, InEntity.unreceivedLen));
                    inEntity.PdaUser = System.Text.Encoding.Default.GetString(pdaUser, 0, InEntity.pdaUserLen);
                }
                else
                {
                    return null;
                }

                return inEntity;
            }
            catch (Exception e)
            {
                throw new Exception(e.ToString());
            }

        }

        /// <summary>
        /// Record count as the helper derives it from the file and the lineLen stride; Read uses it
        /// as its loop bound.
        /// </summary>
        public int GetCount()
        {
            return TxtFile.GetFileRecoderCount(filePath, InEntity.lineLen);
        }

    }

}
