/*
 * Maps table ZNCOMPTM, whose only column is the key COMP_CODE, so a read by key just tells through
 * Verified whether the code exists.
 */
using Dot.StreamObject;

namespace Ixlelin.Entity
{
    public class ZNCOMPTMEntity : EntityObject
    {
        private string _COMP_CODE = "";

        [AttributeMapping(TableName = "ZNCOMPTM", ColumnName = "COMP_CODE", PrimaryKey = true)]
        public string COMP_CODE
        {
            set { _COMP_CODE = value; }
            get { return _COMP_CODE; }
        }
    }
}
