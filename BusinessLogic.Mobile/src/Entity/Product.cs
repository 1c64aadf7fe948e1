/*
 * Describes a product as code, name, unit, version and a HasCode value, with static readonly
 * widths that fix each field's size in a text record.
 */
using System;
using BusinessLogic.Mobile.Interface;
namespace BusinessLogic.Mobile.Entity
{
    public class Product:IEntity
    {
        public static readonly int prodCodeLen=10;
        public static readonly int prodNameLen=50;
        public static readonly int unitLen=8;
        public static readonly int versionLen=10;
        public static readonly int hasCodeLen=1;
        /// <summary>
        /// Sum of the five widths plus 2: 10 + 50 + 8 + 10 + 1 + 2 = 81.
        /// </summary>
        public static readonly int lineLen=prodCodeLen+prodNameLen+unitLen+versionLen+hasCodeLen+2;

        private string prodCode;
        public string ProdCode
        {
            get { return prodCode; }
            set { prodCode = value; }
        }
        private string prodName;
        public string ProdName
        {
            get { return prodName; }
            set { prodName = value; }
        }
        private string unit;
        public string Unit
        {
            get { return unit; }
            set { unit = value; }
        }
        private string version;
        public string Version
        {
            get { return version; }
            set { version = value; }
        }
        /// <summary>
        /// Stored as int although its record width hasCodeLen is one position, so only values of
        /// one digit fit that width.
        /// </summary>
        private int hasCode;
        public int HasCode
        {
            get { return hasCode; }
            set { hasCode = value; }
        }
    }
}
