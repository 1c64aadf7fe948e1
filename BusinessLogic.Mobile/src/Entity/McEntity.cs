/*
 * Holds one record's ProdCode, Ccode, CheckTime, PdaUser and Remark as plain string properties
 * with no validation, along with the static widths of the fixed-width text line that stores it.
 */
using BusinessLogic.Mobile.Interface;

namespace BusinessLogic.Mobile.Entity
{
    public class McEntity:IEntity
    {
        #region 实体属性
        private string prodCode;
        private string ccode;
        private string checkTime;
        private string pdaUser;
        private string remark;
        #endregion

        #region 定长字段定义
        public static readonly int ProdCodeLen = 10;
        public static readonly int CcodeLen = 16;
        /// <summary>
        /// CheckTime is kept as text, not as a DateTime.
        /// </summary>
        public static readonly int DateLen = 20;
        public static readonly int PdaUserLen = 20;
        public static readonly int RemarkLen = 50;
        /// <summary>
        /// 10+16+20+20+50+2 = 118, where the 2 covers the carriage return and line feed. This sum
        /// must stay declared after the widths it reads.
        /// </summary>
        public static readonly int LineLen = ProdCodeLen + CcodeLen + DateLen + PdaUserLen + RemarkLen + 2;
        #endregion

        #region 属性索引
        public string ProdCode
        {
            get { return prodCode; }
            set { prodCode = value; }
        }

        public string Ccode
        {
            get { return ccode; }
            set { ccode = value; }
        }

        public string CheckTime
        {
            get { return checkTime; }
            set { checkTime = value; }
        }

        public string Remark
        {
            get { return remark; }
            set { remark = value; }
        }

        public string PdaUser
        {
            get { return pdaUser; }
            set { pdaUser = value; }
        }
        #endregion
    }
}
