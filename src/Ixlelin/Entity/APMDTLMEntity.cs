/*
 * Maps a row of table APMDTLM, keyed by APM_NO and APM_DET_SEQ together. StreamContext therefore
 * reads, updates and deletes a row only when both values match.
 */
using Dot.StreamObject;

namespace Ixlelin.Entity
{
    public class APMDTLMEntity : EntityObject
    {
        private string _APM_NO = "";
        private int _APM_DET_SEQ = 0;
        /// <summary>
        /// The amount starts at 0 and stays 0 when the column reads as NULL.
        /// </summary>
        private decimal _APM_DET_AMT = 0;

        [AttributeMapping(TableName = "APMDTLM", ColumnName = "APM_NO", PrimaryKey = true)]
        public string APM_NO
        {
            set { _APM_NO = value; }
            get { return _APM_NO; }
        }

        [AttributeMapping(TableName = "APMDTLM", ColumnName = "APM_DET_SEQ", PrimaryKey = true)]
        public int APM_DET_SEQ
        {
            set { _APM_DET_SEQ = value; }
            get { return _APM_DET_SEQ; }
        }

        [AttributeMapping(TableName = "APMDTLM", ColumnName = "APM_DET_AMT")]
        public decimal APM_DET_AMT
        {
            set { _APM_DET_AMT = value; }
            get { return _APM_DET_AMT; }
        }
    }
}
