/*
 * Exposes the AtCode operations of IBll by forwarding each call unchanged to a single AtCodeDAL,
 * so read, insert, delete, update, key lookup and count results come straight from the data layer.
 */
using System.Collections.Generic;
using BusinessLogic.Mobile.Entity;
using BusinessLogic.Mobile.Pub_Res;
using BusinessLogic.Mobile.Interface;
using BusinessLogic.Mobile.DataAccess;


namespace BusinessLogic.Mobile.BLL
{
    /// <summary>
    /// AtCode业务逻辑
    /// </summary>
    public class AtCodeBll : IBll
    {

        /// <summary>
        /// Static and readonly, so every AtCodeBll instance shares the one AtCodeDAL created when
        /// the type is first used.
        /// </summary>
        private static readonly IDal dal=new AtCodeDAL();
        public AtCodeBll() { }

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
            return dal.GetListByPrimaryKey(primaryKey,keyLen);
        }

        public int GetCount()
        {
            return dal.GetCount();
        }

    
    }
}
