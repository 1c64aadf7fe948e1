/*
 * Passes each outbound order barcode record operation straight to one shared OutCodeDAL, so reads,
 * inserts, deletes, updates, key lookups and counts return exactly what that data layer returns,
 * exceptions included. The DAL is created once, when the class is first used, and every OutCodeBll
 * instance shares it.
 */
using System.Collections.Generic;
using BusinessLogic.Mobile.Interface;
using BusinessLogic.Mobile.DataAccess;
using BusinessLogic.Mobile.Entity;

namespace BusinessLogic.Mobile.BLL
{
    public class OutCodeBll : IBll
    {
        //逐层调用使每层之间耦合性降低
        private static readonly IDal dal = new OutCodeDAL();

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
        /// <param name="entity">出库单条码对象实体</param>
        public bool Insert(IEntity entity)
        {
                return dal.Insert(entity);
        }

        /// <summary>
        /// 删除对象数据
        /// </summary>
        public int Delete(string primaryKey, int keyLen)
        {
            // The count comes from the DAL unchanged; zero means nothing matched.
            return dal.Delete(primaryKey, keyLen);
        }

        /// <summary>
        /// 修改对象数据
        /// </summary>
        /// <param name="entity">出库单条码对象实体</param>
        public bool Update(IEntity entity)
        {
                return dal.Update(entity);
        }

        /// <summary>
        /// primaryKey and keyLen go to the DAL as given; all matching happens there.
        /// </summary>
        public List<IEntity> GetListByPrimaryKey(string primaryKey, int keyLen)
        {
            return dal.GetListByPrimaryKey(primaryKey, keyLen);
        }

        public int GetCount()
        {
            return dal.GetCount();
        }
    }
}
