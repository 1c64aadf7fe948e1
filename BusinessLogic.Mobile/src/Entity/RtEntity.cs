/*
 * Carries one record of two codes, customer code and name, two amounts and the PdaUser value. It
 * also holds static read-only field widths for a fixed-width line.
 */
using BusinessLogic.Mobile.Interface;

namespace BusinessLogic.Mobile.Entity
{
    public class RtEntity : IEntity
    {
        private string dsorCode;
        private string dealCode;
        private string custCode;
        private string custName;
        /// <summary>
        /// Both amounts are stored as double, and totalLen and unRtLen give each of them 8
        /// positions in the line layout.
        /// </summary>
        private double total;
        private double unRtCount;
        private string pdaUser;

        #region 实体字段

        /// <summary>
        /// 送货单号
        /// </summary>
        public string DsorCode
        {
            get { return dsorCode; }
            set { dsorCode = value; }
        }

        /// <summary>
        /// 交易单号
        /// </summary>
        public string DealCode
        {
            get { return dealCode; }
            set { dealCode = value; }
        }

        /// <summary>
        /// 客户编号
        /// </summary>
        public string CustCode
        {
            get { return custCode; }
            set { custCode = value; }
        }

        /// <summary>
        /// 客户名称
        /// </summary>
        public string CustName
        {
            get { return custName; }
            set { custName = value; }
        }

        /// <summary>
        /// 总消费额
        /// </summary>
        public double Total
        {
            get { return total; }
            set { total = value; }
        }

        /// <summary>
        /// pda用户
        /// </summary>
        public string PdaUser
        {
            get { return pdaUser; }
            set { pdaUser = value; }
        }
        #endregion

        public static readonly int dsorCodeLen = 30;
        public static readonly int dealCodeLen = 10;
        public static readonly int custCodeLen = 30;
        public static readonly int custNameLen = 100;
        public static readonly int totalLen = 8;
        public static readonly int unRtLen = 8;
        public static readonly int pdaUserLen = 20;
        /// <summary>
        /// This is the sum of the seven widths plus 2: 30 + 10 + 30 + 100 + 8 + 8 + 20 + 2 = 208.
        /// The widths are declared before LineLen, so they are already set when it is computed, and
        /// being readonly they cannot change afterwards.
        /// </summary>
        public static readonly int LineLen = dsorCodeLen + dealCodeLen + custCodeLen + custNameLen + totalLen + unRtLen + pdaUserLen + 2;

        /// <summary>
        /// Declared outside the field region and after the widths, yet it is counted in LineLen
        /// through unRtLen.
        /// </summary>
        public double UnRtCount
        {
            get { return unRtCount; }
            set { unRtCount = value; }
        }
    }
}
