/*
 * Keeps detail records in a text file as fixed-width lines of eleven comma-separated fields and
 * maps them to In_detailEntity objects. Writes pad every field to its length constant, so each
 * line fills the same width and record n starts at n * nLen. Reads split a line on commas and copy
 * the eleven parts into an entity. Delete, Update and GetRecordById all locate a record through
 * FindSortRecoder over the first idLen characters. The static path is set by the constructor,
 * which must run before other members.
 */
using System;
using System.Collections;
using System.IO;
using BusinessLogic.Mobile.Entity;
using BusinessLogic.Mobile.Pub_Res;

namespace BusinessLogic.Mobile.DataAccess
{
    /// <summary>
    /// Summary description for In_detailDAL
    /// </summary>
    internal class In_detailDAL
    {

        /// <summary>
        /// Shared by all instances; every constructor call reassigns it.
        /// </summary>
        static string filePath = string.Empty;
        /// <summary>
        /// 类初始化构造函数
        /// </summary>
        public In_detailDAL()
        {
            filePath = TxtFile.GetDirectFileName(@"in_detail.txt");
            
        }

        /// <summary>
        /// 添加一条记录
        /// </summary>
        /// <param name="entity"></param>
        public bool Insert(In_detailEntity entity)
        {
            bool ret = false;
            string szTempString = string.Empty;
            // Ten commas follow the first ten fields, so the line length is the sum of the eleven
            // length constants plus 10. That total must equal nLen - 2, or every insert fails the
            // check below; for example, if the lengths summed to 90, nLen would have to be 102.
            szTempString = TxtFile.PadRightTrim(entity.Id, In_detailEntity.idLen) + ","
                + TxtFile.PadRightTrim(entity.Tran_code, In_detailEntity.tran_codeLen) + ","
                + TxtFile.PadRightTrim(entity.Pro_id, In_detailEntity.pro_idLen) + "," 
                + TxtFile.PadRightTrim(entity.Pro_name, In_detailEntity.pro_nameLen) + "," 
                + TxtFile.PadRightTrim(entity.Amount, In_detailEntity.amountLen) + ","
                + TxtFile.PadRightTrim(entity.In_amount, In_detailEntity.in_amountLen) + ","
                + TxtFile.PadRightTrim(entity.Unit, In_detailEntity.unitLen) + "," 
                + TxtFile.PadRightTrim(entity.Status, In_detailEntity.statusLen) + "," 
                + TxtFile.PadRightTrim(entity.Batch, In_detailEntity.batchLen) + "," 
                + 
                TxtFile.PadRightTrim(entity.Status_chn, In_detailEntity.status_chnLen) + "," ;
            // The last field has no trailing comma, which gives exactly the eleven parts that the
            // readers expect.
            szTempString += TxtFile.PadRightTrim(entity.Cate2_id, In_detailEntity.cate2_idLen);
            
            //返回实际写入的字符长度
            int nLen = TxtFile.GetStringLength(szTempString);
            // A line of the wrong width returns false without touching the file, which keeps every
            // record on the same offset grid.
            if (nLen != (In_detailEntity.nLen-2))
            {
                return false;
            }
            
            try
            {
                //写记录出错会抛出异常
                ret = TxtFile.WriteFileLineData(filePath, szTempString);
            }
            catch (Exception e)
            {
                //将异常信息向上级抛出
                throw new Exception(e.ToString());
            }

            return ret;
        }
        /// <summary>
        /// 删除一条记录
        /// </summary>
        /// <param name="id"></param>
        public bool Delete(string id)
        {
            bool ret = false;

            int index = -1;
            // The id is padded to idLen so it compares equal to the stored padded field. Only the
            // first matching record is removed, unlike InCodeDAL.Delete, which repeats until none
            // remain.
            index = this.FindSortRecoder(TxtFile.PadRightTrim(id, In_detailEntity.idLen), 0, In_detailEntity.idLen);
            try
            {
                if (index >= 0)
                {
                    // Removes the record at the found index, using the same record size that the
                    // search used.
                    ret = TxtFile.DeleteFileRecoder(filePath, index, In_detailEntity.nLen);
                }
                else
                {
                    return false;
                }
            }
            catch (Exception e)
            {
                //将异常信息向上级抛出
                throw new Exception(e.ToString());
            }

            return ret;

        }
        /// <summary>
        /// 更新一条记录
        /// </summary>
        /// <param name="entity"></param>
        public bool Update(In_detailEntity entity)
        {
            bool ret = false;
            int nRecoderIndex = -1;

            string szTempString = string.Empty;
            szTempString = TxtFile.PadRightTrim(entity.Id, In_detailEntity.idLen) + ","
               + TxtFile.PadRightTrim(entity.Tran_code, In_detailEntity.tran_codeLen) + ","
               + TxtFile.PadRightTrim(entity.Pro_id, In_detailEntity.pro_idLen) + ","
               + TxtFile.PadRightTrim(entity.Pro_name, In_detailEntity.pro_nameLen) + ","
               + TxtFile.PadRightTrim(entity.Amount, In_detailEntity.amountLen) + ","
               + TxtFile.PadRightTrim(entity.In_amount, In_detailEntity.in_amountLen) + ","
               + TxtFile.PadRightTrim(entity.Unit, In_detailEntity.unitLen) + ","
               + TxtFile.PadRightTrim(entity.Status, In_detailEntity.statusLen) + ","
               + TxtFile.PadRightTrim(entity.Batch, In_detailEntity.batchLen) + ","
               + TxtFile.PadRightTrim(entity.Status_chn, In_detailEntity.status_chnLen) + ",";
            szTempString += TxtFile.PadRightTrim(entity.Cate2_id, In_detailEntity.cate2_idLen);

            //返回实际写入的字符长度
            int nLen = TxtFile.GetStringLength(szTempString);
            // The record is found by Id alone, so every other field may change. A changed Id would
            // not be found, and the method would return false.
            nRecoderIndex = this.FindSortRecoder(TxtFile.PadRightTrim(entity.Id, In_detailEntity.idLen), 0, In_detailEntity.idLen);

            if (nLen != (In_detailEntity.nLen - 2))
            {
                return false;
            }
            try
            {
                if (nRecoderIndex >=0)
                {
                    // Overwrites nLen - 2 characters starting at the record's first position,
                    // leaving the slot's last two characters as they were.
                    ret = TxtFile.ChangeFileString(filePath, szTempString, nRecoderIndex * In_detailEntity.nLen, In_detailEntity.nLen - 2);
                }
                else
                {
                    return false;
                }
            }

            catch (Exception e)
            {
                //将异常信息向上级抛出
                throw new Exception(e.ToString());
            }
            return ret;
        }

