/*
 * Maps table VENRTBM, one row per VEN_CODE holding its VEN_NAME01 text, read and saved by that
 * code.
 */
using Dot.StreamObject;

namespace Ixlelin.Entity
{
    public class VENRTBMEntity : EntityObject
    {
        private string _VEN_CODE = "";
        /// <summary>
        /// The name stays empty when the column is NULL.
        /// </summary>
        private string _VEN_NAME01 = "";

        [AttributeMapping(TableName = "VENRTBM", ColumnName = "VEN_CODE", PrimaryKey = true)]
        public string VEN_CODE
        {
            set { _VEN_CODE = value; }
            get { return _VEN_CODE; }
        }

        [AttributeMapping(TableName = "VENRTBM", ColumnName = "VEN_NAME01")]
        public string VEN_NAME01
        {
            set { _VEN_NAME01 = value; }
            get { return _VEN_NAME01; }
        }
    }
}
