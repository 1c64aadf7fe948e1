using BusinessLogic.Mobile.Interface;

namespace BusinessLogic.Mobile.Entity
{
    /// <summary>
    /// 订货订单明细表实体类
    /// 单号C30+产品C10+品名C50+数量C8+未下传数量C8
    /// </summary>
    public class OutDtlEntity:IEntity
    {
        /// <summary>
        /// 订单号存储长度
        /// </summary>
        public static readonly int DsorCodeLen = 30;

        /// <summary>
        /// 产品码存储长度
        /// </summary>
        public static readonly int ProdCodeLen = 10;

        /// <summary>
        /// 品名存储长度
        /// </summary>
        public static readonly int ProdNameLen = 50;

        /// <summary>
        /// 产品数量存储长度
        /// </summary>
        public static readonly int TotalLen = 8;

        /// <summary>
        /// 未发货数量产品数量存储长度
        /// </summary>
        public static readonly int UnSendTotalLen = 8;

        //行长度
        public static readonly int LineLen = DsorCodeLen + ProdCodeLen + ProdNameLen + TotalLen + UnSendTotalLen + 2;

        /// <summary>
        /// 订单号
        /// </summary>
        private  string dsorCode;

        /// <summary>
        /// 产品码
        /// </summary>
        private string prodCode;

        /// <summary>
        /// 品名
        /// </summary>
        private string prodName;

        /// <summary>
        /// 产品数量
        /// </summary>
        private double total;

        /// <summary>
        /// 未发货数量
        /// </summary>
        private double unSendTotal;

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
        /// 品名
        /// </summary>
        public string ProdName
        {
          get { return prodName; }
          set { prodName = value; }
        }

        /// <summary>
        /// 应数量
        /// </summary>
        public double Total
        {
          get { return total; }
          set { total = value; }
        }

        /// <summary>
        /// 未发货数量
        /// </summary>
        public double UnSendTotal
        {
          get { return unSendTotal; }
          set { unSendTotal = value; }
        }

    }
}
