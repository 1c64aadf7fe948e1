/*
 * Holds two kinds of state. Static strings and widths are shared process-wide by every instance,
 * while per-instance user fields are exposed through properties. The static strings start empty
 * and nothing in this class changes them. The widths describe a fixed-width line whose total,
 * nLen, is computed once from them.
 */
using System;
using BusinessLogic.Mobile.Interface;

namespace BusinessLogic.Mobile.Entity
{
    /// <summary>
    /// 员工实体类
    /// </summary>
    public class userEntity : IEntity
    {
        /// <summary>
        /// One value for the whole process, not per instance; it stays empty until something
        /// assigns it.
        /// </summary>
        public static string UCode = string.Empty;
        public static string UID = string.Empty;
        public static string TypeID = string.Empty;
        public static string RoleID = string.Empty;
        public static string XTST_NO = string.Empty;
        public static string XTCU_NO = string.Empty;
        public static string XTWEBurl = string.Empty;
        public static string XTsp_no = string.Empty;
        public static string XTscu_no = string.Empty;
        /// <summary>
        /// The widths are plain static, not readonly, so they can be reassigned at run time.
        /// </summary>
        public static int userCodeLen = 4;
        public static int uidLen = 20;
        public static int pwdLen = 32;
        public static int qxLen = 2;
        public static int typeLen = 2;
        public static int roleLen = 2;
        /// <summary>
        /// Computed once when the type initializes, from the widths as declared: 4 + 20 + 32 + 2 +
        /// 2 + 2 + 2 = 64. Changing a width later does not update nLen. It must stay declared after
        /// the widths, since static initializers run in text order.
        /// </summary>
        public static int nLen = userCodeLen + uidLen + pwdLen + qxLen + typeLen + roleLen + 2;

        #region 成员变量
        private string userCode;
        private string uid;
        private string pwd;
        private string qx;
        private string type;
        private string role;
        private string st_no;
        private string cu_no;
        #endregion

        #region 构造函数
        /// <summary>
        /// Sets every string field to empty except role, which stays null until Role is set.
        /// </summary>
        public userEntity()
        {
            userCode = string.Empty;
            uid = string.Empty;
            pwd = string.Empty;
            qx = string.Empty;
            type = string.Empty;
            st_no = string.Empty;
            cu_no = string.Empty;
        }
        #endregion

        #region 成员函数
        public string UserCode
        {
            get
            {
                return userCode;
            }
            set
            {
                userCode = value;
            }
        }
        public string Uid
        {
            get
            {
                return uid;
            }
            set
            {
                uid = value;
            }
        }
        public string Pwd
        {
            get
            {
                return pwd;
            }
            set
            {
                pwd = value;
            }
        }
        public string Qx
        {
            get
            {
                return qx;
            }
            set
            {
                qx = value;
            }
        }
        public string Type
        {
            get
            {
                return type;
            }
            set
            {
                type = value;
            }
        }
        public string Role
        {
            get
            {
                return role;
            }
            set
            {
                role = value;
            }
        }
        /// <summary>
        /// A per-instance value, stored apart from the static XTST_NO despite the similar name.
        /// </summary>
        public string XTst_no
        {
            get
            {
                return st_no;
            }
            set
            {
                st_no = value;
            }
        }

        /// <summary>
        /// A per-instance value, stored apart from the static XTCU_NO.
        /// </summary>
        public string XTcu_no
        {
            get
            {
                return cu_no;
            }
            set
            {
                cu_no = value;
            }
        }
        #endregion
    }
}
