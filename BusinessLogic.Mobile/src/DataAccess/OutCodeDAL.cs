/*
 * Stores outbound order barcode records as fixed-width lines in a text file under ScanFiles\ou,
 * one OutCodeEntity per line, and converts between lines and entities. Each line holds four fields
 * in order (order number, product code, item barcode, scan time) with widths taken from
 * OutCodeEntity. Reads slice the fields out by byte offset under Encoding.Default. Writes pad each
 * field and refuse any line whose length is not LineLen minus two. TxtFile does the file access,
 * searching and in-place rewriting, always on the path set by the constructor.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using BusinessLogic.Mobile.Pub_Res;
using BusinessLogic.Mobile.Entity;
using BusinessLogic.Mobile.Interface;

namespace BusinessLogic.Mobile.DataAccess
{
    public class OutCodeDAL : IDal
    {
        /// <summary>
        /// Static, so all instances share it; each new OutCodeDAL sets it again to the same path.
        /// </summary>
        private static string filePath = string.Empty;

        public OutCodeDAL()
        {
            // The result of GetDirectFileName is the only file any method in this class reads or
            // writes.
            filePath = TxtFile.GetDirectFileName(@"ScanFiles\ou\O-ACCode.txt");
        }
       

        /// <summary>
        /// 读取对象数据
        /// </summary>
        public List<IEntity> Read()
        {
            List<IEntity> list = new List<IEntity>();
            string line = "";
            int i = 0;
            // The count is taken once, before the loop. Indexes 0 to count-1 are visited, and an
            // empty line at any index is skipped, which can leave the list shorter than the count.
            i = GetCount();
            for (int j = 0; j < i; j++)
            {
                line = TxtFile.GetRecordByIndex(filePath, OutCodeEntity.LineLen, j);
                if (line != string.Empty)
                {
                    OutCodeEntity myRt = new OutCodeEntity();
                    // Cutting works on the Encoding.Default bytes, so field widths count bytes,
                    // not characters; a character that encodes to several bytes uses several of a
                    // field's positions.
                    byte[] recoder = System.Text.Encoding.Default.GetBytes(line);
                    

                    byte[] dsorCode = new byte[OutCodeEntity.DsorCodeLen];
                    byte[] rtCode = new byte[OutCodeEntity.ProdCodeLen];
                    byte[] ccode=new byte[OutCodeEntity.CcodeLen];
                    byte[] scanTime = new byte[OutCodeEntity.DateLen];

                   

                            int offset = 0;           //偏移量
                            int next = 0;
                            int next2 = 0;
                            int next3=0;
                            // Offsets are running sums of the widths: for widths 30, 10 and 16,
                            // the fields start at bytes 0, 30, 40 and 56.
                            next = OutCodeEntity.DsorCodeLen;
                            next2 = next + OutCodeEntity.ProdCodeLen;
                            next3 = next2 + OutCodeEntity.CcodeLen;
                            // Array.Copy throws if the line has fewer bytes than the four widths
                            // add up to, so one short record stops the whole read.
                            Array.Copy(recoder, offset, dsorCode, 0, OutCodeEntity.DsorCodeLen);
                            Array.Copy(recoder, next, rtCode, 0, OutCodeEntity.ProdCodeLen);
                            Array.Copy(recoder, next2, ccode, 0, OutCodeEntity.CcodeLen);
                            Array.Copy(recoder, next3, scanTime, 0, OutCodeEntity.DateLen);

                            // Decoded strings are not trimmed, so any padding stored in the line
                            // stays in the entity's properties.
                            myRt.DsorCode = System.Text.Encoding.Default.GetString(dsorCode, 0, OutCodeEntity.DsorCodeLen);
                            myRt.ProdCode = System.Text.Encoding.Default.GetString(rtCode, 0, OutCodeEntity.ProdCodeLen);
                            myRt.Ccode = System.Text.Encoding.Default.GetString(ccode, 0, OutCodeEntity.CcodeLen);
                            myRt.ScanTime = System.Text.Encoding.Default.GetString(scanTime, 0, OutCodeEntity.DateLen);

                           
                            list.Add(myRt);
                   
                }

            }

            return list;
        }

      /// <summary>
        /// 插入对象数据
        /// </summary>
        /// <param name="entity">出库单条码对象实体</param>
        public bool Insert(IEntity entity)
        {
            bool WriteReturn = false;                   //写入文件状态返回值
            // Any entity that is not an OutCodeEntity throws InvalidCastException here; a null
            // entity passes the cast and fails on the first property access.
            OutCodeEntity rt = (OutCodeEntity)entity;
            #region 数据组合

            StringBuilder myDetail = new StringBuilder();

            // Fields are joined in the same order that Read, GetListByPrimaryKey and
            // GetRecordByIndex slice them, so all of them must change together.
            myDetail.Append(TxtFile.PadRightTrim(rt.DsorCode, OutCodeEntity.DsorCodeLen));  //单号
            myDetail.Append(TxtFile.PadRightTrim(rt.ProdCode, OutCodeEntity.ProdCodeLen));	//商品编码
            myDetail.Append(TxtFile.PadRightTrim(rt.Ccode,OutCodeEntity.CcodeLen));	//产品条码/单品码
            myDetail.Append(TxtFile.PadRightTrim(rt.ScanTime, OutCodeEntity.DateLen));	//扫描时间
           

            #endregion

            #region 插入数据合法性检查
            int tmpTotalLen = TxtFile.GetStringLength(myDetail.ToString());
            // LineLen includes two line-end characters that are not part of the built string, so
            // the body must be exactly LineLen - 2 long. If any field did not come out at its
            // width, the sum differs and Insert returns false without writing.
            if (tmpTotalLen != OutCodeEntity.LineLen - 2)      //含回车和换行
            {
                return false;
            }
            #endregion

            try
            {
                // No check for an existing record with the same key is made before writing.
                WriteReturn = TxtFile.WriteFileLineData(filePath, myDetail.ToString());		//写入数据
            }
            catch (Exception ex)
            {
                // Failures are rethrown as a plain Exception whose message is the caught
                // exception's full text, so callers cannot catch by the specific exception type.
                throw new Exception(ex.ToString());
            }

            return WriteReturn;
        }

        /// <summary>
        /// 删除对象数据
        /// </summary>
        public int Delete(string primaryKey, int keyLen)
        {
            int iDeleteCount = 0;
            bool bReturn = false;
            int iFindReturn = -1;						//关联查询表时后返回查询值
            try
            {
                #region 比较多个记录存在的情况
                // Each pass searches again from start position 0 and deletes the record it
                // returns, so repeated keys are removed one per pass until the search gives a
                // negative result.
                while (iFindReturn != (-2))
                {
                    iFindReturn = TxtFile.FindSortRecoder(filePath, OutCodeEntity.LineLen, primaryKey,0,keyLen);
                    // Negative results delete nothing; -1 (missing file) and -2 end the loop.
                    if (iFindReturn < 0)
                    {
                        if (iFindReturn == -1)
                        {
                            break;
                        }
                    }
                    else
                    {
                        bReturn = TxtFile.DeleteFileRecoder(filePath, iFindReturn, OutCodeEntity.LineLen);//删除记录
                        // The count rises for each found index, whatever DeleteFileRecoder
                        // returns.
                        iDeleteCount++;
                    }
                }
            }
            catch (Exception ex)
            {
                // Same rethrow pattern as Insert.
                throw new Exception(ex.ToString());
            }
            #endregion
            // Zero when the file is missing or nothing matched.
            return iDeleteCount;
        }

        /// <summary>
        /// 修改对象数据这是简洁算法
        /// </summary>
        /// <param name="entity">出库单条码对象实体</param>
        public bool Update(IEntity entity)
        {
            bool uResult = false;
            int iFindReturn = -1;
            // Same cast rules as Insert: a wrong type throws, and null fails at the first property
            // access.
            OutCodeEntity myRt = (OutCodeEntity)entity;
            #region 数据组合

            StringBuilder myDetail = new StringBuilder();
   
            myDetail.Append(TxtFile.PadRightTrim(myRt.DsorCode, OutCodeEntity.DsorCodeLen));  //单号
            myDetail.Append(TxtFile.PadRightTrim(myRt.ProdCode, OutCodeEntity.ProdCodeLen));	//商品编码
            myDetail.Append(TxtFile.PadRightTrim(myRt.Ccode,OutCodeEntity.CcodeLen));	//产品条码/单品码
            myDetail.Append(TxtFile.PadRightTrim(myRt.ScanTime,OutCodeEntity.DateLen));	//扫描时间

            #endregion
            #region 插入数据合法性检查
            // The search key is the first three fields, each trimmed and padded again to its
            // width. Their combined width is the key length, which leaves the scan time out of the
            // key. A null DsorCode, ProdCode or Ccode throws at Trim.
            iFindReturn = TxtFile.FindSortRecoder(filePath, OutCodeEntity.LineLen, TxtFile.PadRightTrim(myRt.DsorCode.Trim(),OutCodeEntity.DsorCodeLen)+TxtFile.PadRightTrim(myRt.ProdCode.Trim(), OutCodeEntity.ProdCodeLen)+TxtFile.PadRightTrim(myRt.Ccode.Trim(), OutCodeEntity.CcodeLen), 0, OutCodeEntity.DsorCodeLen+OutCodeEntity.ProdCodeLen+OutCodeEntity.CcodeLen);
            int tmpTotalLen = TxtFile.GetStringLength(myDetail.ToString());
            if (tmpTotalLen != OutCodeEntity.LineLen - 2)      //行长不合理直接返回
            {
                return false;
            }
            #endregion
            try
            {

                // The rewrite starts at index × LineLen and covers LineLen - 2 positions, leaving
                // the line end in place; with LineLen 78, record 3 is rewritten from position 234
                // for 76 positions.
                if (iFindReturn >= 0)
                {
                    uResult = TxtFile.ChangeFileString(filePath, myDetail.ToString(), iFindReturn * OutCodeEntity.LineLen, OutCodeEntity.LineLen - 2);//改写数据
                }
                else
                {
                    //没有找到条码行
                    return false;
                }
            }
            catch (Exception ex)
            {
                // Same rethrow pattern as Insert.
                throw new Exception(ex.ToString());
            }

            return uResult;
        }

        public List<IEntity> GetListByPrimaryKey(string primaryKey, int keyLen)
        {
            List<IEntity> list = new List<IEntity>();
            // Matching records come from TxtFile.GetListByForeignKey, given the key and its
            // length; if nothing matches, the list comes back empty.
            List<string> records = TxtFile.GetListByForeignKey(filePath, keyLen, primaryKey);

            foreach (string record in records)
            {
                OutCodeEntity myRt = new OutCodeEntity();

                // Each record is split with the same byte offsets as Read, so this must stay in
                // step with Insert's field order.
                byte[] recoder = System.Text.Encoding.Default.GetBytes(record);

                byte[] dsorCode = new byte[OutCodeEntity.DsorCodeLen];
                byte[] rtCode = new byte[OutCodeEntity.ProdCodeLen];
                byte[] ccode = new byte[OutCodeEntity.CcodeLen];
                byte[] scanTime = new byte[OutCodeEntity.DateLen];



                int offset = 0;           //偏移量
                int next = 0;
                int next2 = 0;
                int next3 = 0;
                next = OutCodeEntity.DsorCodeLen;
                next2 = next + OutCodeEntity.ProdCodeLen;
                next3 = next2 + OutCodeEntity.CcodeLen;
                Array.Copy(recoder, offset, dsorCode, 0, OutCodeEntity.DsorCodeLen);

                Array.Copy(recoder, next, rtCode, 0, OutCodeEntity.ProdCodeLen);
                Array.Copy(recoder, next2, ccode, 0, OutCodeEntity.CcodeLen);
                Array.Copy(recoder, next3, scanTime, 0, OutCodeEntity.DateLen);

                myRt.DsorCode = System.Text.Encoding.Default.GetString(dsorCode, 0, OutCodeEntity.DsorCodeLen);
                myRt.ProdCode = System.Text.Encoding.Default.GetString(rtCode, 0, OutCodeEntity.ProdCodeLen);
                myRt.Ccode = System.Text.Encoding.Default.GetString(ccode, 0, OutCodeEntity.CcodeLen);
                myRt.ScanTime = System.Text.Encoding.Default.GetString(scanTime, 0, OutCodeEntity.DateLen);

                list.Add(myRt);


            }

            return list;
        }

		/// <summary>
		/// 根据序列号（行号）获取出库单条码实体
		/// </summary>
		/// <param name="index">序列号（行号）</param>
		/// <returns>返回出库单条码对象实体</returns>
		public IEntity GetRecordByIndex(int index)
        {
            OutCodeEntity rt = new OutCodeEntity();
            //Return Entity record.

            string strRecord = string.Empty;
            try
            {
                strRecord = TxtFile.GetRecordByIndex(filePath, OutCodeEntity.LineLen, index);
                // An empty string from TxtFile makes this return null rather than an entity, so
                // callers must check for it; a non-empty record is split as in Read.
                if (strRecord != string.Empty)
                {
                    byte[] recoder = System.Text.Encoding.Default.GetBytes(strRecord);
                    byte[] dsorCode = new byte[OutCodeEntity.DsorCodeLen];
                    byte[] rtCode = new byte[OutCodeEntity.ProdCodeLen];
                    byte[] ccode = new byte[OutCodeEntity.CcodeLen];
                    byte[] scanTime = new byte[OutCodeEntity.DateLen];
                     
                    int offset = 0;           //偏移量
                    int next = 0;
                    int next2 = 0;
                    int next3 = 0;
                    next = OutCodeEntity.DsorCodeLen;
                    next2 = next + OutCodeEntity.ProdCodeLen;
                    next3 = next2 + OutCodeEntity.CcodeLen;
                    Array.Copy(recoder, offset, dsorCode, 0, OutCodeEntity.DsorCodeLen);
                    Array.Copy(recoder, next, rtCode, 0, OutCodeEntity.ProdCodeLen);
                    Array.Copy(recoder, next2, ccode, 0, OutCodeEntity.CcodeLen);
                    Array.Copy(recoder, next3, scanTime, 0, OutCodeEntity.DateLen);
                    rt.DsorCode = System.Text.Encoding.Default.GetString(dsorCode, 0, OutCodeEntity.DsorCodeLen);
                    rt.ProdCode = System.Text.Encoding.Default.GetString(rtCode, 0, OutCodeEntity.ProdCodeLen);
                    rt.Ccode = System.Text.Encoding.Default.GetString(ccode, 0, OutCodeEntity.CcodeLen);
                    rt.ScanTime = System.Text.Encoding.Default.GetString(scanTime, 0, OutCodeEntity.DateLen);
                }
                else
                {
                    return null;
                }
                return rt;
            }
            catch (Exception ex)
            {
                // Same rethrow pattern as Insert.
                throw new Exception(ex.ToString());
            }
        }

        public int GetCount()
        {
            // The count comes from TxtFile with LineLen as the record size, and Read relies on it
            // to bound its index loop.
            return TxtFile.GetFileRecoderCount(filePath, OutCodeEntity.LineLen);
        }
		

		
    }
}
