/*
 * Holds one outbound box code record as four string fields and fixes the record layout as byte
 * widths, so a record can be stored as one fixed-width line of a text file. The widths are static
 * and read-only, and LineLen adds 2 to their sum for the CRLF that ends each line.
 */
using BusinessLogic.Mobile.Interface;

namespace BusinessLogic.Mobile.Entity
{
    /// <summary>
    /// 出库箱条码校验表实体
    /// </summary>
    public class OutCodeEntity : IEntity
    {
        private string dsorCode; //制令单
        private string prodCode; //产品型号 
        private string ccode; //客户条码
        private string scanTime; //扫描时间

        /// <summary>
        /// 制令单
        /// </summary>
        public string DsorCode
        {
            get
            {
                return dsorCode;
            }
            set
            {
                dsorCode = value;
            }
        }
        /// <summary>
        /// 产品型号
        /// </summary>
        public string ProdCode
        {
            get
            {
                return prodCode;
            }
            set
            {
                prodCode = value;
            }
        }
        /// <summary>
        /// 客户条码
        /// </summary>
        public string Ccode
        {
            get
            {
                return ccode;
            }
            set
            {
                ccode = value;
            }
        }
        /// <summary>
        /// ScanTime
        /// </summary>
        public string ScanTime
        {
            get
            {
                return scanTime;
            }
            set
            {
                scanTime = value;
            }
        }

        #region 文件结构定义
        public static readonly int DsorCodeLen = 30;   //制令单
        public static readonly int ProdCodeLen = 20;   //产品型号
        public static readonly int CcodeLen = 16;      //客户条码 
        /// <summary>
        /// DateLen is the width of the ScanTime field.
        /// </summary>
        public static readonly int DateLen = 20;
        /// <summary>
        /// 30 + 20 + 16 + 20 + 2 = 88 bytes: DsorCode at bytes 0-29, ProdCode at 30-49, Ccode at
        /// 50-65, the time at 66-85 and the CRLF at 86-87.
        /// </summary>
        public static readonly int LineLen = DsorCodeLen + ProdCodeLen + CcodeLen + DateLen + 2;
        #endregion
 
    }
}
