/*
 * Plain data holder for one fixed-width record of four text fields, with static widths that give
 * each field's size and the full line length. Nothing here reads or writes files; the widths only
 * describe the layout for code that does.
 */
using BusinessLogic.Mobile.Interface;

namespace BusinessLogic.Mobile.Entity
{
    /// <summary>
    /// 配货挽单码表实体类
    /// </summary>
    public class AtCodeEntity : IEntity 
    {
        private string dsorCode;
        /// <summary>
        ///挽单码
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
        private string prodCode;
        /// <summary>
        /// 商品码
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
        #region 成员函数
        /// <summary>
        /// 顾客条码
        /// </summary>
        private string cCode;
        public string CCode
        {
            get
            {
                return cCode;
            }
            set
            {
                cCode = value;
            }
        }
        /// <summary>
        /// 扫描时间
        /// </summary>
        private string scanTime;
        #endregion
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
        /// <summary>
        /// The fields sit back to back in declaration order, so their offsets are 0, 30, 50 and 66.
        /// </summary>
        public static readonly int dsorCodeLen = 30;
        public static readonly int prodCodeLen = 20;
        public static readonly int cCodeLen = 16;
        public static readonly int scanTimeLen = 20;

        /// <summary>
        /// 30 + 20 + 16 + 20 + 2 = 88 per line. Static initializers run in text order, so this must
        /// stay below the widths it adds up, or it would sum zeros.
        /// </summary>
        public static readonly int lineLen = dsorCodeLen+prodCodeLen+cCodeLen+scanTimeLen+2;
        public AtCodeEntity()
        {

        }
    }
}
