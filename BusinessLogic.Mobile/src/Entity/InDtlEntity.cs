/*
 * Holds one detail line of an inbound order, together with the fixed field widths used by a
 * text-file record of it. The widths are static and shared by all instances, while each instance
 * carries the parsed values.
 */
using System;

namespace BusinessLogic.Mobile.Entity
{
    /// <summary>
    ///  入库单明细
    /// </summary>
    public class InDtlEntity : Interface.IEntity
    {
        public static readonly int dsorCodeLen = 30;            //订单编码
        public static readonly int prodCodeLen = 10;            //商品编码

        public static readonly int prodNameLen = 50;            //商品名称

        public static readonly int totalLen = 8;                //商品总数

        public static readonly int lostLen = 8;                 //已录入数量

        public static readonly int lossLen = 8;                 //错误录入数据

        public static readonly int stateLen = 1;                //状态

        //分隔符长度为2为
        public static readonly int lineLen = dsorCodeLen + prodCodeLen + prodNameLen + totalLen + lostLen + lossLen + stateLen + 2;

        String dsorCode;

        public String DsorCode
        {
            get { return dsorCode; }
            set { dsorCode = value; }
        }
        String prodCode;

        public String ProdCode
        {
            get { return prodCode; }
            set { prodCode = value; }
        }

        string prodName;

        public string ProdName
        {
            get { return prodName; }
            set { prodName = value; }
        }

        /// <summary>
        /// Total, Lost and Loss are doubles, yet each gets only 8 characters in a record, so their
        /// text form has to fit that width.
        /// </summary>
        double total;

        public double Total
        {
            get { return total; }
            set { total = value; }
        }

        double lost;

        public double Lost
        {
            get { return lost; }
            set { lost = value; }
        }

        double loss;

        public double Loss
        {
            get { return loss; }
            set { loss = value; }
        }

        /// <summary>
        /// Stored as a plain int with no range check, so any value is kept as given.
        /// </summary>
        int state;
        /// <summary>
        /// 0  未下载    is-1 已下载
        /// </summary>
        public int State
        {
            get { return state; }
            set { state = value; }
        }

        
    }
}
