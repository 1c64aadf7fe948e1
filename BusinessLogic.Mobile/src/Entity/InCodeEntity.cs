/*
 * Holds one scanned-code record as four text fields, with static widths that set each field's
 * place in a fixed-length line.
 */
using BusinessLogic.Mobile.Interface;

namespace BusinessLogic.Mobile.Entity
{
    public class InCodeEntity:IEntity
    {
        private string dsorCode;

        public string DsorCode
        {
            get { return dsorCode; }
            set { dsorCode = value; }
        }

        private string prodCode;

        public string ProdCode
        {
            get { return prodCode; }
            set { prodCode = value; }
        }

        private string ccode;

        public string Ccode
        {
            get { return ccode; }
            set { ccode = value; }
        }

        private string scanTime;

        public string ScanTime
        {
            get { return scanTime; }
            set { scanTime = value; }
        }

        /// <summary>
        /// These widths fix the line length: LineLen = 30 + 20 + 16 + 20 + 2 = 88, which is two
        /// more than the fields themselves.
        /// </summary>
        public static readonly int DsorCodeLen = 30;
        public static readonly int ProdCodeLen = 20;
        public static readonly int CcodeLen = 16;
        public static readonly int DateLen = 20;

        //所有字符串合并后的长度
        public static readonly int LineLen = DsorCodeLen + ProdCodeLen + CcodeLen + DateLen + 2;
    }
}
