using System.Collections.Generic;
using BusinessLogic.Mobile.Entity;
using BusinessLogic.Mobile.Pub_Res;
using BusinessLogic.Mobile.Interface;
using BusinessLogic.Mobile.DataAccess;


namespace BusinessLogic.Mobile.BLL
{
    /// <summary>
    /// InDtl业务逻辑
    /// </summary>
    public class InDtlBll : IBll
    {

        /// <summary>
        /// Static, so every InDtlBll shares one InDtlDAL created on first use of the type. No
        /// method adds checks, so null entities or keys reach the data layer as given.
        /// </summary>
        private static IDal dal=new InDtlDAL();
        public InDtlBll() { }

        /// <summary>
        /// 读取所有记录
        /// </summary>
        /// <returns></returns>
        public List<IEntity> Read()
        {
            return dal.Read();
        }

        /// <summary>
        /// 新增一条记录
        /// </summary>
        /// <param name="entity"></param>
        /// <returns></returns>
        public bool Insert(IEntity entity)
        {
            return dal.Insert(entity);
        }

        /// <summary>
        /// 根据主键删除记录
        /// </summary>
        /// <param name="primaryKey"></param>
        /// <returns></returns>
        public int Delete(string primaryKey, int keyLen)
        {
            return dal.Delete(primaryKey, keyLen);
        }

        /// <summary>
        /// 更新一条记录
        /// </summary>
        /// <param name="entity"></param>
        /// <returns></returns>
        public bool Update(IEntity entity)
        {
            return dal.Update(entity);
        }

        /// <summary>
        /// 根据主键返回实体类
        /// </summary>
        /// <param name="primaryKey"></param>
        /// <param name="keyLen"></param>
        /// <returns></returns>
        public List<IEntity> GetListByPrimaryKey(string primaryKey, int keyLen)
        {
            // keyLen is forwarded unchanged with the key.
            return dal.GetListByPrimaryKey(primaryKey,keyLen);
        }

        /// <summary>
        /// 获取记录总数
        /// </summary>
        /// <returns></returns>
        public int GetCount()
        {
            // The count comes straight from the data layer and is not derived from Read().
            return dal.GetCount();
        }

    
    }
}
