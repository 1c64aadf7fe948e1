using System.Collections.Generic;

namespace BusinessLogic.Mobile.Interface
{
    //数据访问层接口
    public interface IDal
    {
        //读取所有信息
        List<IEntity> Read();

        //插入
        bool Insert(IEntity entity);

        //删除
        int Delete(string primaryKey, int keyLen);

        //更新
        bool Update(IEntity entity);

        /// <summary>
        /// 根据主键查找
        /// </summary>
        /// <param name="primaryKey">主键</param>
        /// <param name="keyLen">主键长度</param>
        /// <returns>IEntity类型的集合</returns>
        List<IEntity> GetListByPrimaryKey(string primaryKey, int keyLen);

        /// <summary>
        /// 根据行号获取
        /// </summary>
        /// <param name="index">行号</param>
        /// <returns>IEntity类型</returns>
        IEntity GetRecordByIndex(int index);

        /// <summary>
        /// 获取数据的总行数
        /// </summary>
        /// <returns>数据总行数</returns>
        int GetCount();
    }
}
