/*
 * Stores detail rows as fixed-width lines in a text file under ScanFiles\in, converting each line
 * to and from an InDtlEntity with seven fields: DsorCode, ProdCode, ProdName, Total, Lost, Loss
 * and State. Reading turns a line into bytes with Encoding.Default, slices each field at running
 * byte offsets, and parses the numeric fields. Insert and Update build the same layout by padding
 * each value to its width, and refuse a record whose measured length is not lineLen minus the two
 * line-terminator characters. Delete and Update find rows by matching a key prefix at the start of
 * a line, while Read walks rows by index up to GetCount. Every file operation goes through TxtFile
 * using the static filePath, which is empty until the constructor runs.
 */
using System;
using System.Collections.Generic;
using System.Text;
using BusinessLogic.Mobile.Pub_Res;
using BusinessLogic.Mobile.Entity;
using BusinessLogic.Mobile.Interface;


namespace BusinessLogic.Mobile.DataAccess
{
    /// <summary>
    /// 退货检验单明细表数据库操作类
    /// I-Order-D.txt
    /// TYPE  L30	作要单号
    /// ITEM  C20  产品码
    /// Name1 C50  品名
    /// TOTAL C8   应数量
    /// LOST  C8	 合格量
    /// State C1   标志
    /// </summary>

    class InDtlDAL:IDal
    {
       
        /// <summary>
        /// 退货检验单明细文件名称
        /// </summary>
        private static string filePath = String.Empty;

        public InDtlDAL()
        {
            // filePath is static, so each new InDtlDAL resolves the relative path again and
            // overwrites the value that every instance shares.
            filePath=TxtFile.GetDirectFileName("ScanFiles\\in\\I-Order-D.txt");
        }

        /// <summary>
        /// 读取文件
        /// </summary>
        /// <returns>类型集合</returns>
        public List<IEntity> Read()
        {
            // The list stays empty when GetCount returns 0 or every line reads back as an empty
            // string.
            List<IEntity> entityList = new List<IEntity>();
            string str = "";
            int count = 0;


            // The count is taken once, so the loop reads only the lines that existed when it
            // started.
            count = GetCount();    //取文件总行数
            for (int i = 0; i < count; i++)
            {
               // Each call fetches one line by its index, using lineLen as the stride, and an
               // empty result is skipped rather than added.
               str=TxtFile.GetRecordByIndex(filePath,  InDtlEntity.lineLen, i);  //取第i行数据
               if (str != String.Empty)
               {
                   //加载实体类
                   InDtlEntity entity = new InDtlEntity();
                   // Field widths are byte counts, so the line is sliced as bytes. A multi-byte
                   // character in a product name takes more than one byte, and slicing the string
                   // by character index would shift every later field.
                   byte[] allBytes = Encoding.Default.GetBytes(str);
                   byte[] dsorCodeBytes = new byte[InDtlEntity.dsorCodeLen];
                   byte[] progCodeBytes = new byte[InDtlEntity.prodCodeLen];
                   byte[] prodNameBytes = new byte[InDtlEntity.prodNameLen];
                   byte[] TotalBytes = new byte[InDtlEntity.totalLen];
                   byte[] LostBytes = new byte[InDtlEntity.lostLen];
                   byte[] LossBytes = new byte[InDtlEntity.lossLen];
                   byte[] stateBytes = new byte[InDtlEntity.stateLen];

                   // Each offset is the running sum of the widths before it. Go by the Array.Copy
                   // that uses each variable, not by its name: prodNameIndex is where the product
                   // code starts and totalIndex is where the name starts. With widths of 30 and
                   // 20, the name would start at byte 50. The second field's start comes from
                   // InEntity.dsorCodeLen.
                   int progCodeIndex = 0;
                   int prodNameIndex = InEntity.dsorCodeLen;
                   int totalIndex = prodNameIndex + InDtlEntity.prodCodeLen;
                   int lossIndex = totalIndex + InDtlEntity.prodNameLen;
                   int lostIndex = lossIndex + InDtlEntity.totalLen;
                   int lossDataIndex = lostIndex + InDtlEntity.lostLen;
                   int stateIndex = lossDataIndex + InDtlEntity.lossLen;

                   // Array.Copy throws ArgumentException when the line has fewer bytes than the
                   // widths add up to, and that exception ends the whole read.
                   Array.Copy(allBytes, progCodeIndex, dsorCodeBytes, 0, InDtlEntity.dsorCodeLen);
                   Array.Copy(allBytes, prodNameIndex, progCodeBytes, 0, InDtlEntity.prodCodeLen);
                   Array.Copy(allBytes, totalIndex, prodNameBytes, 0, InDtlEntity.prodNameLen);
                   Array.Copy(allBytes, lossIndex, TotalBytes, 0, InDtlEntity.totalLen);
                   Array.Copy(allBytes, lostIndex, LostBytes, 0, InDtlEntity.lostLen);
                   Array.Copy(allBytes, lossDataIndex, LossBytes, 0, InDtlEntity.lossLen);
                   Array.Copy(allBytes, stateIndex, stateBytes, 0, InDtlEntity.stateLen);

                   // The text fields keep their trailing pad spaces, so any comparison against
                   // them needs Trim, as Update does when it builds its key.
                   entity.DsorCode = Encoding.Default.GetString(dsorCodeBytes, 0, InDtlEntity.dsorCodeLen);
                   entity.ProdCode = Encoding.Default.GetString(progCodeBytes, 0, InDtlEntity.prodCodeLen);
                   entity.ProdName = Encoding.Default.GetString(prodNameBytes, 0, InDtlEntity.prodNameLen);
                   entity.Total = Convert.ToDouble(Encoding.Default.GetString(TotalBytes, 0, InDtlEntity.totalLen));
                   entity.Lost = Convert.ToDouble(Encoding.Default.GetString(LostBytes, 0, InDtlEntity.lostLen));
                   entity.Loss = Convert.ToDouble(Encoding.Default.GetString(LossBytes, 0, InDtlEntity.lossLen));
                   entity.State = Convert.ToInt32(Encoding.Default.GetString(stateBytes, 0, InDtlEntity.stateLen));
                   
                   entityList.Add(entity);
               }


            }
           return entityList;
        }

