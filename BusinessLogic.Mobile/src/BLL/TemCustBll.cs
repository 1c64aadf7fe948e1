/*
 * Passes each IBll call unchanged to one TemCustDAL and returns its result as is, so this class
 * adds no rules of its own beyond choosing that data-access object.
 */
using System.Collections.Generic;
using BusinessLogic.Mobile.Interface; 
using BusinessLogic.Mobile.DataAccess;

namespace BusinessLogic.Mobile.BLL
{
    public class TemCustBll : IBll
    { 

        /// <summary>
        /// Created once when the class is first used and shared by every TemCustBll instance, so
        /// all of them read and write through the same object.
        /// </summary>
        private static readonly IDal dal = new BusinessLogic.Mobile.DataAccess.TemCustDAL();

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
    }
}
