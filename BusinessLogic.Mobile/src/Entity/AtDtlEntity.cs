/*
 * Carries five values of one record through the IEntity interface and publishes, as static fields,
 * a width for each of them plus a combined line width. The widths are read-only and shared by all
 * instances, while the properties are plain get/set with no checks.
 */
namespace BusinessLogic.Mobile.Entity
{
    public class AtDtlEntity: BusinessLogic.Mobile.Interface.IEntity
    {
		public static readonly int dsorCodeLen = 30;
        public static readonly int prodCodeLen = 10;
        public static readonly int prodNameLen = 50;
        public static readonly int totalLen = 8;
        public static readonly int unSendCountLen = 8;
        /// <summary>
        /// Sum of the five field widths plus 2 more: 30 + 10 + 50 + 8 + 8 + 2 = 108.
        /// </summary>
        public static readonly int lineLen = dsorCodeLen + prodCodeLen + prodNameLen +
            totalLen + unSendCountLen + 2;

        private string dsorCode;
        private string prodCode;
        private string prodName;
        /// <summary>
        /// Held as a double in memory, while the line gives it totalLen (8) positions.
        /// </summary>
        private double total;
        private double unSentCount;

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

        public string ProdName
        {
            get { return prodName; }
            set { prodName = value; }
        }

        public string ProdCode
        {
            get { return prodCode; }
            set { prodCode = value; }
        }

        public string DsorCode
        {
            get { return dsorCode; }
            set { dsorCode = value; }
        }
    }
}
