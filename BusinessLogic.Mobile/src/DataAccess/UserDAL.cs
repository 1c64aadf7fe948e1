/*
 * Stores user records in a fixed-width text file, one record per slot of userEntity.nLen
 * positions, with UserCode, Uid, Pwd, Qx, Type and Role laid out back to back at the widths
 * userEntity declares. Writes pad each value with TxtFile.PadRightTrim and concatenate them; reads
 * turn each record string into bytes with Encoding.Default and cut it at cumulative offsets.
 * Lookups, deletes and updates locate a record through TxtFile.FindSortRecoder, whose results -1
 * and -2 the code treats as no match, and address it by index times nLen. Exceptions from TxtFile
 * are rethrown as plain Exception carrying the original's text.
 */
using System;
using System.Collections.Generic;
using System.Text;
using BusinessLogic.Mobile.Entity;
using BusinessLogic.Mobile.Pub_Res;
using BusinessLogic.Mobile.Interface;

namespace BusinessLogic.Mobile.DataAccess
{
    class UserDAL : IDal
    {
        /// <summary>
        /// Static, so every instance shares one path; each constructor call sets it again from
        /// user.txt.
        /// </summary>
        private static string filePath=string.Empty;
        public UserDAL()
        {
            filePath = TxtFile.GetDirectFileName("user.txt");
        }

        /// <summary>
        /// 验证用户名和密码
        /// </summary>
        /// <param name="Uid"></param>
        /// <param name="Pwd"></param>
        /// <returns></returns>
        public bool CheckUser(string Uid,string Pwd)
        {
            bool isSuc=false;
            int result = -1;
            StringBuilder strB = new StringBuilder();
            // The search key is the padded Uid followed by the padded Pwd, matching the two
            // adjacent fields that follow UserCode in each record.
            strB.Append(TxtFile.PadRightTrim(Uid, userEntity.uidLen));
            strB.Append(TxtFile.PadRightTrim(Pwd, userEntity.pwdLen));
            try
            {
                // Searches starting at offset userCodeLen for uidLen + pwdLen positions, so
                // UserCode is skipped and only the Uid and Pwd fields must match.
                result = TxtFile.FindSortRecoder(filePath, userEntity.nLen, strB.ToString(), userEntity.userCodeLen, userEntity.uidLen + userEntity.pwdLen);
                // Both -1 and -2 mean no match; any other result, including zero for the first
                // record, counts as a successful check.
                if (result != -1 && result != -2)
                {
                    // Records the checked user id in the static userEntity.UID, shared by all code
                    // that reads it, only after a match.
                    userEntity.UID = Uid;
                    isSuc=true;
					}
            }
            catch (Exception e)
            {
                // Rethrows as a plain Exception whose message is the full text of the original, so
                // callers see Exception rather than the original type.
                throw new Exception(e.ToString());
            }
            return isSuc;
        }

