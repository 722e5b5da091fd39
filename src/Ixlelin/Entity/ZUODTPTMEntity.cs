/*
 * Maps table ZUODTPTM, keyed by ODTP_CODE, with ODTP_CLASS_CODE text and an integer LAST_NO.
 */
using Dot.StreamObject;

namespace Ixlelin.Entity
{
    public class ZUODTPTMEntity : EntityObject
    {
        private string _ODTP_CODE = "";
        private string _ODTP_CLASS_CODE = "";
        /// <summary>
        /// Saving a Verified instance rewrites ODTP_CLASS_CODE and LAST_NO in the row matching
        /// ODTP_CODE.
        /// </summary>
        private int _LAST_NO = 0;

        [AttributeMapping(TableName = "ZUODTPTM", ColumnName = "ODTP_CODE", PrimaryKey = true)]
        public string ODTP_CODE
        {
            set { _ODTP_CODE = value; }
            get { return _ODTP_CODE; }
        }

        [AttributeMapping(TableName = "ZUODTPTM", ColumnName = "ODTP_CLASS_CODE")]
        public string ODTP_CLASS_CODE
        {
            set { _ODTP_CLASS_CODE = value; }
            get { return _ODTP_CLASS_CODE; }
        }

        [AttributeMapping(TableName = "ZUODTPTM", ColumnName = "LAST_NO")]
        public int LAST_NO
        {
            set { _LAST_NO = value; }
            get { return _LAST_NO; }
        }
    }
}
