/*
 * Holds one detail line as eleven string fields with pass-through properties, plus public static
 * widths and a derived record length nLen that describe how such a line is laid out in a
 * fixed-width record. Unlike the other entities shown, the class does not implement IEntity.
 */
namespace BusinessLogic.Mobile.Entity
{
    /// <summary>
    /// 到货单明细实体
    /// </summary>
    public class In_detailEntity
    {
		/// <summary>
		/// Every field starts as an empty string rather than null, so properties read before being
		/// set return empty.
		/// </summary>
		public In_detailEntity()
		{
			_id = string.Empty;
			_tran_code = string.Empty;
			_pro_id=string.Empty; 
			_pro_name=string.Empty; 
			_amount=string.Empty; 
			_in_amount = string.Empty;
			_unit=string.Empty; 
			_status=string.Empty; 
			_batch=string.Empty; 
			_cate2_id=string.Empty; 
            _status_chn=string.Empty;
		}

        /// <summary>
        /// Static, so this one value is shared by all instances and is separate from each
        /// instance's Id.
        /// </summary>
        public static string ID =string.Empty;	//到货单明细唯一编号

        //各个属性的长度
        public static int  idLen=40; 
		public static int  tran_codeLen=20; 
		public static int 	pro_idLen=15; 
		public static int  pro_nameLen=50; 
		public static int  amountLen=15; 
		public static int  in_amountLen=15; 
		public static int  unitLen=15;
		public static int  statusLen=1;
		public static int  batchLen=5; 
		public static int 	status_chnLen=10; 
		/// <summary>
		/// nLen below is computed once when the type is initialized, from these widths in
		/// declaration order: the widths sum to 201, ten separators add 10 and the last field adds
		/// 2, giving 213. Changing a width later does not update nLen, and a width declared after
		/// nLen would be read as 0.
		/// </summary>
		public static int 	cate2_idLen=15; 

		//返回一条记录的总长度
        public static int nLen = idLen + 1 //记录之间的分隔符,
            + tran_codeLen + 1 
            + pro_idLen + 1 
            + pro_nameLen + 1 
            + amountLen + 1 
            + in_amountLen + 1 
            + unitLen + 1 
            + statusLen + 1 
            + batchLen + 1 
            + status_chnLen + 1
            + cate2_idLen + 2;


        #region					属性和字段
        /// <summary>
        /// The fields and properties follow the same order as the widths used in nLen.
        /// </summary>
        private string _id;

        public string Id
        {
            get { return _id; }
            set { _id = value; }
        }


        private string _tran_code;

        public string Tran_code
        {
            get { return _tran_code; }
            set { _tran_code = value; }
        }


        private string _pro_id;

        public string Pro_id
        {
            get { return _pro_id; }
            set { _pro_id = value; }
        }


        private string _pro_name;

        public string Pro_name
        {
            get { return _pro_name; }
            set { _pro_name = value; }
        }


        private string _amount;

        public string Amount
        {
            get { return _amount; }
            set { _amount = value; }
        }


        private string _in_amount;

        public string In_amount
        {
            get { return _in_amount; }
            set { _in_amount = value; }
        }


        private string _unit;

        public string Unit
        {
            get { return _unit; }
            set { _unit = value; }
        }


        private string _status;

        public string Status
        {
            get { return _status; }
            set { _status = value; }
        }


        private string _batch;

        public string Batch
        {
            get { return _batch; }
            set { _batch = value; }
        }


        private string _status_chn;

        public string Status_chn
        {
            get { return _status_chn; }
            set { _status_chn = value; }
        }


        private string _cate2_id;

        public string Cate2_id
        {
            get { return _cate2_id; }
            set { _cate2_id = value; }
        }

        #endregion
    }
}