        /// <summary>
        /// 读取所有记录
        /// </summary>
        /// <returns></returns>
        public List<IEntity> Read()
        {
            List<IEntity> list = new List<IEntity>();
            string data = "";
            int count = 0;
            // The record count is taken once up front; indexes 0 to count - 1 are then read one by
            // one.
            count = GetCount();
            for (int i = 0; i < count; i++)
            {
                data = TxtFile.GetRecordByIndex(filePath, userEntity.nLen, i);
                // Indexes that yield an empty string are skipped, so the returned list can be
                // shorter than GetCount.
                if (data != string.Empty)
                {
                    userEntity entity = new userEntity();
                    // Field widths are counted in Encoding.Default bytes, not characters;
                    // Array.Copy throws if the record yields fewer bytes than the sum of all
                    // widths.
                    byte[] buf = Encoding.Default.GetBytes(data);
                    byte[] userCode = new byte[userEntity.userCodeLen];
                    byte[] uid = new byte[userEntity.uidLen];
                    byte[] pwd = new byte[userEntity.pwdLen];
                    byte[] qx = new byte[userEntity.qxLen];
                    byte[] type = new byte[userEntity.typeLen];
                    byte[] role = new byte[userEntity.roleLen];

                    int useCode_Start = 0;
                    // Each start is the previous start plus the previous width; for example Pwd
                    // begins at userCodeLen + uidLen.
                    int uid_Start = userEntity.userCodeLen;
                    int pwd_Start = uid_Start + userEntity.uidLen;
                    int qx_Start = pwd_Start + userEntity.pwdLen;
                    int type_Start = qx_Start + userEntity.qxLen;
                    int role_Start = type_Start + userEntity.typeLen;

                    Array.Copy(buf, useCode_Start, userCode, 0, userEntity.userCodeLen);
                    Array.Copy(buf, uid_Start, uid, 0, userEntity.uidLen);
                    Array.Copy(buf, pwd_Start, pwd, 0, userEntity.pwdLen);
                    Array.Copy(buf, qx_Start, qx, 0, userEntity.qxLen);
                    Array.Copy(buf, type_Start, type, 0, userEntity.typeLen);
                    Array.Copy(buf, role_Start, role, 0, userEntity.roleLen);

                    // Values keep their padding, since the decoded slices are not trimmed.
                    entity.UserCode = Encoding.Default.GetString(userCode, 0, userEntity.userCodeLen);
                    entity.Uid = Encoding.Default.GetString(uid, 0, userEntity.uidLen);
                    entity.Pwd = Encoding.Default.GetString(pwd, 0, userEntity.pwdLen);
                    entity.Qx = Encoding.Default.GetString(qx, 0, userEntity.qxLen);
                    entity.Type = Encoding.Default.GetString(type, 0, userEntity.typeLen);
                    entity.Role = Encoding.Default.GetString(role, 0, userEntity.roleLen);

                    list.Add((IEntity)entity);
                }
            }
            return list;
        }

        /// <summary>
        /// 新增一条记录
        /// </summary>
        /// <param name="entity"></param>
        /// <returns></returns>
        public bool Insert(IEntity entity)
        {
            // The direct cast throws InvalidCastException unless the entity is a userEntity.
            userEntity userInfo = (userEntity)entity;
            bool result=false;
            StringBuilder strB = new StringBuilder();
            strB.Append(TxtFile.PadRightTrim(userInfo.UserCode, userEntity.userCodeLen));
            strB.Append(TxtFile.PadRightTrim(userInfo.Uid, userEntity.uidLen));
            strB.Append(TxtFile.PadRightTrim(userInfo.Pwd, userEntity.pwdLen));
            strB.Append(TxtFile.PadRightTrim(userInfo.Qx, userEntity.qxLen));
            strB.Append(TxtFile.PadRightTrim(userInfo.Type, userEntity.typeLen));
            strB.Append(TxtFile.PadRightTrim(userInfo.Role, userEntity.roleLen));
            
            // A record is written only if the padded fields total exactly nLen - 2; the remaining
            // two positions of each slot are not part of this string. Any other length returns
            // false without touching the file.
            int Len = TxtFile.GetStringLength(strB.ToString());
            if (Len != userEntity.nLen - 2)
            {
                return false;
            }
            else
            {
                try
                {
                    // Writes the record through WriteFileLineData and returns whatever it reports.
                    result = TxtFile.WriteFileLineData(filePath, strB.ToString());
                }
                catch (Exception e)
                {
                    throw new Exception(e.ToString());
                }
                return result;
            }

           
        }

        /// <summary>
        /// 根据主键删除记录
        /// </summary>
        /// <param name="primaryKey"></param>
        /// <param name="keyLen"></param>
        /// <returns></returns>
        public int Delete(string primaryKey, int keyLen)
        {
            // Counts removed records; the return value is this count, not the per-delete result.
            int count = 0;
            bool result = false;
            int Index = -1;

            try
            {

                // Repeats the search after every deletion until it returns -1 (break below) or -2
                // (loop condition), so every record whose first keyLen positions match primaryKey
                // is removed.
                while (Index != -2)
                {
                    Index = TxtFile.FindSortRecoder(filePath, userEntity.nLen, primaryKey, 0, keyLen);
                    if (Index >= 0)
                    {
                        // Each hit is deleted by index with nLen as the record size; for example,
                        // two matching records give a return of 2.
                        result = TxtFile.DeleteFileRecoder(filePath, Index, userEntity.nLen);
                        count++;
                    }
                    else if (Index == -1)
                    {
                        break;
                    }
                }
            }
            catch (Exception e)
            {
                throw new Exception(e.ToString());
            }

            return count;
        }

