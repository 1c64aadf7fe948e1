/*
 * Business layer for role data that supports only lookup by key, which it passes to a RoleDAL;
 * each other IBll operation throws NotImplementedException.
 */
using System;
using System.Collections.Generic;

using BusinessLogic.Mobile.Interface;
using BusinessLogic.Mobile.DataAccess;

namespace BusinessLogic.Mobile.BLL
{
    public class RoleBll : IBll
    {
        /// <summary>
        /// One RoleDAL instance is shared by all RoleBll objects and is created when the class is
        /// first used.
        /// </summary>
        private static IDal dal = new RoleDAL();

        #region IBll 成员

        public List<IEntity> Read()
        {
            throw new NotImplementedException();
        }

        public bool Insert(IEntity entity)
        {
            throw new NotImplementedException();
        }

        public int Delete(string primaryKey, int keyLen)
        {
            throw new NotImplementedException();
        }

        public bool Update(IEntity entity)
        {
            throw new NotImplementedException();
        }

        public List<IEntity> GetListByPrimaryKey(string primaryKey, int keyLen)
        {
            return dal.GetListByPrimaryKey(primaryKey, keyLen);

        }

        public int GetCount()
        {
            throw new NotImplementedException();
        }

        #endregion
    }
}
