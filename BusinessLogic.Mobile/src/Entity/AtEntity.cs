/*
 * Holds one record's DsorCode, OutDealCode, InDealCode, InDealName, Total, UnSentCount and PdaUser
 * as plain properties with no validation, so null strings are allowed. The static widths give each
 * field's size in a fixed-width text record.
 */
using BusinessLogic.Mobile.Interface;

namespace BusinessLogic.Mobile.Entity
{
    public class AtEntity:IEntity
    {
        private string dsorCode;
        private string outDealCode;
        private string inDealCode;
        private string inDealName;
        /// <summary>
        /// Total and UnSentCount are doubles here, while the record reserves 8 positions for each
        /// of them.
        /// </summary>
        private double total;
        private double unSentCount;
        private string pdaUser;

        #region 字段长度
        public static readonly int dsorCodeLen = 30;
        public static readonly int outDealCodeLen = 10;
        public static readonly int inDealCodeLen = 30;
        public static readonly int inDealNameLen = 100;
        public static readonly int totalLen = 8;
        public static readonly int unSentCountLen = 8;
        public static readonly int pdaUserLen = 20;
        /// <summary>
        /// The seven widths plus 2 for the carriage return and line feed: 30+10+30+100+8+8+20+2 =
        /// 208. Static readonly fields initialize in declaration order, so lineLen must stay below
        /// the widths it adds.
        /// </summary>
        public static readonly int lineLen = dsorCodeLen + outDealCodeLen + inDealCodeLen + inDealNameLen + totalLen + unSentCountLen + pdaUserLen + 2;

        #endregion

        #region 属性

        public string PdaUser
        {
            get { return pdaUser; }
            set { pdaUser = value; }
        }

        public double UnSentCount
        {
            get { return unSentCount; }
            set { unSentCount = value; }
        }

        public double Total
        {
            get { return total; }
            set { total = value; }
        }

        public string InDealName
        {
            get { return inDealName; }
            set { inDealName = value; }
        }

        public string InDealCode
        {
            get { return inDealCode; }
            set { inDealCode = value; }
        }

        public string DsorCode
        {
            get { return dsorCode; }
            set { dsorCode = value; }
        }

        public string OutDealCode
        {
            get { return outDealCode; }
            set { outDealCode = value; }
        } 
        #endregion
    }
}
