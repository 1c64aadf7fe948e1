/*
 * Stores product records as fixed-width lines in a text file and converts between those lines and
 * Product entities. Every operation goes through TxtFile helpers that address records by index and
 * by Product.lineLen. Reads cut each line into five fields at byte offsets under Encoding.Default.
 * Writes pad each field to its width with PadRightTrim and join the fields in the same order. The
 * file path is a static field set by the constructor, so an instance must exist before any method
 * can reach the file, and errors during writes, deletes and single-record reads are rethrown as a
 * plain Exception carrying the original exception's text.
 */
using System;
using System.Collections.Generic;
using System.Text;
using BusinessLogic.Mobile.Interface;
using BusinessLogic.Mobile.Entity;
using BusinessLogic.Mobile.Pub_Res;

namespace BusinessLogic.Mobile.DataAccess
{
    class ProductDAL: IDal
    {
        /// <summary>
        /// Shared by all instances. It stays empty until a constructor runs, and each new
        /// ProductDAL assigns it again.
        /// </summary>
        private static string filePath = string.Empty;

        public ProductDAL()
        {
            filePath = TxtFile.GetDirectFileName("ScanFiles\\product\\product.txt");
        }

        #region IDal 成员
        /// <summary>
        /// 读取产品档案
        /// </summary>
        /// <returns></returns>
        public List<IEntity> Read()
        {
            List<IEntity> list = new List<IEntity>();
            string record = "";
            int count = 0;
            // The loop bound comes from GetCount, so Read visits record indexes 0 to count - 1 in
            // file order.
            count = GetCount();

            for (int i = 0; i < count; i++)
            {
                record = TxtFile.GetRecordByIndex(ProductDAL.filePath, Product.lineLen, i);
                // A record that comes back as an empty string is skipped rather than turned into
                // an empty Product, so the list can hold fewer items than count.
                if (record != string.Empty)
                {
                    Product product = new Product();
                    // Fields are cut from the encoded bytes, not from characters, so every width
                    // is a byte width. Under a multibyte default code page, one name character can
                    // take more than one of those bytes.
                    byte[] recordByte = System.Text.Encoding.Default.GetBytes(record);
                    byte[] code = new byte[Product.prodCodeLen];
                    byte[] name = new byte[Product.prodNameLen];
                    byte[] unit = new byte[Product.unitLen];
                    byte[] version = new byte[Product.versionLen];
                    byte[] haveCode = new byte[Product.hasCodeLen];
                    int position1 = 0;
                    // Each field starts where the previous one ends. For example, with prodCodeLen
                    // 10 and prodNameLen 30, the name starts at byte 10 and the unit at byte 40.
                    int position2 = Product.prodCodeLen;
                    int position3 = position2 + Product.prodNameLen;
                    int position4 = position3 + Product.unitLen;
                    int position5 = position4 + Product.versionLen;
                    // Array.Copy throws if the record holds fewer bytes than the five widths added
                    // together.
                    Array.Copy(recordByte, position1, code, 0, Product.prodCodeLen);
                    Array.Copy(recordByte, position2, name, 0, Product.prodNameLen);
                    Array.Copy(recordByte, position3, unit, 0, Product.unitLen);
                    Array.Copy(recordByte, position4, version, 0, Product.versionLen);
                    Array.Copy(recordByte, position5, haveCode, 0, Product.hasCodeLen);
                    // Values keep their padding, because nothing is trimmed when a field is
                    // decoded.
                    product.ProdCode = System.Text.Encoding.Default.GetString(code, 0, Product.prodCodeLen);
                    product.ProdName = System.Text.Encoding.Default.GetString(name, 0, Product.prodNameLen);
                    product.Unit = System.Text.Encoding.Default.GetString(unit, 0, Product.unitLen);
                    product.Version = System.Text.Encoding.Default.GetString(version, 0, Product.versionLen);
                    // Convert.ToInt32 accepts surrounding spaces but throws FormatException on a
                    // blank or non-numeric flag field, and that exception ends the whole read.
                    product.HasCode = Convert.ToInt32(System.Text.Encoding.Default.GetString(haveCode, 0, Product.hasCodeLen));
                    list.Add(product);
                }
            }
            return list;
        }

