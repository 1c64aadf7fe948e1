using System.Collections.Generic;
using BusinessLogic.Mobile.Interface;
using BusinessLogic.Mobile.DataAccess;

namespace BusinessLogic.Mobile.PT980BLL
{
    /// <summary>
    /// 用户数据Bll层
    /// </summary>
    public class userBll : IBll
    {
        /// <summary>
        /// The data-access object is shared statically. CheckUser depends on it actually being a
        /// UserDAL.
        /// </summary>
        private static readonly IDal dal = new UserDAL();

        /// <summary>
        /// 判断用户与密码是否匹配
        /// </summary>
        /// <param name="Uid">用户名</param>
        /// <param name="Pwd">密码</param>
        /// <returns>匹配成功:true;匹配失败:false</returns>
        public bool CheckUser(string Uid, string Pwd)
        {
            // The cast works only because the field is set to a UserDAL above. If it is assigned
            // another IDal type, the cast throws InvalidCastException.
            return ((UserDAL)dal).CheckUser(Uid, Pwd);
        }

        #region IBll 成员

        /// <summary>
        /// 读取文件数据，并将其填充到List<IEntity>中
        /// </summary>
        /// <returns>List<IEntity>列表</returns>
        public List<IEntity> Read()
        {
            // Each member below passes straight through to the shared UserDAL and adds no checks
            // of its own.
            return dal.Read();
        }

        /// <summary>
        /// 将一条数据插入到文件中
        /// </summary>
        /// <param name="entity">IEntity实体</param>
        /// <returns>bool</returns>
        public bool Insert(IEntity entity)
        {
            return dal.Insert(entity);
        }

        /// <summary>
        ///删除对应的记录，可能有多条
        /// </summary>
        /// <param name="primaryKey">选择的主键</param>
        /// <param name="keyLen">主键长度</param>
        /// <returns>删除的记录数</returns>
        public int Delete(string primaryKey, int keyLen)
        {
            // The returned value is the number of records removed. It can be more than one when
            // several records share the key prefix.
            return dal.Delete(primaryKey, keyLen);
        }


        /// <summary>
        /// 更新文件中的实体数据
        /// </summary>
        /// <param name="entity">要更新的实体</param>
        /// <returns>true:成功;false:失败</returns>
        public bool Update(IEntity entity)
        {
            return dal.Update(entity);
        }

        /// <summary>
        /// 按主键查询获得IEntity列表
        /// </summary>
        /// <param name="primaryKey">要查询的主键</param>
        /// <param name="keyLen">主键长度</param>
        /// <returns>List<IEntity>列表</returns>
        public List<IEntity> GetListByPrimaryKey(string primaryKey, int keyLen)
        {
            return dal.GetListByPrimaryKey(primaryKey, keyLen);
        }

        /// <summary>
        /// 获取表中的行数
        /// </summary>
        /// <returns>行数,int类型</returns>
        public int GetCount()
        {
            return dal.GetCount();
        }

        #endregion


    }
}
