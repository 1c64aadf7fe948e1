using System.Collections.Generic;
using BusinessLogic.Mobile.Interface;
using BusinessLogic.Mobile.DataAccess;

namespace BusinessLogic.Mobile.BLL
{
    /// <summary>
    /// A thin pass-through layer; every call goes straight to the data access object.
    /// </summary>
    public class RtCodeBll: IBll
    {
        /// <summary>
        /// One static data access object is shared by every RtCodeBll instance and created once,
        /// when the class is first used.
        /// </summary>
        private static readonly IDal dal = new RtCodeDAL();
        
        /// <summary>
        /// 读出所有数据信息
        /// </summary>
        /// <returns></returns>
        public List<IEntity> Read()
        {
            return dal.Read();
        }
        /// <summary>
        /// 添加一笔数据
        /// </summary>
        /// <param name="entity"></param>
        /// <returns></returns>
        public bool Insert(IEntity entity)
        {
            return dal.Insert(entity);
        }
        /// <summary>
        /// 删除一笔指定的数据信息
        /// </summary>
        /// <param name="primaryKey"></param>
        /// <param name="keyLen"></param>
        /// <returns></returns>
        public int Delete(string primaryKey, int keyLen)
        {
            return dal.Delete(primaryKey, keyLen);
        }
        /// <summary>
        /// 更新一笔指定的数据信息
        /// </summary>
        /// <param name="entity"></param>
        /// <returns></returns>
        public bool Update(IEntity entity)
        {
            return dal.Update(entity);
        }
        /// <summary>
        /// 以主键的形式读出数据列表
        /// </summary>
        /// <returns></returns>
        public List<IEntity> GetListByPrimaryKey(string primaryKey, int keyLen)
        {
            return dal.GetListByPrimaryKey(primaryKey, keyLen);
        }
        /// <summary>
        /// 得到文件条数
        /// </summary>
        /// <returns></returns>
        public int GetCount()
        {
            return dal.GetCount();
        }
    }
}
