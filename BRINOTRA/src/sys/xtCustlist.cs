namespace BRINOTRA.sys
{
    using BusinessLogic.Mobile.Entity;

    /// <summary>
    /// 客户选择：列出 customer.txt 的客户，选中的编号放在 userEntity.XTscu_no
    /// </summary>
    public class xtCustlist : xtPordlist
    {
        // customer.txt 每行 52 字节：编号 10，名称 40
        public xtCustlist() : base("customer.txt", 52, 10, "客户选择")
        {
        }

        protected override void SetCode(string code)
        {
            userEntity.XTscu_no = code;
        }
    }
}