        /// <summary>
        /// 增加信息
        /// </summary>
        /// <param name="entity">实体类</param>
        /// <returns>操作结果</returns>

        public bool Insert(IEntity entity)
        {
                bool isSuccess = false;
                

                // The entity must be an InDtlEntity. For any other type, as yields null and the
                // first property read below throws NullReferenceException.
                InDtlEntity e = entity as InDtlEntity;
                StringBuilder strB = new StringBuilder();
                // The append order must match the offsets Read uses. Each value is fitted to its
                // field width by PadRightTrim.
                strB.Append(TxtFile.PadRightTrim(e.DsorCode, InDtlEntity.dsorCodeLen));
                strB.Append(TxtFile.PadRightTrim(e.ProdCode, InDtlEntity.prodCodeLen));
                strB.Append(TxtFile.PadRightTrim(e.ProdName, InDtlEntity.prodNameLen));
                strB.Append(TxtFile.PadRightTrim(e.Total.ToString(), InDtlEntity.totalLen));
                strB.Append(TxtFile.PadRightTrim(e.Lost.ToString(), InDtlEntity.lostLen));
                strB.Append(TxtFile.PadRightTrim(e.Loss.ToString(), InDtlEntity.lossLen));
                strB.Append(TxtFile.PadRightTrim(e.State.ToString(), InDtlEntity.stateLen));
                int findStr = TxtFile.GetStringLength(strB.ToString());
                // lineLen counts the two line-terminator characters, so the data part must be
                // exactly lineLen - 2. Any other length returns false before anything is written.
                if (findStr != InDtlEntity.lineLen - 2)
                {
                    return false;
                }
                try
                {
                    isSuccess = TxtFile.WriteFileLineData(filePath, strB.ToString());
                }
                catch (Exception ex)
                {
                    // The exception is rethrown as a plain Exception whose message holds the
                    // original exception's full text, so callers cannot catch it by its original
                    // type.
                    throw new Exception(ex.ToString());
                }

                return isSuccess;


         }
        