        /// <summary>
        /// 插入产品记录
        /// </summary>
        /// <param name="entity">待添加实体</param>
        /// <returns></returns>
        public bool Insert(IEntity entity)
        {
            bool ret = false;
            // The cast throws InvalidCastException for any IEntity that is not a Product.
            Product product = (Product)entity;
            StringBuilder record = new StringBuilder();
            // The field order here must match the parsing offsets: code, name, unit, version, then
            // the flag.
            record.Append(TxtFile.PadRightTrim(product.ProdCode, Product.prodCodeLen));
            record.Append(TxtFile.PadRightTrim(product.ProdName, Product.prodNameLen));
            record.Append(TxtFile.PadRightTrim(product.Unit, Product.unitLen));
            record.Append(TxtFile.PadRightTrim(product.Version, Product.versionLen));
            record.Append(TxtFile.PadRightTrim(product.HasCode.ToString(), Product.hasCodeLen));
            int i = TxtFile.GetStringLength(record.ToString());
            // A record whose measured length is not Product.lineLen - 2 is refused before the file
            // is touched, which keeps every written line at the fixed width the index arithmetic
            // depends on.
            if (i != Product.lineLen - 2)
            {
                return false;
            }
            try
            {
                ret = TxtFile.WriteFileLineData(ProductDAL.filePath, record.ToString());
            }
            catch (Exception ex)
            {
                // The new Exception keeps the original type name and stack trace in its message
                // text, but callers can no longer catch by the original exception type.
                throw new Exception(ex.ToString());
            }
            return ret;
        }

