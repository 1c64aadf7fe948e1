/*
 * Keeps RtDtlEntity records as fixed-width lines in a text file and maps between those lines and
 * entity objects through the TxtFile helpers. The constructor sets the file path that every method
 * uses. Read, GetListByPrimaryKey and GetRecordByIndex each cut a line into five fields at the
 * same byte offsets. Insert and Update build a line from the entity's fields and reject it unless
 * its length is LineLen - 2, while Update and Delete locate lines with TxtFile.FindSortRecoder.
 * Errors caught in Insert, Delete, Update and GetRecordByIndex are rethrown as plain Exception
 * carrying the original's text.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using BusinessLogic.Mobile.Interface;
using BusinessLogic.Mobile.Pub_Res;
using BusinessLogic.Mobile.Entity;

namespace BusinessLogic.Mobile.DataAccess
{
    /// <summary>
    /// 采购申请单明细数据访问类
    /// </summary>
    class RtDtlDAL:IDal
    {
        /// <summary>
        /// This field is static, so all instances share it and it holds the path set by the last
        /// constructor; the methods rely on a constructor having run first.
        /// </summary>
        private static string filePath = string.Empty;
        /// <summary>
        /// 构造函数
        /// </summary>
        public RtDtlDAL()
        {
            filePath = TxtFile.GetDirectFileName("ScanFiles\\rt\\R-Order-D.txt");
        }
        /// <summary>
        /// 读取数据，并将数据存储到实体Entity中
        /// </summary>
        /// <returns>状态+数据</returns>
        public List<IEntity> Read()
        {
            List<IEntity> entityList = new List<IEntity>();
            string record = "";
            int count = 0;
            count = GetCount();
            for (int i = 0; i < count; i++)
            {
                record = TxtFile.GetRecordByIndex(filePath, RtDtlEntity.LineLen, i);
                if (record != string.Empty)
                {
                    RtDtlEntity rtDtl = new RtDtlEntity();
                    // Fields are sliced by byte count under Encoding.Default, so a character that
                    // takes two bytes in that code page uses two positions of its field.
                    byte[] recordByte = Encoding.Default.GetBytes(record);
                    byte[] p_ord_code = new byte[RtDtlEntity.DsorCodeLen];
                    byte[] prod_code = new byte[RtDtlEntity.ProdCodeLen];
                    byte[] prod_name = new byte[RtDtlEntity.ProdNameLen];
                    byte[] total = new byte[RtDtlEntity.TotalLen];
                    byte[] unrt_count = new byte[RtDtlEntity.UnRtCountLen];
                    int ps = 0;
                    // Offsets are running sums of field widths: with widths 10, 20, 40, 10 and 10
                    // the fields start at 0, 10, 30, 70 and 80. ps1 takes its value from
                    // OutEntity.dsorCodeLen.
                    int ps1 = OutEntity.dsorCodeLen;
                    int ps2 = ps1 + RtDtlEntity.ProdCodeLen;
                    int ps3 = ps2 + RtDtlEntity.ProdNameLen;
                    int ps4 = ps3 + RtDtlEntity.TotalLen;
                    Array.Copy(recordByte, ps, p_ord_code, 0, RtDtlEntity.DsorCodeLen);
                    Array.Copy(recordByte, ps1, prod_code, 0, RtDtlEntity.ProdCodeLen);
                    Array.Copy(recordByte, ps2, prod_name, 0, RtDtlEntity.ProdNameLen);
                    Array.Copy(recordByte, ps3, total, 0, RtDtlEntity.TotalLen);
                    Array.Copy(recordByte, ps4, unrt_count, 0, RtDtlEntity.UnRtCountLen);
                    rtDtl.DsorCode = Encoding.Default.GetString(p_ord_code, 0, RtDtlEntity.DsorCodeLen);
                    rtDtl.ProdCode = Encoding.Default.GetString(prod_code, 0, RtDtlEntity.ProdCodeLen);
                    rtDtl.ProdName = Encoding.Default.GetString(prod_name, 0, RtDtlEntity.ProdNameLen);
                    rtDtl.Total = Convert.ToDouble(Encoding.Default.GetString(total, 0, RtDtlEntity.TotalLen));
                    rtDtl.UnRtCount = Convert.ToDouble(Encoding.Default.GetString(unrt_count, 0, RtDtlEntity.UnRtCountLen));
                    entityList.Add(rtDtl);
                }
            }
            return entityList;
        }
        /// <summary>
        /// 插入数据
        /// </summary>
        /// <param name="entity"></param>
        /// <returns></returns>
        public bool Insert(IEntity entity)
        {
            bool ret = false;
            StringBuilder strRecord = new StringBuilder();
            // Any IEntity other than RtDtlEntity throws InvalidCastException here, before anything
            // is written.
            RtDtlEntity rtDtl = (RtDtlEntity)entity;
            // 订单编号
            strRecord.Append(TxtFile.PadRightTrim(rtDtl.DsorCode, RtDtlEntity.DsorCodeLen));
            // 产品编码
            strRecord.Append(TxtFile.PadRightTrim(rtDtl.ProdCode, RtDtlEntity.ProdCodeLen));
            // 产品名称
            strRecord.Append(TxtFile.PadRightTrim(rtDtl.ProdName, RtDtlEntity.ProdNameLen));
            // 订单总数
            strRecord.Append(TxtFile.PadRightTrim(rtDtl.Total.ToString(), RtDtlEntity.TotalLen));
            // 未出库数
            strRecord.Append(TxtFile.PadRightTrim(rtDtl.UnRtCount.ToString(), RtDtlEntity.UnRtCountLen));
            // The five padded fields must add up to LineLen - 2, as measured by GetStringLength.
            // Each line occupies LineLen positions, and the two positions left over hold no field
            // data. Any other length returns false without writing.
            int i = TxtFile.GetStringLength(strRecord.ToString());
            if (i != RtDtlEntity.LineLen - 2)
            {
                return false;
            }
            try
            {
                ret = TxtFile.WriteFileLineData(filePath, strRecord.ToString());
            }
            catch (Exception ex)
            {
                // Rethrowing as plain Exception with ex.ToString() keeps the original message and
                // stack text but loses the exception type, so callers can only catch Exception.
                throw new Exception(ex.ToString());
            }
            return ret;
        }
        /// <summary>
        /// 删除记录
        /// </summary>
        /// <param name="primaryKey">主键</param>
        /// <param name="keyLen">主键长度</param>
        /// <returns>返回删除行数</returns>
        public int Delete(string primaryKey,int keyLen)
        {
            int lines = 0;
            bool ret = false;
            int index = -1;
            try
            {
                // Each pass asks FindSortRecoder for a line matching primaryKey over keyLen
                // positions from column 0, then deletes and counts it, so duplicates are removed
                // one at a time and three matching lines return 3. The loop ends when the search
                // returns -1 or -2.
                while (index != -2)
                {
                    index = TxtFile.FindSortRecoder(filePath, RtDtlEntity.LineLen, primaryKey, 0, keyLen);
                    if (index >= 0)
                    {
                        ret = TxtFile.DeleteFileRecoder(filePath, index, RtDtlEntity.LineLen);
                        lines++;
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
            return lines;
        }
        /// <summary>
        /// 更新
        /// </summary>
        /// <param name="entity">实体</param>
        /// <returns>返回状态</returns>
        public bool Update(IEntity entity)
        {
            bool ret = false;
            RtDtlEntity rtDtl = (RtDtlEntity)entity;
            StringBuilder strRecord = new StringBuilder();
            // 订单编号
            strRecord.Append(TxtFile.PadRightTrim(rtDtl.DsorCode, RtDtlEntity.DsorCodeLen));
            // 产品编码
            strRecord.Append(TxtFile.PadRightTrim(rtDtl.ProdCode, RtDtlEntity.ProdCodeLen));
            // 产品名称
            strRecord.Append(TxtFile.PadRightTrim(rtDtl.ProdName, RtDtlEntity.ProdNameLen));
            // 订单总数
            strRecord.Append(TxtFile.PadRightTrim(rtDtl.Total.ToString(), RtDtlEntity.TotalLen));
            // 未入库数
            strRecord.Append(TxtFile.PadRightTrim(rtDtl.UnRtCount.ToString(), RtDtlEntity.UnRtCountLen));
            int index = -1;
            StringBuilder searchKey = new StringBuilder();
            // The lookup key is the padded order code followed by the padded product code,
            // compared over their combined width from column 0, so a line matches only when both
            // fields match.
            searchKey.Append(TxtFile.PadRightTrim(rtDtl.DsorCode, RtDtlEntity.DsorCodeLen));
            searchKey.Append(TxtFile.PadRightTrim(rtDtl.ProdCode, RtDtlEntity.ProdCodeLen));
            index = TxtFile.FindSortRecoder(filePath, RtDtlEntity.LineLen,searchKey.ToString(), 0,
                        RtDtlEntity.DsorCodeLen + RtDtlEntity.ProdCodeLen);
            // The length check runs after the search. A line of the wrong length, or a key with no
            // match (index below 0), returns false and leaves the file unchanged.
            int i = TxtFile.GetStringLength(strRecord.ToString());
            if (i != RtDtlEntity.LineLen - 2)
            {
                return false;
            }
            try
            {
                if (index >= 0)
                {
                    // Overwrites LineLen - 2 positions starting at index * LineLen: with LineLen
                    // 102, the line at index 3 is rewritten from offset 306 and its last two
                    // positions stay as they were.
                    ret = TxtFile.ChangeFileString(filePath, strRecord.ToString(), index * RtDtlEntity.LineLen, RtDtlEntity.LineLen - 2);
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
            return ret;
        }
        /// <summary>
        /// 根据主键获取所有记录
        /// </summary>
        /// <param name="primaryKey">主键</param>
        /// <param name="keyLen">主键长度</param>
        /// <returns>返回 IEntity</returns>
        public List<IEntity> GetListByPrimaryKey(string primaryKey,int keyLen)
        {
            List<IEntity> entityList = new List<IEntity>();
            // Matching lines come from TxtFile.GetListByForeignKey using keyLen and primaryKey.
            // Unlike Read, this loop parses each entry without checking for empty strings.
            List<string> recordList = TxtFile.GetListByForeignKey(filePath,keyLen,primaryKey);
            foreach (string str in recordList)
            {
                RtDtlEntity rtDtl = new RtDtlEntity();
                byte[] recordByte = Encoding.Default.GetBytes(str);
                byte[] p_ord_code = new byte[RtDtlEntity.DsorCodeLen];
                byte[] prod_code = new byte[RtDtlEntity.ProdCodeLen];
                byte[] prod_name = new byte[RtDtlEntity.ProdNameLen];
                byte[] total = new byte[RtDtlEntity.TotalLen];
                byte[] unrt_count = new byte[RtDtlEntity.UnRtCountLen];
                int ps = 0;
                int ps1 = OutEntity.dsorCodeLen;
                int ps2 = ps1 + RtDtlEntity.ProdCodeLen;
                int ps3 = ps2 + RtDtlEntity.ProdNameLen;
                int ps4 = ps3 + RtDtlEntity.TotalLen;
                Array.Copy(recordByte, ps, p_ord_code, 0, RtDtlEntity.DsorCodeLen);
                Array.Copy(recordByte, ps1, prod_code, 0, RtDtlEntity.ProdCodeLen);
                Array.Copy(recordByte, ps2, prod_name, 0, RtDtlEntity.ProdNameLen);
                Array.Copy(recordByte, ps3, total, 0, RtDtlEntity.TotalLen);
                Array.Copy(recordByte, ps4, unrt_count, 0, RtDtlEntity.UnRtCountLen);
                rtDtl.DsorCode = Encoding.Default.GetString(p_ord_code, 0, RtDtlEntity.DsorCodeLen);
                rtDtl.ProdCode = Encoding.Default.GetString(prod_code, 0, RtDtlEntity.ProdCodeLen);
                rtDtl.ProdName = Encoding.Default.GetString(prod_name, 0, RtDtlEntity.ProdNameLen);
                rtDtl.Total = Convert.ToDouble(Encoding.Default.GetString(total, 0, RtDtlEntity.TotalLen));
                rtDtl.UnRtCount = Convert.ToDouble(Encoding.Default.GetString(unrt_count, 0, RtDtlEntity.UnRtCountLen));
                entityList.Add(rtDtl);
            }
            return entityList;
        }
        /// <summary>
        /// 获取指定索引的行记录
        /// </summary>
        /// <param name="index">索引参数</param>
        /// <returns>返回 IEntity</returns>
        public IEntity GetRecordByIndex(int index)
        {
            // Returns null when TxtFile.GetRecordByIndex gives an empty string, and otherwise a
            // fully parsed entity; read and parse errors are rethrown as plain Exception.
            RtDtlEntity rtDtl = new RtDtlEntity();
            string record = string.Empty;
            try
            {
                record = TxtFile.GetRecordByIndex(filePath, RtDtlEntity.LineLen, index);
                if (record != string.Empty)
                {
                    byte[] recordByte = Encoding.Default.GetBytes(record);
                    byte[] p_ord_code = new byte[RtDtlEntity.DsorCodeLen];
                    byte[] prod_code = new byte[RtDtlEntity.ProdCodeLen];
                    byte[] prod_name = new byte[RtDtlEntity.ProdNameLen];
                    byte[] total = new byte[RtDtlEntity.TotalLen];
                    byte[] unrt_count = new byte[RtDtlEntity.UnRtCountLen];
                    int ps = 0;
                    int ps1 = OutEntity.dsorCodeLen;
                    int ps2 = ps1 + RtDtlEntity.ProdCodeLen;
                    int ps3 = ps2 + RtDtlEntity.ProdNameLen;
                    int ps4 = ps3 + RtDtlEntity.TotalLen;
                    Array.Copy(recordByte, ps, p_ord_code, 0, RtDtlEntity.DsorCodeLen);
                    Array.Copy(recordByte, ps1, prod_code, 0, RtDtlEntity.ProdCodeLen);
                    Array.Copy(recordByte, ps2, prod_name, 0, RtDtlEntity.ProdNameLen);
                    Array.Copy(recordByte, ps3, total, 0, RtDtlEntity.TotalLen);
                    Array.Copy(recordByte, ps4, unrt_count, 0, RtDtlEntity.UnRtCountLen);
                    rtDtl.DsorCode = Encoding.Default.GetString(p_ord_code, 0, RtDtlEntity.DsorCodeLen);
                    rtDtl.ProdCode = Encoding.Default.GetString(prod_code, 0, RtDtlEntity.ProdCodeLen);
                    rtDtl.ProdName = Encoding.Default.GetString(prod_name, 0, RtDtlEntity.ProdNameLen);
                    rtDtl.Total = Convert.ToDouble(Encoding.Default.GetString(total, 0, RtDtlEntity.TotalLen));
                    rtDtl.UnRtCount = Convert.ToDouble(Encoding.Default.GetString(unrt_count, 0, RtDtlEntity.UnRtCountLen));
                }
                else
                {
                    return null;
                }
                return rtDtl;
            }
            catch (Exception ex)
            {
                throw new Exception(ex.ToString());
            }
        }
        /// <summary>
        /// 获取数据总数
        /// </summary>
        /// <returns>返回数据总数</returns>
        public int GetCount()
        {
            // The count comes from TxtFile.GetFileRecoderCount, with LineLen as the width of one
            // line, and Read uses it as its loop bound.
            return TxtFile.GetFileRecoderCount(filePath, RtDtlEntity.LineLen);
        }
    }
}