        /// <summary>
        /// 删除信息
        /// </summary>
        /// <param name="primaryKey">主键</param>
        /// <param name="keyLen">主键长度</param>
        /// <returns>操作结果</returns>
        public int Delete(string  primaryKey, int keyLen)
        {
               // deleteNum counts the rows located and passed to DeleteFileRecoder. It stays 0
               // when nothing matches or the file is missing.
               int deleteNum=0;
               bool isSuccess = false;
               int primaryKeyIndex = -1; //主键

                try
                {
                    // Each pass finds and removes one matching line and then searches again,
                    // because deleting shifts the later lines; the loop ends when the search
                    // returns -2, or -1 for a missing file.
                    while (primaryKeyIndex != -2)
                    {
                        // The first keyLen characters of each line, starting at column 0, are
                        // compared with primaryKey. If keyLen is the order-number width, every
                        // detail line of that order matches.
                        primaryKeyIndex = TxtFile.FindSortRecoder(filePath, InDtlEntity.lineLen, primaryKey, 0, keyLen);//查找删除行
                        if (primaryKeyIndex >= 0)
                        {
                            isSuccess = TxtFile.DeleteFileRecoder(filePath, primaryKeyIndex, InDtlEntity.lineLen);//读取文件，重新写入文件

                            deleteNum++;
                        }
                        else if (primaryKeyIndex == -1)
                        {
                            break;
                        }
                    }
                }
                catch (Exception ex)
                {
                    throw new Exception(ex.ToString());
                }

                // The caller gets the number of removed rows, not a success flag.
                return deleteNum;
            
            
            
        }
       
        /// <summary>
        /// 更改信息
        /// </summary>
        /// <param name="entity">实体类</param>
        /// <returns>操作结果</returns>
        public bool Update(IEntity entity)
        {
                bool isSuccess = false;

                int primaryKeyIndex = -1; //主键

                InDtlEntity e = entity as InDtlEntity;
                StringBuilder strB = new StringBuilder();
                strB.Append(TxtFile.PadRightTrim(e.DsorCode, InDtlEntity.dsorCodeLen));
                strB.Append(TxtFile.PadRightTrim(e.ProdCode, InDtlEntity.prodCodeLen));
                strB.Append(TxtFile.PadRightTrim(e.ProdName, InDtlEntity.prodNameLen));
                strB.Append(TxtFile.PadRightTrim(e.Total.ToString(), InDtlEntity.totalLen));
                strB.Append(TxtFile.PadRightTrim(e.Lost.ToString(), InDtlEntity.lostLen));
                strB.Append(TxtFile.PadRightTrim(e.Loss.ToString(), InDtlEntity.lossLen));
                strB.Append(TxtFile.PadRightTrim(e.State.ToString(), InDtlEntity.stateLen));

                // The key is the order number and the product code, each trimmed and re-padded to
                // its width, compared over their combined width. This pair identifies the row, so
                // Update can change the name and quantities but not the key fields.
                primaryKeyIndex=TxtFile.FindSortRecoder(filePath, InDtlEntity.lineLen, TxtFile.PadRightTrim(e.DsorCode.Trim(),InDtlEntity.dsorCodeLen)+TxtFile.PadRightTrim(e.ProdCode.Trim(),InDtlEntity.prodCodeLen), 0, InDtlEntity.dsorCodeLen+InDtlEntity.prodCodeLen);;//查找修改行
 
                   
                

                // The search runs before the length check, so a record of the wrong length returns
                // false and the found index goes unused.
                int findStr = TxtFile.GetStringLength(strB.ToString());
                if (findStr != InDtlEntity.lineLen - 2)
                {
                    return false;
                }
                //如果找到主键
                try
                {
                    if (primaryKeyIndex >= 0)
                    {
                        // The row starts at index times lineLen. With a lineLen of 100, row 3
                        // begins at 300 and 98 characters are replaced, which leaves the line
                        // terminator in place.
                        isSuccess = TxtFile.ChangeFileString(filePath, strB.ToString(), primaryKeyIndex * InDtlEntity.lineLen, InDtlEntity.lineLen - 2);//找到主键修改此行原值 + 2 为回车换行多加的值
                    }
                    else
                    {
                        // When no row matches, the method returns false and adds no new row.
                        return false;
                    }
                }
                catch (Exception ex)
                {
                    throw new Exception(ex.ToString());
                }
                return isSuccess;
         
            
        }

