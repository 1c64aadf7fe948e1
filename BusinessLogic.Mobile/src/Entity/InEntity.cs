/*
 * Plain data holder for one fixed-width record with two text codes, two numeric amounts and a
 * device name, plus static widths that describe the line layout. Total and Unreceived are doubles,
 * so their text form gets 8 units each in the line.
 */
using BusinessLogic.Mobile.Interface;

namespace BusinessLogic.Mobile.Entity
{
    /// <summary>
    /// 入仓单实体类
    /// </summary>
    public class InEntity : IEntity
    {
        private string dsorCode;
        /// <summary>
        /// 挽单码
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
        private string dealCode;
        /// <summary>
        /// 供应商代码
        /// </summary>
        public string DealCode
        {
            get
            {
                return dealCode;
            }
            set
            {
                dealCode = value;
            }
        }

        private double total;
        /// <summary>
        /// 合计金额
        /// </summary>
        public double Total
        {
            get
            {
                return total;
            }
            set
            {
                total = value;
            }
        }
        private double unreceived;
        /// <summary>
        /// 合计未收货数
        /// </summary>
        public double Unreceived
        {
            get
            {
                return unreceived;
            }
            set
            {
                unreceived = value;
            }
        }
        private string pdaUser;
        /// <summary>
        /// 扫描设备
        /// </summary>
        public string PdaUser
        {
            get
            {
                return pdaUser;
            }
            set
            {
                pdaUser = value;
            }
        }
        /// <summary>
        /// With the fields back to back, the offsets are 0, 30, 40, 48 and 56.
        /// </summary>
        public static readonly int dsorCodeLen = 30;
        public static readonly int dealCodeLen = 10;
        public static readonly int totalLen = 8;
        public static readonly int unreceivedLen = 8;
        public static readonly int pdaUserLen = 20;
        /// <summary>
        /// 30 + 10 + 8 + 8 + 20 + 2 = 78 per line. The static readonly values are set once when the
        /// type loads, in text order, so this sum must stay after the widths it uses.
        /// </summary>
        public static readonly int lineLen = dsorCodeLen + dealCodeLen + totalLen + unreceivedLen + pdaUserLen + 2;

        public InEntity()
        {

        }
    }
}