        /// <summary>
        /// 更新一条记录
        /// </summary>
        /// <param name="entity"></param>
        /// <returns></returns>
        public bool Update(IEntity entity)
        {
            userEntity userInfo = (userEntity)entity;
            bool result = false;
            int Index = -1;

            StringBuilder strB = new StringBuilder();
            strB.Append(TxtFile.PadRightTrim(userInfo.UserCode, userEntity.userCodeLen));
            strB.Append(TxtFile.PadRightTrim(userInfo.Uid, userEntity.uidLen));
            strB.Append(TxtFile.PadRightTrim(userInfo.Pwd, userEntity.pwdLen));
            strB.Append(TxtFile.PadRightTrim(userInfo.Qx, userEntity.qxLen));
            strB.Append(TxtFile.PadRightTrim(userInfo.Type, userEntity.typeLen));
            strB.Append(TxtFile.PadRightTrim(userInfo.Role, userEntity.roleLen));
            
            // Locates the existing record by UserCode and Uid: each is trimmed, padded back to its
            // width and concatenated, then matched from offset 0 over userCodeLen + uidLen
            // positions. The search runs before the length check below.
            Index = TxtFile.FindSortRecoder(filePath, userEntity.nLen, TxtFile.PadRightTrim(userInfo.UserCode.Trim(), userEntity.userCodeLen)+TxtFile.PadRightTrim(userInfo.Uid.Trim(), userEntity.uidLen), 0, userEntity.uidLen + userEntity.userCodeLen);
            int Len = TxtFile.GetStringLength(strB.ToString());
            // Rejects a record whose padded length is not nLen - 2, returning false without
            // writing.
            if (Len != userEntity.nLen - 2)
            {
                return false;
            }
            else
            {
                try
                {
                    // A negative index from the search means no matching record, and the method
                    // returns false instead of inserting one.
                    if (Index >= 0)
                    {
                        // Overwrites nLen - 2 positions in place starting at Index * nLen; for
                        // example index 3 starts at 3 * nLen, leaving the two trailing positions
                        // of that slot as they were.
                        result = TxtFile.ChangeFileString(filePath, strB.ToString(), Index * userEntity.nLen, userEntity.nLen - 2);
                    }
                    else
                    {
                        return false;
                    }

                }
                catch (Exception e)
                {
                    throw new Exception(e.ToString());
                }
                return result;
            }
        }

        /// <summary>
        /// 根据主键返回实体类
        /// </summary>
        /// <param name="primaryKey"></param>
        /// <param name="keyLen"></param>
        /// <returns></returns>
        public List<IEntity> GetListByPrimaryKey(string primaryKey, int keyLen)
        {
            List<IEntity> list = new List<IEntity>();
            // TxtFile.GetListByForeignKey supplies the raw record strings for primaryKey with
            // keyLen; each is parsed with the same byte offsets as Read.
            List<string> tempList = TxtFile.GetListByForeignKey(filePath, keyLen, primaryKey);
            // When no strings come back, the empty list created above is returned.
            if (tempList.Count > 0)
            {
                foreach (string data in tempList)
                {
                    userEntity entity = new userEntity();
                    byte[] buf = Encoding.Default.GetBytes(data);
                    byte[] userCode = new byte[userEntity.userCodeLen];
                    byte[] uid = new byte[userEntity.uidLen];
                    byte[] pwd = new byte[userEntity.pwdLen];
                    byte[] qx = new byte[userEntity.qxLen];
                    byte[] type = new byte[userEntity.typeLen];
                    byte[] role = new byte[userEntity.roleLen];

                    int useCode_Start = 0;
                    int uid_Start = userEntity.userCodeLen;
                    int pwd_Start = uid_Start + userEntity.uidLen;
                    int qx_Start = pwd_Start + userEntity.pwdLen;
                    int type_Start = qx_Start + userEntity.qxLen;
                    int role_Start = type_Start + userEntity.typeLen;

                    Array.Copy(buf, useCode_Start, userCode, 0, userEntity.userCodeLen);
                    Array.Copy(buf, uid_Start, uid, 0, userEntity.uidLen);
                    Array.Copy(buf, pwd_Start, pwd, 0, userEntity.pwdLen);
                    Array.Copy(buf, qx_Start, qx, 0, userEntity.qxLen);
                    Array.Copy(buf, type_Start, type, 0, userEntity.typeLen);
                    Array.Copy(buf, role_Start, role, 0, userEntity.roleLen);

                    entity.UserCode = Encoding.Default.GetString(userCode, 0, userEntity.userCodeLen);
                    entity.Uid = Encoding.Default.GetString(uid, 0, userEntity.uidLen);
                    entity.Pwd = Encoding.Default.GetString(pwd, 0, userEntity.pwdLen);
                    entity.Qx = Encoding.Default.GetString(qx, 0, userEntity.qxLen);
                    entity.Type = Encoding.Default.GetString(type, 0, userEntity.typeLen);
                    entity.Role = Encoding.Default.GetString(role, 0, userEntity.roleLen);

                    list.Add((IEntity)entity);
                }
            }
            return list;
        }

