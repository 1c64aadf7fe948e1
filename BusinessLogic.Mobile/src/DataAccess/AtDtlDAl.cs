/*
 * Reads and writes order-detail records kept as fixed-width lines in a text file, converting
 * between each line and an AtDtlEntity. The constructor sets a static file path that every other
 * method reads, so all instances share the path the most recent constructor set. Read and
 * GetRecordByIndex fetch records by position, and GetListByPrimaryKey fetches them by key; each
 * one slices the line's bytes at cumulative field offsets and parses the two numeric fields.
 * Insert and Update build a line by padding each field to its width, and they reject it unless its
 * length equals the record length minus two. Delete and Update find records through
 * FindSortRecoder.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;

using BusinessLogic.Mobile.Entity;
using BusinessLogic.Mobile.Interface;


namespace BusinessLogic.Mobile.DataAccess
{
    /// <summary>
    /// 运输单明细数据层
    /// </summary>
    public class AtDtlDAl : IDal
    {
        //文件名
        private static string filePath = string.Empty;

        //构造函数 初始化相应的数据
        public AtDtlDAl()
        {
            // The path is static, so each new instance reassigns it and all instances then work on
            // the same file.
            filePath = Pub_Res.TxtFile.GetDirectFileName(@"ScanFiles\at\T-Order-D.txt");
        }
        #region IDal 成员

        /// <summary>
        /// 读取文件数据，并将其填充到List<IEntity>中
        /// </summary>
        /// <returns>List<IEntity>列表</returns>
        public List<IEntity> Read()
        {
            List<IEntity> listAtDtlEntity = new List<IEntity>();
            //从文件读取到结构体数组
            string sRecoder = "";
            int intcount = 0;
            // GetCount gives the number of record positions for this line length, and the loop
            // fetches each one by index; a fetch that returns an empty string is skipped, so the
            // list can be shorter than the count.
            intcount = this.GetCount();
            for (int i = 0; i < intcount; i++)
            {
                sRecoder = Pub_Res.TxtFile.GetRecordByIndex(filePath, AtDtlEntity.lineLen, i);
                if (sRecoder != string.Empty)
                {
                    AtDtlEntity entity = new AtDtlEntity();
                    // Fields are sliced from bytes under Encoding.Default, so field widths are
                    // byte counts: a character that encodes to two bytes takes two positions of
                    // its field.
                    byte[] strbyte = System.Text.Encoding.Default.GetBytes(sRecoder);
                    byte[] dsorCode = new byte[AtDtlEntity.dsorCodeLen];
                    byte[] prodCode = new byte[AtDtlEntity.prodCodeLen];
                    byte[] prodName = new byte[AtDtlEntity.prodNameLen];
                    byte[] total = new byte[AtDtlEntity.totalLen];
                    byte[] unSendCount = new byte[AtDtlEntity.unSendCountLen];

                    // DsorCode is the first field, so it is copied from byte 0.
                    int startIndex = 0;
                    int prodCodeStartIndex = OutEntity.dsorCodeLen;
                    // Each start offset is the previous start plus the previous field's width, so
                    // the fields lie end to end: prodName begins where prodCode ends, total
                    // follows prodName, and unSendCount follows total.
                    int prodNameStartIndex = prodCodeStartIndex + AtDtlEntity.prodCodeLen;
                    int totalStartIndex = prodNameStartIndex + AtDtlEntity.prodNameLen;
                    int unSendCountStartIndex = totalStartIndex + AtDtlEntity.totalLen;
                    Array.Copy(strbyte, startIndex, dsorCode, 0, AtDtlEntity.dsorCodeLen);
                    Array.Copy(strbyte, prodCodeStartIndex, prodCode, 0, AtDtlEntity.prodCodeLen);
                    Array.Copy(strbyte, prodNameStartIndex, prodName, 0, AtDtlEntity.prodNameLen);
                    Array.Copy(strbyte, totalStartIndex, total, 0, AtDtlEntity.totalLen);
                    Array.Copy(strbyte, unSendCountStartIndex, unSendCount, 0, AtDtlEntity.unSendCountLen);

                    entity.DsorCode = Encoding.Default.GetString(dsorCode, 0, AtDtlEntity.dsorCodeLen);
                    entity.ProdCode = Encoding.Default.GetString(prodCode, 0, AtDtlEntity.prodCodeLen);
                    entity.ProdName = Encoding.Default.GetString(prodName, 0, AtDtlEntity.prodNameLen);
                    entity.Total = Convert.ToDouble(Encoding.Default.GetString(total, 0, AtDtlEntity.totalLen));
                    entity.UnSentCount = Convert.ToDouble(Encoding.Default.GetString(unSendCount, 0, AtDtlEntity.unSendCountLen));

                    listAtDtlEntity.Add(entity as IEntity);
                }
            }
            return listAtDtlEntity;
        }


        /// <summary>
        /// 将实体插到文件中
        /// </summary>
        /// <param name="entity">IEntity实体</param>
        /// <returns>bool</returns>
        public bool Insert(IEntity entity)
        {
            bool bResuls = false;
            AtDtlEntity atDtlEntity = (AtDtlEntity)entity;
            StringBuilder sRecoder = new StringBuilder();

            sRecoder.Append(Pub_Res.TxtFile.PadRightTrim(atDtlEntity.DsorCode, AtDtlEntity.dsorCodeLen));
            sRecoder.Append(Pub_Res.TxtFile.PadRightTrim(atDtlEntity.ProdCode, AtDtlEntity.prodCodeLen));
            sRecoder.Append(Pub_Res.TxtFile.PadRightTrim(atDtlEntity.ProdName, AtDtlEntity.prodNameLen));
            sRecoder.Append(Pub_Res.TxtFile.PadRightTrim(atDtlEntity.Total.ToString(), AtDtlEntity.totalLen));
            sRecoder.Append(Pub_Res.TxtFile.PadRightTrim(atDtlEntity.UnSentCount.ToString(), AtDtlEntity.unSendCountLen));
            int intLen = Pub_Res.TxtFile.GetStringLength(sRecoder.ToString());
            // A well-formed record's text is lineLen - 2 long; if the padded fields add up to any
            // other length, false is returned before the file is touched.
            if (intLen != AtDtlEntity.lineLen - 2)
            {
                return false;
            }
            try
            {
                // The write result is returned as it is; an exception from the write is rethrown
                // as a plain Exception whose message is the original's full text, so the original
                // exception type does not reach the caller.
                bResuls = Pub_Res.TxtFile.WriteFileLineData(filePath, sRecoder.ToString());
            }
            catch (Exception E)
            {
                throw new Exception(E.ToString());
            }
            return bResuls;
        }

        /// <summary>
        ///删除对应的记录，可能有多条
        /// </summary>
        /// <param name="primaryKey">选择的主键</param>
        /// <param name="keyLen">主键长度</param>
        /// <returns>删除的记录数</returns>
        public int Delete(string primaryKey, int keyLen)
        {
            int counts = 0;
            bool results = false;
            // The loop keeps searching and deleting until the search returns -2 (or -1 for a
            // missing file). Each pass starts again from the top because deleting shifts the
            // later records.
            int index = -1;

            try
            {
                //查好，有相同的
                while (index != -2)
                {
                    // The search is given start 0 and keyLen, so primaryKey is matched against the
                    // leading part of each record, the same way Update matches its two-field key;
                    // the index it returns is the record position that DeleteFileRecoder takes.
                    index = Pub_Res.TxtFile.FindSortRecoder(filePath, AtDtlEntity.lineLen, primaryKey, 0, keyLen);
                    if (index >= 0)//匹配好了，能执行
                    {
                        results = Pub_Res.TxtFile.DeleteFileRecoder(filePath, index, AtDtlEntity.lineLen);
                        counts = counts + 1;
                    }
                    else if (index == -1)
                    {
                        break;
                    }
                }
            }
            catch (Exception E)
            {
                throw new Exception(E.ToString());
            }
            // If the first search already finds no match, no record is deleted and 0 is returned.
            return counts;
        }


        /// <summary>
        /// 更新文件中的实体数据
        /// </summary>
        /// <param name="entity">要跟新的实体</param>
        /// <returns>true:成功;false:失败</returns>
        public bool Update(IEntity entity)
        {
            // results stays false unless ChangeFileString is reached.
            bool results = false;
            int index = -1;

            //方式一：先删除，再插入，能做到。反正同一时刻只有同一经销商的数据，就是他的，不要求新的放在匹配数据的后面
            //但可能数据大后速度有影响。

            //方式二：从前往后查，查到后直接替换掉文件风格，数据大小不变,其后面的数据不动
            AtDtlEntity atDtlEntity = (AtDtlEntity)entity;
            StringBuilder sRecoder = new StringBuilder();

            // The replacement line is built exactly as in Insert, so it is subject to the same
            // lineLen - 2 length rule.
            sRecoder.Append(Pub_Res.TxtFile.PadRightTrim(atDtlEntity.DsorCode, AtDtlEntity.dsorCodeLen));
            sRecoder.Append(Pub_Res.TxtFile.PadRightTrim(atDtlEntity.ProdCode, AtDtlEntity.prodCodeLen));
            sRecoder.Append(Pub_Res.TxtFile.PadRightTrim(atDtlEntity.ProdName, AtDtlEntity.prodNameLen));
            sRecoder.Append(Pub_Res.TxtFile.PadRightTrim(atDtlEntity.Total.ToString(), AtDtlEntity.totalLen));
            sRecoder.Append(Pub_Res.TxtFile.PadRightTrim(atDtlEntity.UnSentCount.ToString(), AtDtlEntity.unSendCountLen));

            //查找第一条DsorCode and ProdCode 都等的记录。实际应是唯一的，一个进站单只卸一种产品
            index = Pub_Res.TxtFile.FindSortRecoder(filePath, AtDtlEntity.lineLen, Pub_Res.TxtFile.PadRightTrim(atDtlEntity.DsorCode.Trim(), AtDtlEntity.dsorCodeLen)
                + Pub_Res.TxtFile.PadRightTrim(atDtlEntity.ProdCode.Trim(), AtDtlEntity.prodCodeLen), 0, AtDtlEntity.dsorCodeLen + AtDtlEntity.prodCodeLen);
            // The search key above joins the trimmed DsorCode and ProdCode, each padded to its
            // width, and compares dsorCodeLen + prodCodeLen leading positions, so only a record
            // whose first two fields both match is found, and only the first such record is
            // replaced.
            int intLen = Pub_Res.TxtFile.GetStringLength(sRecoder.ToString());
            if (intLen != AtDtlEntity.lineLen - 2)
            {
                return false;
            }

            try
            {
                if (index >= 0)//匹配好了，能执行
                {
                    // The offset is index * lineLen, so record 3 starts at 3 * lineLen; only
                    // lineLen - 2 positions are overwritten, which leaves the last two positions
                    // of the record and every later record where they are.
                    results = Pub_Res.TxtFile.ChangeFileString(filePath, sRecoder.ToString(), index * AtDtlEntity.lineLen, AtDtlEntity.lineLen - 2);
                }
                else
                {
                    // When no record matches, nothing is written and false is returned; Update
                    // never appends a new record.
                    return false;
                }

            }
            catch (Exception E)
            {
                throw new Exception(E.ToString());
            }
            return results;
        }

        /// <summary>
        /// 按主键查询获得IEntity列表
        /// </summary>
        /// <param name="primaryKey">要查询的主键</param>
        /// <param name="keyLen">主键长度</param>
        /// <returns>List<IEntity>列表</returns>
        public List<IEntity> GetListByPrimaryKey(string primaryKey, int keyLen)
        {
            List<IEntity> listAtDtlEntity = new List<IEntity>();
            //从文件读取到结构体数组
            List<string> stringList = Pub_Res.TxtFile.GetListByForeignKey(filePath, keyLen, primaryKey);
            // Each string from GetListByForeignKey is decoded with the same offsets and number
            // parsing as Read, giving one entity per string in the order the strings are returned.
            foreach (string sRecoder in stringList)
            {
                AtDtlEntity entity = new AtDtlEntity();
                byte[] strbyte = System.Text.Encoding.Default.GetBytes(sRecoder);
                byte[] dsorCode = new byte[AtDtlEntity.dsorCodeLen];
                byte[] prodCode = new byte[AtDtlEntity.prodCodeLen];
                byte[] prodName = new byte[AtDtlEntity.prodNameLen];
                byte[] total = new byte[AtDtlEntity.totalLen];
                byte[] unSendCount = new byte[AtDtlEntity.unSendCountLen];

                int startIndex = 0;
                int prodCodeStartIndex = OutEntity.dsorCodeLen;
                int prodNameStartIndex = prodCodeStartIndex + AtDtlEntity.prodCodeLen;
                int totalStartIndex = prodNameStartIndex + AtDtlEntity.prodNameLen;
                int unSendCountStartIndex = totalStartIndex + AtDtlEntity.totalLen;
                Array.Copy(strbyte, startIndex, dsorCode, 0, AtDtlEntity.dsorCodeLen);
                Array.Copy(strbyte, prodCodeStartIndex, prodCode, 0, AtDtlEntity.prodCodeLen);
                Array.Copy(strbyte, prodNameStartIndex, prodName, 0, AtDtlEntity.prodNameLen);
                Array.Copy(strbyte, totalStartIndex, total, 0, AtDtlEntity.totalLen);
                Array.Copy(strbyte, unSendCountStartIndex, unSendCount, 0, AtDtlEntity.unSendCountLen);

                entity.DsorCode = Encoding.Default.GetString(dsorCode, 0, AtDtlEntity.dsorCodeLen);
                entity.ProdCode = Encoding.Default.GetString(prodCode, 0, AtDtlEntity.prodCodeLen);
                entity.ProdName = Encoding.Default.GetString(prodName, 0, AtDtlEntity.prodNameLen);
                entity.Total = Convert.ToDouble(Encoding.Default.GetString(total, 0, AtDtlEntity.totalLen));
                entity.UnSentCount = Convert.ToDouble(Encoding.Default.GetString(unSendCount, 0, AtDtlEntity.unSendCountLen));

                listAtDtlEntity.Add(entity as IEntity);
            }
            return listAtDtlEntity;
        }

        /// <summary>
        /// 根据所在行的下标获取对应的实体数据
        /// </summary>
        /// <param name="index">所在第几行的下标，从0开始</param>
        /// <returns>IEntity实体</returns>
        public IEntity GetRecordByIndex(int index)
        {
            string sRecoder = string.Empty;
            AtDtlEntity entity = new AtDtlEntity();
            try
            {
                // The record length is AtDtlEntity.lineLen, as in Read.
                sRecoder = Pub_Res.TxtFile.GetRecordByIndex(filePath, AtDtlEntity.lineLen, index);

                // An empty fetch result means there is no record at that index, and null is
                // returned; otherwise the line is decoded as in Read.
                if (sRecoder != string.Empty)
                {
                    byte[] strbyte = System.Text.Encoding.Default.GetBytes(sRecoder);
                    byte[] dsorCode = new byte[AtDtlEntity.dsorCodeLen];
                    byte[] prodCode = new byte[AtDtlEntity.prodCodeLen];
                    byte[] prodName = new byte[AtDtlEntity.prodNameLen];
                    byte[] total = new byte[AtDtlEntity.totalLen];
                    byte[] unSendCount = new byte[AtDtlEntity.unSendCountLen];

                    int startIndex = 0;
                    int prodCodeStartIndex = OutEntity.dsorCodeLen;
                    int prodNameStartIndex = prodCodeStartIndex + AtDtlEntity.prodCodeLen;
                    int totalStartIndex = prodNameStartIndex + AtDtlEntity.prodNameLen;
                    int unSendCountStartIndex = totalStartIndex + AtDtlEntity.totalLen;
                    Array.Copy(strbyte, startIndex, dsorCode, 0, AtDtlEntity.dsorCodeLen);
                    Array.Copy(strbyte, prodCodeStartIndex, prodCode, 0, AtDtlEntity.prodCodeLen);
                    Array.Copy(strbyte, prodNameStartIndex, prodName, 0, AtDtlEntity.prodNameLen);
                    Array.Copy(strbyte, totalStartIndex, total, 0, AtDtlEntity.totalLen);
                    Array.Copy(strbyte, unSendCountStartIndex, unSendCount, 0, AtDtlEntity.unSendCountLen);

                    entity.DsorCode = Encoding.Default.GetString(dsorCode, 0, AtDtlEntity.dsorCodeLen);
                    entity.ProdCode = Encoding.Default.GetString(prodCode, 0, AtDtlEntity.prodCodeLen);
                    entity.ProdName = Encoding.Default.GetString(prodName, 0, AtDtlEntity.prodNameLen);
                    entity.Total = Convert.ToDouble(Encoding.Default.GetString(total, 0, AtDtlEntity.totalLen));
                    entity.UnSentCount = Convert.ToDouble(Encoding.Default.GetString(unSendCount, 0, AtDtlEntity.unSendCountLen));
                }
                else
                {
                    return null;
                }

                return entity;
            }
            catch (Exception E)
            {
                // Any failure, including a numeric parse error, is rethrown as a plain Exception
                // that carries the original's text.
                throw new Exception(E.ToString());
            }
        }


        /// <summary>
        /// 获取表中的行数
        /// </summary>
        /// <returns>行数,int类型</returns>
        public int GetCount()
        {
            // The count comes from the file with lineLen as the record size, and Read iterates
            // over exactly this many indexes.
            return Pub_Res.TxtFile.GetFileRecoderCount(filePath, AtDtlEntity.lineLen);
        }
        #endregion
    }
}
