/*
 * Holds one record's DsorCode, DealCode, CustCode, CustName, Total, UnSendCount and PdaUser as
 * plain properties with no validation, along with the static widths of its fixed-width text line.
 * Its widths match AtEntity's one for one, so both records are 208 wide.
 */
using BusinessLogic.Mobile.Interface;

namespace BusinessLogic.Mobile.Entity
{
    public class OutEntity:IEntity
    {
        #region 属性
        private string dsorCode;
        private string dealCode;
        private string custCode;
        private string custName;
        /// <summary>
        /// Total and UnSendCount are doubles, while the record reserves 8 positions for each.
        /// </summary>
        private double total;
        private double unSendCount;
        private string pdaUser;

        #region 字段长度
        public static readonly int dsorCodeLen = 30;
        public static readonly int dealCodeLen = 10;
        public static readonly int custCodeLen = 30;
        public static readonly int custNameLen = 100;
        public static readonly int totalLen = 8;
        public static readonly int unSendLen = 8;
        public static readonly int pdaUserLen = 20;
        /// <summary>
        /// 30+10+30+100+8+8+20+2 = 208, the 2 being the carriage return and line feed. This field
        /// must follow the widths it sums, because static initializers run in declaration order.
        /// </summary>
        public static readonly int LineLen = dsorCodeLen + dealCodeLen + custCodeLen + custNameLen + totalLen + unSendLen + pdaUserLen + 2;
        #endregion

        public string DsorCode
        {
            get { return dsorCode; }
            set { dsorCode = value; }
        }

        public string DealCode
        {
            get { return dealCode; }
            set { dealCode = value; }
        }

        public string CustCode
        {
            get { return custCode; }
            set { custCode = value; }
        }

        public string CustName
        {
            get { return custName; }
            set { custName = value; }
        }

        public double Total
        {
            get { return total; }
            set { total = value; }
        }

        public string PdaUser
        {
            get { return pdaUser; }
            set { pdaUser = value; }
        }

        public double UnSendCount
        {
            get { return unSendCount; }
            set { unSendCount = value; }
        } 
        #endregion
    }
}
