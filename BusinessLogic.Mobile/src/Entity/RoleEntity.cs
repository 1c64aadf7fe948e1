/*
 * Holds one role-to-power pairing as four string properties, plus static field widths that
 * describe a fixed-width line layout.
 */
using BusinessLogic.Mobile.Interface;
using System;
namespace BusinessLogic.Mobile.Entity
{
    public class RoleEntity: IEntity
    {
        private String roleID;       
        private String powerID;
        private String powerName;
        private String logIndex;

        public RoleEntity()
        {

        }

        /// <summary>
        /// Maps tag to PowerID, text to PowerName, and imgIndex (as text) to LogIndex. RoleID stays
        /// null.
        /// </summary>
        public RoleEntity(string tag, string text,int imgIndex)
        {
            this.PowerID = tag;
            this.PowerName = text;
            this.LogIndex = imgIndex.ToString();
        }

        #region 实体字段
         public string LogIndex
         {
             get { return logIndex; }
             set { logIndex = value; }
         }

         public string PowerName
         {
             get { return powerName; }
             set { powerName = value; }
         }

         public string PowerID
         {
             get { return powerID; }
             set { powerID = value; }
         }

         
        public string RoleID
         {
            get { return roleID; }
            set { roleID = value; }
         }
         #endregion

         public static int roleIDLen = 5;
         public static int powerIDLen = 5;
         public static int powerNameLen = 20;
         public static int logIndexLen = 5;

         /// <summary>
         /// Evaluated once at type initialization from the widths declared above it: 5 + 5 + 20 + 5
         /// + 2 = 37. These widths are public and writable, but assigning one later does not change
         /// lineLen.
         /// </summary>
         public static int lineLen = roleIDLen + powerIDLen + powerNameLen + logIndexLen + 2;

    }
}
