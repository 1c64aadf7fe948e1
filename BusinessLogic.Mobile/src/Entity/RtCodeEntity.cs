using BusinessLogic.Mobile.Interface;

namespace BusinessLogic.Mobile.Entity
{
    /// <summary>
    /// 索赔扫描实体
    /// </summary>
    public class RtCodeEntity : IEntity
    {
        /// <summary>
        /// 订单号存储长度
        /// </summary>
        public static readonly int DsorCodeLen = 30;

        /// <summary>
        /// 产品码存储长度
        /// </summary>
        public static readonly int ProdCodeLen = 20;

        /// <summary>
        /// 条码存储长度
        /// </summary>
        public static readonly int CcodeLen = 16;

        /// <summary>
        /// 扫描时间
        /// </summary>
        public static readonly int DateLen = 20;

        //行长度
        public static readonly int LineLen = DsorCodeLen + ProdCodeLen + CcodeLen + DateLen + 2;

        /// <summary>
        /// 订单号
        /// </summary>
        private string dsorCode;

        /// <summary>
        /// 产品码
        /// </summary>
        private string prodCode;

        /// <summary>
        /// 条码
        /// </summary>
        private string ccode;

        /// <summary>
        /// 扫描时间
        /// </summary>
        private string scanTime;

        /// <summary>
        /// 订单号
        /// </summary>
        public string DsorCode
        {
            get { return dsorCode; }
            set { dsorCode = value; }
        }

        /// <summary>
        /// 产品码
        /// </summary>
        public string ProdCode
        {
            get { return prodCode; }
            set { prodCode = value; }
        }

        /// <summary>
        /// 条码
        /// </summary>
        public string Ccode
        {
            get { return ccode; }
            set { ccode = value; }
        }

        /// <summary>
        /// 扫描时间
        /// </summary>
        public string ScanTime
        {
            get { return scanTime; }
            set { scanTime = value; }
        }
    }
}