        /// <summary>
        /// 取订单细信息
        /// </summary>
        /// <param name="primaryKey">订单号</param>
        /// <returns>类型集合</returns>
        public List<IEntity> GetListByPrimaryKey(string primaryKey, int keyLen)
        {
            List<IEntity> entityList = new List<IEntity>();

            // TxtFile.GetListByForeignKey returns the lines whose first keyLen characters match
            // primaryKey. If it returns none, the result is an empty list.
            List<string> entityListStr = TxtFile.GetListByForeignKey(filePath, keyLen, primaryKey);

            foreach (string str in entityListStr)
            {
                //加载实体类
                InDtlEntity entity = new InDtlEntity();
                // This parsing repeats the layout used in Read and GetRecordByIndex, so a change
                // to the field widths or order must be made in all three, and in Insert and
                // Update.
                byte[] allBytes = Encoding.Default.GetBytes(str);
                byte[] dsorCodeBytes = new byte[InDtlEntity.dsorCodeLen];
                byte[] progCodeBytes = new byte[InDtlEntity.prodCodeLen];
                byte[] prodNameBytes = new byte[InDtlEntity.prodNameLen];
                byte[] TotalBytes = new byte[InDtlEntity.totalLen];
                byte[] LostBytes = new byte[InDtlEntity.lostLen];
                byte[] LossBytes = new byte[InDtlEntity.lossLen];
                byte[] stateBytes = new byte[InDtlEntity.stateLen];

                int progCodeIndex = 0;
                int prodNameIndex = InEntity.dsorCodeLen;
                int totalIndex = prodNameIndex + InDtlEntity.prodCodeLen;
                int lossIndex = totalIndex + InDtlEntity.prodNameLen;
                int lostIndex = lossIndex + InDtlEntity.totalLen;
                int lossDataIndex = lostIndex + InDtlEntity.lostLen;
                int stateIndex = lossDataIndex + InDtlEntity.lossLen;

                Array.Copy(allBytes, progCodeIndex, dsorCodeBytes, 0, InDtlEntity.dsorCodeLen);
                Array.Copy(allBytes, prodNameIndex, progCodeBytes, 0, InDtlEntity.prodCodeLen);
                Array.Copy(allBytes, totalIndex, prodNameBytes, 0, InDtlEntity.prodNameLen);
                Array.Copy(allBytes, lossIndex, TotalBytes, 0, InDtlEntity.totalLen);
                Array.Copy(allBytes, lostIndex, LostBytes, 0, InDtlEntity.lostLen);
                Array.Copy(allBytes, lossDataIndex, LossBytes, 0, InDtlEntity.lossLen);
                Array.Copy(allBytes, stateIndex, stateBytes, 0, InDtlEntity.stateLen);

                entity.DsorCode = Encoding.Default.GetString(dsorCodeBytes, 0, InDtlEntity.dsorCodeLen);
                entity.ProdCode = Encoding.Default.GetString(progCodeBytes, 0, InDtlEntity.prodCodeLen);
                entity.ProdName = Encoding.Default.GetString(prodNameBytes, 0, InDtlEntity.prodNameLen);
                entity.Total = Convert.ToDouble(Encoding.Default.GetString(TotalBytes, 0, InDtlEntity.totalLen));
                entity.Lost = Convert.ToDouble(Encoding.Default.GetString(LostBytes, 0, InDtlEntity.lostLen));
                entity.Loss = Convert.ToDouble(Encoding.Default.GetString(LossBytes, 0, InDtlEntity.lossLen));
                entity.State = Convert.ToInt32(Encoding.Default.GetString(stateBytes, 0, InDtlEntity.stateLen));

                entityList.Add(entity);
            }

            return entityList;
        }

