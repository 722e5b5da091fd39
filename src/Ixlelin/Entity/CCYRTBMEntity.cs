/*
 * Maps table CCYRTBM, one row per CCY_CODE holding an XCHG_RATE, read and saved by StreamContext
 * by that code.
 */
using Dot.StreamObject;

namespace Ixlelin.Entity
{
    public class CCYRTBMEntity : EntityObject
    {
        private string _CCY_CODE = "";
        /// <summary>
        /// A NULL rate on read leaves 0.
        /// </summary>
        private decimal _XCHG_RATE = 0;

        [AttributeMapping(TableName = "CCYRTBM", ColumnName = "CCY_CODE", PrimaryKey = true)]
        public string CCY_CODE
        {
            set { _CCY_CODE = value; }
            get { return _CCY_CODE; }
        }

        [AttributeMapping(TableName = "CCYRTBM", ColumnName = "XCHG_RATE")]
        public decimal XCHG_RATE
        {
            set { _XCHG_RATE = value; }
            get { return _XCHG_RATE; }
        }
    }
}
