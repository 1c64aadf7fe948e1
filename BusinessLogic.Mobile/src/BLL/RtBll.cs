/*
 * Forwards every record operation for the RT table to a single RtDAL that is created on first use
 * of the class and shared by all RtBll instances. Nothing is checked or converted here: entities,
 * keys, return values and exceptions pass through unchanged, so behaviour on null, duplicate or
 * malformed input is whatever RtDAL does.
 */
using System.Collections.Generic;
using BusinessLogic.Mobile.Interface;
using BusinessLogic.Mobile.DataAccess;

namespace BusinessLogic.Mobile.BLL
{
    public class RtBll : IBll
    {
        //逐层调用使每层之间耦合性降低
        private static readonly IDal dal = new RtDAL();

        /// <summary>
        /// 读取对象数据
        /// </summary>
        public List<IEntity> Read()
        {
            return dal.Read();
        }

        /// <summary>
        /// 插入对象数据
        /// </summary>
        /// <param name="entity">RT表的对象实体</param>
        public bool Insert(IEntity entity)
        {
                return dal.Insert(entity);
        }

        /// <summary>
        /// 删除对象数据
        /// </summary>
        public int Delete(string primaryKey, int keyLen)
        {
            return dal.Delete(primaryKey, keyLen);
        }

        /// <summary>
        /// 修改对象数据
        /// </summary>
        /// <param name="entity">RT表的对象实体</param>
        public bool Update(IEntity entity)
        {
                return dal.Update(entity);
        }

        /// <summary>
        /// 根据主键获取RT对象
        /// </summary>
        /// <param name="primaryKey">出入库单号</param>
        /// <returns>返回RT对象实体</returns>
        public List<IEntity> GetListByPrimaryKey(string primaryKey, int keyLen)
        {
            return dal.GetListByPrimaryKey(primaryKey, keyLen);
        }

        /// <summary>
        /// Returns the DAL's record count; this layer caches nothing.
        /// </summary>
        public int GetCount()
        {
            return dal.GetCount();
        }
    }
}
