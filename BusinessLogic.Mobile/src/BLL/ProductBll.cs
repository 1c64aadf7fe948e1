/*
 * Exposes product records through IBll by forwarding every call unchanged to one static
 * ProductDAL. Creating that ProductDAL also sets the product file path that all ProductDAL code
 * shares.
 */
using System.Collections.Generic;
using BusinessLogic.Mobile.Interface;
using BusinessLogic.Mobile.DataAccess;
using BusinessLogic.Mobile.Entity;

namespace BusinessLogic.Mobile.BLL
{
    public class ProductBll : IBll
    {
        /// <summary>
        /// Created when ProductBll is first used. Its constructor sets ProductDAL's static file
        /// path before any call below reaches the file.
        /// </summary>
        private static readonly IDal dal = new ProductDAL();

        #region IBll 成员

        public List<IEntity> Read()
        {
            return dal.Read();
        }

        public bool Insert(IEntity entity)
        {
            return dal.Insert(entity);
        }

        public int Delete(string primaryKey, int keyLen)
        {
            return dal.Delete(primaryKey, keyLen);
        }

        public bool Update(IEntity entity)
        {
            return dal.Update(entity);
        }

        public List<IEntity> GetListByPrimaryKey(string primaryKey, int keyLen)
        {
            return dal.GetListByPrimaryKey(primaryKey, keyLen);
        }

        public int GetCount()
        {
            return dal.GetCount();
        }

        #endregion
    }
}
