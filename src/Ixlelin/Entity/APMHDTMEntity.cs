/*
 * Maps a row of table APMHDTM, keyed by APM_NO alone. The row holds code columns, amounts, dates,
 * audit columns, six ZSECURITY_CODE columns and a ZSECURITY_RIGHT value. StreamContext saves every
 * mapped property here: updating all columns but APM_NO when the entity is Verified, and inserting
 * all of them otherwise. ZZDataPermission filters reads and writes of such rows by the
 * ZSECURITY_CODE columns, matched by number.
 */
using System;
using Dot.StreamObject;

namespace Ixlelin.Entity
{
    public class APMHDTMEntity : EntityObject
    {
        /// <summary>
        /// String fields start empty, so inserting a new entity writes '' rather than NULL for text
        /// that was never set, and a NULL read back leaves the current value.
        /// </summary>
        private string _APM_NO = "";
        private string _COMP_CODE = "";
        private string _ODTP_STATUS = "";
        private string _ODTP_CODE = "";
        private string _CCY_CODE = "";
        /// <summary>
        /// XCHG_RATE passes through ToDb unchanged and is sent as a decimal parameter.
        /// </summary>
        private decimal _XCHG_RATE = 0;
        private string _VEN_CODE = "";
        private string _CHQ_NO = "";
        /// <summary>
        /// Unset DateTime fields hold DateTime.MinValue, which ToDb writes as NULL. Reading NULL
        /// back leaves them at MinValue.
        /// </summary>
        private DateTime _TRANS_DATE;
        private DateTime _EFFECT_DATE;
        /// <summary>
        /// DEPOSIT_BIT is written as 1 or 0 and read back through Convert.ChangeType, so a numeric
        /// or bool column converts to true or false.
        /// </summary>
        private bool _DEPOSIT_BIT = false;
        private string _AP_ODTP_RMKS = "";
        private DateTime _ZADD_DATE;
        private string _ZADD_USER = "";
        private DateTime _ZCHG_DATE;
        private string _ZCHG_USER = "";
        private string _ZSECURITY_CODE1 = "";
        private string _ZSECURITY_CODE2 = "";
        private string _ZSECURITY_CODE3 = "";
        private string _ZSECURITY_CODE4 = "";
        private string _ZSECURITY_CODE5 = "";
        private string _ZSECURITY_CODE6 = "";
        private int _ZSECURITY_RIGHT = 0;

        /// <summary>
        /// APM_NO is the only key, so an UPDATE sets every other column here and a DELETE removes
        /// by APM_NO alone.
        /// </summary>
        [AttributeMapping(TableName = "APMHDTM", ColumnName = "APM_NO", PrimaryKey = true)]
        public string APM_NO
        {
            set { _APM_NO = value; }
            get { return _APM_NO; }
        }

        [AttributeMapping(TableName = "APMHDTM", ColumnName = "COMP_CODE")]
        public string COMP_CODE
        {
            set { _COMP_CODE = value; }
            get { return _COMP_CODE; }
        }

        [AttributeMapping(TableName = "APMHDTM", ColumnName = "ODTP_STATUS")]
        public string ODTP_STATUS
        {
            set { _ODTP_STATUS = value; }
            get { return _ODTP_STATUS; }
        }

        [AttributeMapping(TableName = "APMHDTM", ColumnName = "ODTP_CODE")]
        public string ODTP_CODE
        {
            set { _ODTP_CODE = value; }
            get { return _ODTP_CODE; }
        }

        [AttributeMapping(TableName = "APMHDTM", ColumnName = "CCY_CODE")]
        public string CCY_CODE
        {
            set { _CCY_CODE = value; }
            get { return _CCY_CODE; }
        }

        [AttributeMapping(TableName = "APMHDTM", ColumnName = "XCHG_RATE")]
        public decimal XCHG_RATE
        {
            set { _XCHG_RATE = value; }
            get { return _XCHG_RATE; }
        }

        [AttributeMapping(TableName = "APMHDTM", ColumnName = "VEN_CODE")]
        public string VEN_CODE
        {
            set { _VEN_CODE = value; }
            get { return _VEN_CODE; }
        }

        [AttributeMapping(TableName = "APMHDTM", ColumnName = "CHQ_NO")]
        public string CHQ_NO
        {
            set { _CHQ_NO = value; }
            get { return _CHQ_NO; }
        }

