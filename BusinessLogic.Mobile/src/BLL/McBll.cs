/*
 * Passes each IBll call unchanged to one McDAL held in a static field, so every McBll object works
 * through that same data-access object and returns exactly what it returns.
 */
using System.Collections.Generic;
using BusinessLogic.Mobile.Interface;
using BusinessLogic.Mobile.DataAccess;
using BusinessLogic.Mobile.Entity;

namespace BusinessLogic.Mobile.BLL
{
    public class McBll : IBll
    {
        /// <summary>
        /// Created once, when McBll is first used, and then shared by all McBll instances.
        /// </summary>
        private static readonly IDal dal = new McDAL();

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