        /// <summary>
        /// 取文件按索引找记录
        /// </summary>
        /// <param name="index">小于库中的总记录数</param>
        /// <returns></returns>
        public IEntity GetRecordByIndex(int index)
        {
         //加载实体类
         InDtlEntity entity = new InDtlEntity();
         string str = string.Empty;

         try
         {
             // index should be below GetCount, which counts records with the same lineLen stride.
             str = TxtFile.GetRecordByIndex(filePath, InDtlEntity.lineLen, index);   //取相应的索引行的数据
             if (str != string.Empty)
             {

                 byte[] allBytes = Encoding.Default.GetBytes(str);
                 byte[] dsorCodeBytes = new byte[InDtlEntity.dsorCodeLen];//订单号
                 byte[] progCodeBytes = new byte[InDtlEntity.prodCodeLen];//产品码
                 byte[] prodNameBytes = new byte[InDtlEntity.prodNameLen];//品名
                 byte[] TotalBytes = new byte[InDtlEntity.totalLen];//产品数量
                 byte[] LostBytes = new byte[InDtlEntity.lostLen];//合格量
                 byte[] LossBytes = new byte[InDtlEntity.lossLen];//次品量
                 byte[] stateBytes = new byte[InDtlEntity.stateLen];//状态

                 int progCodeIndex = 0;
                 int prodNameIndex = InEntity.dsorCodeLen;
                 int totalIndex = prodNameIndex + InDtlEntity.prodCodeLen;
                 int lossIndex = totalIndex + InDtlEntity.prodNameLen;
                 int lostIndex = lossIndex + InDtlEntity.totalLen;
                 int lossDataIndex = lostIndex + InDtlEntity.lostLen;
                 int stateIndex = lossDataIndex + InDtlEntity.lossLen;

                 Array.Copy(allBytes, progCodeIndex, dsorCodeBytes, 0, InDtlEntity.dsorCodeLen);
                 Array.Copy(allBytes, prodNameIndex, progCodeBytes, 0, InDtlEntity.prodCodeLen);
                 Array.Copy(allBytes, totalIndex, prodNameBytes, 0, InDtlEntity.prodNameLen);
                 Array.Copy(allBytes, lossIndex, TotalBytes, 0, InDtlEntity.totalLen);
                 Array.Copy(allBytes, lostIndex, LostBytes, 0, InDtlEntity.lostLen);
                 Array.Copy(allBytes, lossDataIndex, LossBytes, 0, InDtlEntity.lossLen);
                 Array.Copy(allBytes, stateIndex, stateBytes, 0, InDtlEntity.stateLen);

                 entity.DsorCode = Encoding.Default.GetString(dsorCodeBytes, 0, InDtlEntity.dsorCodeLen);
                 entity.ProdCode = Encoding.Default.GetString(progCodeBytes, 0, InDtlEntity.prodCodeLen);
                 entity.ProdName = Encoding.Default.GetString(prodNameBytes, 0, InDtlEntity.prodNameLen);
                 entity.Total = Convert.ToDouble(Encoding.Default.GetString(TotalBytes, 0, InDtlEntity.totalLen));
                 entity.Lost = Convert.ToDouble(Encoding.Default.GetString(LostBytes, 0, InDtlEntity.lostLen));
                 entity.Loss = Convert.ToDouble(Encoding.Default.GetString(LossBytes, 0, InDtlEntity.lossLen));
                 entity.State = Convert.ToInt32(Encoding.Default.GetString(stateBytes, 0, InDtlEntity.stateLen));

             }
             else
             {
                 // An empty line gives null instead of an entity, so callers must check before
                 // using the result.
                 return null;
             }
             return entity;
         }
         catch (Exception ex)
         {
             // A parse or Array.Copy failure reaches the caller as a plain Exception carrying the
             // original text.
             throw new Exception(ex.ToString());
         }


        }

        /// <summary>
        /// 取明细文件总记录数
        /// </summary>
        /// <returns></returns>
        public int GetCount()
        {
          // The record count uses lineLen, including the two terminator characters, as the size of
          // one line, and Read uses the result as its loop bound.
          return TxtFile.GetFileRecoderCount(filePath, InDtlEntity.lineLen);
        }
    }
}
