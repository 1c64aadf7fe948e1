/*
 * Looks up role-permission rows in a text file and turns each matching line into a RoleEntity. The
 * constructor resolves the path of config.txt through TxtFile.GetDirectFileName into a static
 * field. GetListByPrimaryKey then hands that path, the key and its length to
 * TxtFile.GetListByForeignKey. It cuts each returned line at fixed byte offsets into four fields.
 * A RoleDAL must be constructed before the lookup so the path is set.
 */
using System;
using System.Text;
using System.Collections.Generic;
using BusinessLogic.Mobile.Interface;
using BusinessLogic.Mobile.Pub_Res;
using BusinessLogic.Mobile.Entity;

namespace BusinessLogic.Mobile.DataAccess
{
    //角色权限表数据访问层
    class RoleDAL : IDal
    {
        /// <summary>
        /// Shared by all instances and reassigned by every constructor call, so it stays empty
        /// until the first RoleDAL is built.
        /// </summary>
        static string filePath = string.Empty;

        public RoleDAL()
        {
            filePath = TxtFile.GetDirectFileName("config.txt");
        }

        //实现IDal接口的Read()方法
        public List<IEntity> Read()
        {
            throw new NotImplementedException();
        }

        //实现IDal接口的Insert()方法
        public bool Insert(IEntity entity)
        {
            throw new NotImplementedException();
        }

        //实现IDal接口的Delete()方法
        public int Delete(string primaryKey, int keyLen)
        {
            throw new NotImplementedException();
        }

        //实现IDal接口的Update()方法
        public bool Update(IEntity entity)
        {
            throw new NotImplementedException();
        }

        //实现IDal接口的GetListByPrimaryKey()方法
        public List<IEntity> GetListByPrimaryKey(string primaryKey, int keyLen)
        {
            List<IEntity> rows = new List<IEntity>();
            List<string> lines = TxtFile.GetListByForeignKey(filePath, keyLen, primaryKey);

            // With no matching lines the empty list is returned, never null.
            if (lines.Count > 0)
            {
                RoleEntity entity = null;
                byte[] bytes = null;
                byte[] roleID = null, powerID = null, powerName = null, logIndex = null;
                int index_1 = 0, index_2 = 0, index_3 = 0, index_4 = 0;

                foreach (string line in lines)
                {
                    entity = new RoleEntity();
                    // Offsets below count bytes in Encoding.Default, not characters, so a field
                    // holding multibyte text fits fewer characters than its width.
                    bytes = System.Text.Encoding.Default.GetBytes(line);    //把行内容以字节数组的形式返回
                    roleID = new byte[RoleEntity.roleIDLen];        //角色ID
                    powerID = new byte[RoleEntity.powerIDLen];      //权限ID
                    powerName = new byte[RoleEntity.powerNameLen];  //权限名称
                    logIndex = new byte[RoleEntity.logIndexLen];    //记录索引

                    // Fields lie end to end: each start is the previous start plus the previous
                    // width, so roleID begins at 0 and powerID at roleIDLen.
                    index_1 = 0;
                    index_2 = index_1 + RoleEntity.roleIDLen;
                    index_3 = index_2 + RoleEntity.powerIDLen;
                    index_4 = index_3 + RoleEntity.powerNameLen;

                    // Array.Copy throws ArgumentException when the line has fewer bytes than the
                    // four widths combined; bytes after the last field are ignored.
                    Array.Copy(bytes, index_1, roleID, 0, RoleEntity.roleIDLen);
                    Array.Copy(bytes, index_2, powerID, 0, RoleEntity.powerIDLen);
                    Array.Copy(bytes, index_3, powerName, 0, RoleEntity.powerNameLen);
                    Array.Copy(bytes, index_4, logIndex, 0, RoleEntity.logIndexLen);

                    // Decoded values keep any padding inside the field width, since nothing is
                    // trimmed.
                    entity.RoleID = System.Text.Encoding.Default.GetString(roleID, 0, RoleEntity.roleIDLen);
                    entity.PowerID = System.Text.Encoding.Default.GetString(powerID, 0, RoleEntity.powerIDLen);
                    entity.PowerName = System.Text.Encoding.Default.GetString(powerName, 0, RoleEntity.powerNameLen);
                    entity.LogIndex = System.Text.Encoding.Default.GetString(logIndex, 0, RoleEntity.logIndexLen);
                    rows.Add(entity);
                }//end foreach
            }
            return rows;
        }

        //实现IDal接口的GetRecordByIndex()方法
        public IEntity GetRecordByIndex(int index)
        {
            throw new NotImplementedException();
        }

        //实现IDal接口的GetCount()方法
        public int GetCount()
        {
            throw new NotImplementedException();
        }
    }
}
