/*
 * Every IBll call is passed straight to a single RtDtlDAL object that all RtDtlBll instances share
 * through a static field, and its result is returned untouched, so behaviour on null, empty or
 * missing input is whatever the data layer does.
 */
using System.Collections.Generic;
using BusinessLogic.Mobile.Interface;
using BusinessLogic.Mobile.DataAccess;

namespace BusinessLogic.Mobile.BLL
{
    //退货单业务逻辑
    public class RtDtlBll : IBll
    {
        //实例化退货单数据访问层
        private static readonly IDal dal = new RtDtlDAL();

        //实现IBll接口的Read()方法
        public List<IEntity> Read()
        {
            // No exception handling here, so failures from the data layer surface to the caller.
            return dal.Read();
        }

        //实现IBll接口的Insert()方法
        public bool Insert(IEntity entity)
        {
            return dal.Insert(entity);
        }

        //实现IBll接口的Delete()方法
        public int Delete(string primaryKey, int keyLen)
        {
            return dal.Delete(primaryKey, keyLen);
        }

        //实现IBll接口的Update()方法
        public bool Update(IEntity entity)
        {
            return dal.Update(entity);
        }

        //实现IBll接口的GetListByPrimaryKey()方法
        public List<IEntity> GetListByPrimaryKey(string primaryKey, int keyLen)
        {
            // Key and length go through unchanged, so the matching rule lives entirely in the data
            // layer.
            return dal.GetListByPrimaryKey(primaryKey, keyLen);
        }

        //实现IBll接口的GetCount()方法
        public int GetCount()
        {
            return dal.GetCount();
        }
    }
}