        /// <summary>
        /// 根据唯一编号返回实体类
        /// </summary>
        /// <param name="index"></param>
        /// <returns></returns>
        public IEntity GetRecordByIndex(int index)
        {
            userEntity entity = new userEntity();
            try
            {
                // Reads the single record at index, counted from 0 as in Read, with nLen as the
                // record size.
                string data = TxtFile.GetRecordByIndex(filePath, userEntity.nLen, index);

                if (data != string.Empty)
                {

                    byte[] buf = Encoding.Default.GetBytes(data);
                    byte[] userCode = new byte[userEntity.userCodeLen];
                    byte[] uid = new byte[userEntity.uidLen];
                    byte[] pwd = new byte[userEntity.pwdLen];
                    byte[] qx = new byte[userEntity.qxLen];
                    byte[] type = new byte[userEntity.typeLen];
                    byte[] role = new byte[userEntity.roleLen];

                    int useCode_Start = 0;
                    int uid_Start = userEntity.userCodeLen;
                    int pwd_Start = uid_Start + userEntity.uidLen;
                    int qx_Start = pwd_Start + userEntity.pwdLen;
                    int type_Start = qx_Start + userEntity.qxLen;
                    int role_Start = type_Start + userEntity.typeLen;

                    Array.Copy(buf, useCode_Start, userCode, 0, userEntity.userCodeLen);
                    Array.Copy(buf, uid_Start, uid, 0, userEntity.uidLen);
                    Array.Copy(buf, pwd_Start, pwd, 0, userEntity.pwdLen);
                    Array.Copy(buf, qx_Start, qx, 0, userEntity.qxLen);
                    Array.Copy(buf, type_Start, type, 0, userEntity.typeLen);
                    Array.Copy(buf, role_Start, role, 0, userEntity.roleLen);


                    entity.UserCode = Encoding.Default.GetString(userCode, 0, userEntity.userCodeLen);
                    entity.Uid = Encoding.Default.GetString(uid, 0, userEntity.uidLen);
                    entity.Pwd = Encoding.Default.GetString(pwd, 0, userEntity.pwdLen);
                    entity.Qx = Encoding.Default.GetString(qx, 0, userEntity.qxLen);
                    entity.Type = Encoding.Default.GetString(type, 0, userEntity.typeLen);
                    entity.Role = Encoding.Default.GetString(role, 0, userEntity.roleLen);
                }
                else
                {
                    // An empty string from TxtFile yields null, so callers must check for null
                    // before using the entity.
                    return null;
                }

                return entity;

            }

            catch (Exception e)
            {
                throw new Exception(e.ToString());
            }

        }

        /// <summary>
        /// 获取记录总数
        /// </summary>
        /// <returns></returns>
        public int GetCount()
        {
            // Delegates to TxtFile with nLen as the record size; Read relies on this count for its
            // index range.
            return TxtFile.GetFileRecoderCount(filePath, userEntity.nLen);
        }
    }
}
