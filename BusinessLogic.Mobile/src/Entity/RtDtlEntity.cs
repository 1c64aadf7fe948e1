/*
 * Holds one record's DsorCode, ProdCode, ProdName, Total and UnRtCount as plain properties with no
 * validation, along with the static widths of its fixed-width text line.
 */
using BusinessLogic.Mobile.Interface;

namespace BusinessLogic.Mobile.Entity
{
    public class RtDtlEntity:IEntity
    {
        private string dsorCode;
        private string prodCode;
        private string prodName;
        /// <summary>
        /// Total and UnRtCount are doubles; the record gives each of them 8 positions.
        /// </summary>
        private double total;
        private double unRtCount;

        public static readonly int DsorCodeLen = 30;
        public static readonly int ProdCodeLen = 10;
        public static readonly int ProdNameLen = 50;
        public static readonly int TotalLen = 8;
        public static readonly int UnRtCountLen = 8;
        /// <summary>
        /// 30+10+50+8+8+2 = 108, with 2 for the carriage return and line feed. It is declared after
        /// the widths because static initializers run in order.
        /// </summary>
        public static readonly int LineLen = DsorCodeLen + ProdCodeLen + ProdNameLen + TotalLen + UnRtCountLen + 2;

        #region 属性
        public string DsorCode
        {
            get { return dsorCode; }
            set { dsorCode = value; }
        }

        public string ProdCode
        {
            get { return prodCode; }
            set { prodCode = value; }
        }

        public string ProdName
        {
            get { return prodName; }
            set { prodName = value; }
        }

        public double Total
        {
            get { return total; }
            set { total = value; }
        }

        public double UnRtCount
        {
            get { return unRtCount; }
            set { unRtCount = value; }
        } 
        #endregion
    }
}