        /// <summary>
        /// 根据记录中的关键字删除记录
        /// </summary>
        /// <param name="primaryKey">关键字</param>
        /// <param name="keyLen">关键字的长度</param>
        /// <returns>删除受影响的记录数</returns>
        public int Delete(string primaryKey, int keyLen)
        {
            int ret = 0;
            bool isOk = false;
            int index = -1;
            try
            {
                // Each pass searches the file as it stands after the previous deletion, so
                // matching records are removed one at a time. The key is searched with start 0 and
                // length keyLen, and a result of -1 or -2 ends the loop.
                while (index != -2)
                {
                    //查找记录
                    index = TxtFile.FindSortRecoder(ProductDAL.filePath, Product.lineLen, primaryKey, 0, keyLen);
                    //如果记录存在
                    if (index >= 0)
                    {   //删除此条记录
                        isOk = TxtFile.DeleteFileRecoder(ProductDAL.filePath, index, Product.lineLen);
                        // The count grows for each index found, whatever DeleteFileRecoder
                        // returns.
                        ret++;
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
            // Returns 0 when the first search finds nothing.
            return ret;
        }

        /// <summary>
        /// 修改信息
        /// </summary>
        /// <param name="entity">修改后的实体</param>
        /// <returns></returns>
        public bool Update(IEntity entity)
        {
            Product product = (Product)entity;
            bool ret = false;
            int index = -1;

            StringBuilder record = new StringBuilder();
            record.Append(TxtFile.PadRightTrim(product.ProdCode, Product.prodCodeLen));
            record.Append(TxtFile.PadRightTrim(product.ProdName, Product.prodNameLen));
            record.Append(TxtFile.PadRightTrim(product.Unit, Product.unitLen));
            record.Append(TxtFile.PadRightTrim(product.Version, Product.versionLen));
            record.Append(TxtFile.PadRightTrim(product.HasCode.ToString(), Product.hasCodeLen));
            // The lookup key is the product code trimmed and then padded to prodCodeLen, the same
            // form Insert writes. It is searched over prodCodeLen positions starting at 0.
            index = TxtFile.FindSortRecoder(ProductDAL.filePath, Product.lineLen,
                TxtFile.PadRightTrim(product.ProdCode.Trim(), Product.prodCodeLen), 0, Product.prodCodeLen);
            int i = TxtFile.GetStringLength(record.ToString());
            // This is the same width check as Insert, but it runs after the lookup. Either failure
            // returns false without writing anything.
            if (i != Product.lineLen - 2)
            {
                return false;
            }

            // The replacement starts at index * Product.lineLen and spans Product.lineLen - 2. For
            // index 3 and a lineLen of 60, that is start 180 and length 58, so the last two
            // positions of the slot are outside the span.
            try
            {
                //如果索引值大于-1表示记录存在 替换相应的记录各值为修改过的值
                if (index >= 0)
                {
                    //替换相应的记录各值为修改过的值
                    ret = TxtFile.ChangeFileString(ProductDAL.filePath, record.ToString(), index * Product.lineLen, Product.lineLen - 2);
                }
                else
                {
                    // A product code with no matching record gives false, and nothing is inserted
                    // in its place.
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
        /// 按关键字段值查找记录
        /// </summary>
        /// <param name="primaryKey">关键字</param>
        /// <param name="keyLen">关键字长度</param>
        /// <returns></returns>
        public List<IEntity> GetListByPrimaryKey(string primaryKey, int keyLen)
        {
            List<IEntity> list = new List<IEntity>();
            // TxtFile.GetListByForeignKey receives the key length and key and returns the matching
            // raw lines.
            List<string> fkList = TxtFile.GetListByForeignKey(ProductDAL.filePath, keyLen, primaryKey);
            // A null result is passed on as null, which callers must tell apart from an empty list
            // when no lines match.
            if (fkList == null) 
                return null;

            foreach (string item in fkList)
            {
                byte[] recordByte = System.Text.Encoding.Default.GetBytes(item);
                Product product = new Product();
                byte[] code = new byte[Product.prodCodeLen];
                byte[] name = new byte[Product.prodNameLen];
                byte[] unit = new byte[Product.unitLen];
                byte[] version = new byte[Product.versionLen];
                byte[] haveCode = new byte[Product.hasCodeLen];

                //设置要拆分的字符串的起始位置
                int position1 = 0;
                int position2 = Product.prodCodeLen;
                int position3 = position2 + Product.prodNameLen;
                int position4 = position3 + Product.unitLen;
                int position5 = position4 + Product.versionLen;

                //将字符串中的字符拆分复制到字节组里
                Array.Copy(recordByte, position1, code, 0, Product.prodCodeLen);
                Array.Copy(recordByte, position2, name, 0, Product.prodNameLen);
                Array.Copy(recordByte, position3, unit, 0, Product.unitLen);
                Array.Copy(recordByte, position4, version, 0, Product.versionLen);
                Array.Copy(recordByte, position5, haveCode, 0, Product.hasCodeLen);

                //将字节重新转换成字符串 放入实体中
                product.ProdCode = System.Text.Encoding.Default.GetString(code, 0, Product.prodCodeLen);
                product.ProdName = System.Text.Encoding.Default.GetString(name, 0, Product.prodNameLen);
                product.Unit = System.Text.Encoding.Default.GetString(unit, 0, Product.unitLen);
                product.Version = System.Text.Encoding.Default.GetString(version, 0, Product.versionLen);
                // This parsing is identical to Read, so the same byte-width and flag-format rules
                // apply to each matched line.
                product.HasCode = Convert.ToInt32(System.Text.Encoding.Default.GetString(haveCode, 0, Product.hasCodeLen));

                list.Add(product);
            }
            return list;
        }

        /// <summary>
        /// 根据当前记录的索引 读取当前record的内容
        /// </summary>
        /// <param name="index">索引</param>
        /// <returns></returns>
        public IEntity GetRecordByIndex(int index)
        {
            // Returns null for an empty record and a fully parsed Product otherwise. A short
            // record surfaces as an Exception wrapping the Array.Copy error.
            Product product = new Product();
            string record = string.Empty;
            try
            {
                record = TxtFile.GetRecordByIndex(ProductDAL.filePath, Product.lineLen, index);
                if (record != string.Empty)
                {
                    byte[] recordByte = System.Text.Encoding.Default.GetBytes(record);
                    byte[] code = new byte[Product.prodCodeLen];
                    byte[] name = new byte[Product.prodNameLen];
                    byte[] unit = new byte[Product.unitLen];
                    byte[] version = new byte[Product.versionLen];
                    byte[] haveCode = new byte[Product.hasCodeLen];

                    int position1 = 0;
                    int position2 = Product.prodCodeLen;
                    int position3 = position2 + Product.prodNameLen;
                    int position4 = position3 + Product.unitLen;
                    int position5 = position4 + Product.versionLen;
                    Array.Copy(recordByte, position1, code, 0, Product.prodCodeLen);
                    Array.Copy(recordByte, position2, name, 0, Product.prodNameLen);
                    Array.Copy(recordByte, position3, unit, 0, Product.unitLen);
                    Array.Copy(recordByte, position4, version, 0, Product.versionLen);
                    Array.Copy(recordByte, position5, haveCode, 0, Product.hasCodeLen);
                    product.ProdCode = System.Text.Encoding.Default.GetString(code, 0, Product.prodCodeLen);
                    product.ProdName = System.Text.Encoding.Default.GetString(name, 0, Product.prodNameLen);
                    product.Unit = System.Text.Encoding.Default.GetString(unit, 0, Product.unitLen);
                    product.Version = System.Text.Encoding.Default.GetString(version, 0, Product.versionLen);
                    product.HasCode = Convert.ToInt32(System.Text.Encoding.Default.GetString(haveCode, 0, Product.hasCodeLen));
                }
                else
                {
                    return null;
                }
                return product;
            }
            catch (Exception ex)
            {
                throw new Exception(ex.ToString());
            }
        }

        /// <summary>
        /// 总记录数
        /// </summary>
        /// <returns></returns>
        public int GetCount()
        {
            // The record count is computed by TxtFile from the file and Product.lineLen, and Read
            // uses it as its loop bound.
            return TxtFile.GetFileRecoderCount(ProductDAL.filePath, Product.lineLen);
        }

        #endregion
    }
}