        /// <summary>
        /// 查找指定记录，返回第一次匹配到的记录
        /// </summary>
        /// <param name="szFindString">查找的字符串</param>
        /// <returns>返回查找到的记录索引号，查找不到则返回-1</returns>
        public int FindRecoder(string szFindString)
        {
            int index = -1;
            index = TxtFile.FindRecoder(filePath, In_detailEntity.nLen, szFindString);
            return index;
        }

        /// <summary>
        /// 查找指定记录,查找前面必须排序
        /// </summary>
        /// <param name="szFindString"></param>
        /// <param name="nStarOffset">查找的偏移位置</param>
        /// <param name="nFindLen">查找的字符长度</param>
        /// <returns>返回查找到的记录索引号，查找不到则返回-1</returns>
        public int FindSortRecoder(string szFindString, int nStarOffset, int nFindLen)
        {
            int index = -1;

            // nStarOffset and nFindLen select the column range compared in each line; callers in
            // this class pass 0 and idLen so that the Id field acts as the key.
            index = TxtFile.FindSortRecoder(filePath, In_detailEntity.nLen, szFindString, nStarOffset, nFindLen);
            return index;
        }

        /// <summary>
        /// 读文件所有记录
        /// </summary>
        /// <returns></returns>
        public ArrayList Read()
        {
            // Returns the raw line strings, not entities, and skips empty results, so Count can be
            // below GetCount().
            ArrayList lst = new ArrayList();
            string szTempString = "";
            int nCount = 0;
            nCount = this.GetCount();
            for (int i = 0; i < nCount; i++)
            {
                szTempString = TxtFile.GetRecordByIndex(filePath, In_detailEntity.nLen, i);
                if (szTempString != string.Empty)
                {
                    lst.Add(szTempString);
                }
            }
            return lst;
        }
        /// <summary>
        /// 根据index查询记录并转换成实体对象
        /// </summary>
        /// <param name="index">索引号</param>
        /// <returns>返回查找到的数据，查找不到则返回空</returns>
        public In_detailEntity GetRecordByIndex(int index)
        {
            In_detailEntity entity = new In_detailEntity();
            string szTempString = string.Empty;

            try
            {
                szTempString = TxtFile.GetRecordByIndex(filePath, In_detailEntity.nLen, index);
                if (szTempString != string.Empty)
                {
                    // The line terminator is trimmed first so the last field does not carry it. A
                    // value that itself contains a comma yields more than 11 parts, and the record
                    // is then reported as null, just like a missing one. The parts keep their
                    // padding.
                    string[] stringStruct = szTempString.TrimEnd('\r', '\n').Split(',');
                    if (stringStruct.Length != 11)
                    {
                        return null;
                    }

                    entity.Id = stringStruct[0];
                    entity.Tran_code = stringStruct[1];
                    entity.Pro_id = stringStruct[2];
                    entity.Pro_name = stringStruct[3];
                    entity.Amount = stringStruct[4];
                    entity.In_amount = stringStruct[5];
                    entity.Unit = stringStruct[6];
                    entity.Status = stringStruct[7];
                    entity.Batch = stringStruct[8];
                    entity.Status_chn = stringStruct[9];
                    entity.Cate2_id = stringStruct[10];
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
        /// 根据Id查询记录并转换成实体对象
        /// </summary>
        /// <param name="id">服务Id</param>
        /// <returns>返回查找到的数据，查找不到则返回空</returns>
        public In_detailEntity GetRecordById(string id)
        {
            In_detailEntity entity = new In_detailEntity();
            int nIndex = -1;
            string szTempString = string.Empty;

            try
            {
                // When the id is not found, szTempString stays empty and the method falls through
                // to return null.
                nIndex = this.FindSortRecoder(TxtFile.PadRightTrim(id, In_detailEntity.idLen), 0, In_detailEntity.idLen);
                if (nIndex >= 0)
                {
                    szTempString = TxtFile.GetRecordByIndex(filePath, In_detailEntity.nLen, nIndex);
                }
                if (szTempString != string.Empty)
                {
                    string[] stringStruct = szTempString.TrimEnd('\r', '\n').Split(',');
                    if (stringStruct.Length != 11)
                    {
                        return null;
                    }

                    entity.Id = stringStruct[0];
                    entity.Tran_code = stringStruct[1];
                    entity.Pro_id = stringStruct[2];
                    entity.Pro_name = stringStruct[3];
                    entity.Amount = stringStruct[4];
                    entity.In_amount = stringStruct[5];
                    entity.Unit = stringStruct[6];
                    entity.Status = stringStruct[7];
                    entity.Batch = stringStruct[8];
                    entity.Status_chn = stringStruct[9];
                    entity.Cate2_id = stringStruct[10];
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
        /// <returns></returns>
        public int GetCount()
        {
            int ret = -1;
            // Read uses this value as its loop bound.
            ret = TxtFile.GetFileRecoderCount(filePath, In_detailEntity.nLen);

            return ret;
        }
        /// <summary>
        /// 判断文件是否存在
        /// </summary>
        /// <returns></returns>
        public bool IsExsit()
        {
            bool ret = false;
            try
            {
                // File.Exists returns false instead of throwing for a missing or inaccessible
                // path, so the catch only rewraps unexpected errors.
                if (File.Exists(filePath))
                {
                    ret = true;
                }
                return ret;
            }
            catch (Exception e)
            {
                throw new Exception(e.ToString());
            }
        }

        /// <summary>
        /// Does nothing when the file is absent; the static path stays set, so later calls still
        /// target the same file name.
        /// </summary>
        public void DeleteFile()
        {
            if (File.Exists(filePath))
                File.Delete(filePath);
        }

    }
}