        /// <summary>
        /// Dates are stored as yyyy-MM-dd HH:mm:ss text, so any fraction of a second is lost on
        /// save.
        /// </summary>
        [AttributeMapping(TableName = "APMHDTM", ColumnName = "TRANS_DATE")]
        public DateTime TRANS_DATE
        {
            set { _TRANS_DATE = value; }
            get { return _TRANS_DATE; }
        }

        [AttributeMapping(TableName = "APMHDTM", ColumnName = "EFFECT_DATE")]
        public DateTime EFFECT_DATE
        {
            set { _EFFECT_DATE = value; }
            get { return _EFFECT_DATE; }
        }

        [AttributeMapping(TableName = "APMHDTM", ColumnName = "DEPOSIT_BIT")]
        public bool DEPOSIT_BIT
        {
            set { _DEPOSIT_BIT = value; }
            get { return _DEPOSIT_BIT; }
        }

        [AttributeMapping(TableName = "APMHDTM", ColumnName = "AP_ODTP_RMKS")]
        public string AP_ODTP_RMKS
        {
            set { _AP_ODTP_RMKS = value; }
            get { return _AP_ODTP_RMKS; }
        }

        /// <summary>
        /// The audit dates and users are plain mapped columns; saving does not fill them, so
        /// callers set them before SaveChanges.
        /// </summary>
        [AttributeMapping(TableName = "APMHDTM", ColumnName = "ZADD_DATE")]
        public DateTime ZADD_DATE
        {
            set { _ZADD_DATE = value; }
            get { return _ZADD_DATE; }
        }

        [AttributeMapping(TableName = "APMHDTM", ColumnName = "ZADD_USER")]
        public string ZADD_USER
        {
            set { _ZADD_USER = value; }
            get { return _ZADD_USER; }
        }

        [AttributeMapping(TableName = "APMHDTM", ColumnName = "ZCHG_DATE")]
        public DateTime ZCHG_DATE
        {
            set { _ZCHG_DATE = value; }
            get { return _ZCHG_DATE; }
        }

        [AttributeMapping(TableName = "APMHDTM", ColumnName = "ZCHG_USER")]
        public string ZCHG_USER
        {
            set { _ZCHG_USER = value; }
            get { return _ZCHG_USER; }
        }

        /// <summary>
        /// ZSECURITY_CODE1 through ZSECURITY_CODE6 are the columns that ZZDataPermission compares,
        /// by number, with the user's SECURITY_CODE1 through SECURITY_CODE6.
        /// </summary>
        [AttributeMapping(TableName = "APMHDTM", ColumnName = "ZSECURITY_CODE1")]
        public string ZSECURITY_CODE1
        {
            set { _ZSECURITY_CODE1 = value; }
            get { return _ZSECURITY_CODE1; }
        }

        [AttributeMapping(TableName = "APMHDTM", ColumnName = "ZSECURITY_CODE2")]
        public string ZSECURITY_CODE2
        {
            set { _ZSECURITY_CODE2 = value; }
            get { return _ZSECURITY_CODE2; }
        }

        [AttributeMapping(TableName = "APMHDTM", ColumnName = "ZSECURITY_CODE3")]
        public string ZSECURITY_CODE3
        {
            set { _ZSECURITY_CODE3 = value; }
            get { return _ZSECURITY_CODE3; }
        }

        [AttributeMapping(TableName = "APMHDTM", ColumnName = "ZSECURITY_CODE4")]
        public string ZSECURITY_CODE4
        {
            set { _ZSECURITY_CODE4 = value; }
            get { return _ZSECURITY_CODE4; }
        }

        [AttributeMapping(TableName = "APMHDTM", ColumnName = "ZSECURITY_CODE5")]
        public string ZSECURITY_CODE5
        {
            set { _ZSECURITY_CODE5 = value; }
            get { return _ZSECURITY_CODE5; }
        }

        [AttributeMapping(TableName = "APMHDTM", ColumnName = "ZSECURITY_CODE6")]
        public string ZSECURITY_CODE6
        {
            set { _ZSECURITY_CODE6 = value; }
            get { return _ZSECURITY_CODE6; }
        }

        /// <summary>
        /// ZSECURITY_RIGHT is saved like the other columns but is not one of the terms
        /// ZZDataPermission adds.
        /// </summary>
        [AttributeMapping(TableName = "APMHDTM", ColumnName = "ZSECURITY_RIGHT")]
        public int ZSECURITY_RIGHT
        {
            set { _ZSECURITY_RIGHT = value; }
            get { return _ZSECURITY_RIGHT; }
        }
    }
}
