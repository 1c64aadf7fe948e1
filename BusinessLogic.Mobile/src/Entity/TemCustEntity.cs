/*
 * Holds a customer code and name; static widths describe its fixed-width record.
 */
using BusinessLogic.Mobile.Interface;

namespace BusinessLogic.Mobile.Entity
{
    public class TemCustEntity:IEntity
    {
		//此表用来存放暂存的客户代码
        public static int CustCodeLen=30;
        public static int CustNameLen=100;
        /// <summary>
        /// Computed once at type initialization: 30 + 100 + 2 = 132; later changes to the widths do
        /// not update it.
        /// </summary>
        public static int LineLen=CustCodeLen+CustNameLen+2;

        private string custCode;
        public string CustCode
        {
            get { return custCode; }
            set { custCode = value; }
        }

        private string custName;
        public string CustName
        {
            get { return custName; }
            set { custName = value; }
        }
    }
}
