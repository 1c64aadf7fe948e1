using System.Collections.Generic;
using BusinessLogic.Mobile.DataAccess;
using BusinessLogic.Mobile.Interface;

namespace BusinessLogic.Mobile.BLL
{
    /// <summary>
    /// Pass-through layer over IDal. Input is not checked and exceptions are not caught, so nulls,
    /// empty keys and DAL errors surface to the caller.
    /// </summary>
    public class InCodeBll:IBll
    {
        /// <summary>
        /// Static, so every InCodeBll instance uses this same InCodeDAL, created when the type is
        /// initialized.
        /// </summary>
        private static IDal dal = new InCodeDAL();
        /// <summary>
        /// 读取数据
        /// </summary>
        /// <returns>返回数据集合</returns>
        public List<IEntity> Read()
        {
            return dal.Read();
        }
        /// <summary>
        /// 插入数据
        /// </summary>
        /// <param name="entity">实体</param>
        /// <returns>返回状态</returns>
        public bool Insert(BusinessLogic.Mobile.Interface.IEntity entity)
        {
            return dal.Insert(entity);
        }
        /// <summary>
        /// 删除记录
        /// </summary>
        /// <param name="primaryKey">主键</param>
        /// <param name="keyLen">主键长度</param>
        /// <returns>返回删除记录数</returns>
        public int Delete(string primaryKey, int keyLen)
        {
            // keyLen is forwarded as given. A deleted count of zero is returned, not reported as a
            // failure.
            return dal.Delete(primaryKey, keyLen);
        }
        /// <summary>
        /// 更新
        /// </summary>
        /// <param name="entity">实体</param>
        /// <returns>返回状态</returns>
        public bool Update(BusinessLogic.Mobile.Interface.IEntity entity)
        {
            return dal.Update(entity);
        }
        /// <summary>
        /// 根据主键获取所有匹配行记录
        /// </summary>
        /// <param name="primaryKey">主键</param>
        /// <param name="keyLen">主键长度</param>
        /// <returns>返回数据集合</returns>
        public List<IEntity> GetListByPrimaryKey(string primaryKey, int keyLen)
        {
            return dal.GetListByPrimaryKey(primaryKey, keyLen);
        }
        /// <summary>
        /// 获取数据总数
        /// </summary>
        /// <returns>返回数据总数</returns>
        public int GetCount()
        {
            return dal.GetCount();
        }
    }
}
