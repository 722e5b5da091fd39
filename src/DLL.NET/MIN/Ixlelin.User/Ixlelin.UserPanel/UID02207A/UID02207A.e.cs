/*
 * Holds one record for the UID02207A screen as a plain property bag. Each business property
 * carries an AttributeMapping naming a table and column: twelve point at APMHDTM and four at
 * VARIABLE. UID02207AUI reads this object from the view and passes it to the model's retrieve,
 * default, add, update, delete and user-defined calls. Most handlers then swap the returned
 * instance into the view only when its Exceptions list is empty; retrieve instead checks
 * DATA_STATUS_CODE for "Verified". The framework block carries that status, the action codes and
 * the error list, and the security block holds access codes, a numeric right and audit stamps.
 */
using System;
using System.Xml.Serialization;
using System.Collections.Generic;
using Dot.StreamObject;
using Ixlelin.Framework.Util;

namespace Ixlelin.UserPanel
{
    /// <summary>
    /// WebEntity: ConstructorUserCodeType
    /// </summary>
    public class UID02207AE : EntityObject
    {
        // ================ [Start] Framework
        private string _APM_NO = "";
        /// <summary>
        /// Every string field here starts as an empty string, not null, so a freshly built entity
        /// reads back "" for any column never filled in.
        /// </summary>
        private string _COMP_CODE = "";
        private string _ODTP_STATUS = "";
        private string _ODTP_CODE = "";
        private string _CCY_CODE = "";
        /// <summary>
        /// Decimal fields start at 0, and nothing in this class checks that a rate or amount is
        /// positive or within any range.
        /// </summary>
        private decimal _XCHG_RATE = 0;
        private string _VEN_CODE = "";
        private string _VEN_NAME01 = "";
        private string _CHQ_NO = "";
        /// <summary>
        /// The two DateTime fields have no initializer, so until they are set they hold
        /// default(DateTime), midnight on 1 January of year 1.
        /// </summary>
        private DateTime _TRANS_DATE;
        private DateTime _EFFECT_DATE;
        private bool _DEPOSIT_BIT = false;
        private string _AP_ODTP_RMKS = "";
        private decimal _APM_DR_AMT = 0;
        private decimal _APM_CR_AMT = 0;
        private decimal _DIFF_DET_AMT = 0;

        /// <summary>
        /// ConstructorUserCodeType business attribute and property.constructor.
        /// </summary>

        [AttributeMapping(TableName = "APMHDTM", ColumnName = "APM_NO")]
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
        public Decimal XCHG_RATE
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

        /// <summary>
        /// Mapped to table name VARIABLE instead of APMHDTM, like the three amount properties
        /// below, so it is not listed as one of the APMHDTM columns.
        /// </summary>
        [AttributeMapping(TableName = "VARIABLE", ColumnName = "VEN_NAME01")]
        public string VEN_NAME01
        {
            set { _VEN_NAME01 = value; }
            get { return _VEN_NAME01; }
        }

        [AttributeMapping(TableName = "APMHDTM", ColumnName = "CHQ_NO")]
        public string CHQ_NO
        {
            set { _CHQ_NO = value; }
            get { return _CHQ_NO; }
        }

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
        /// Debit, credit and difference amounts are stored separately. No property here derives
        /// DIFF_DET_AMT from the other two, so a caller that changes one must set the others
        /// itself.
        /// </summary>
        [AttributeMapping(TableName = "VARIABLE", ColumnName = "APM_DR_AMT")]
        public Decimal APM_DR_AMT
        {
            set { _APM_DR_AMT = value; }
            get { return _APM_DR_AMT; }
        }

        [AttributeMapping(TableName = "VARIABLE", ColumnName = "APM_CR_AMT")]
        public Decimal APM_CR_AMT
        {
            set { _APM_CR_AMT = value; }
            get { return _APM_CR_AMT; }
        }

        [AttributeMapping(TableName = "VARIABLE", ColumnName = "DIFF_DET_AMT")]
        public Decimal DIFF_DET_AMT
        {
            set { _DIFF_DET_AMT = value; }
            get { return _DIFF_DET_AMT; }
        }

        /// <summary>
        /// WebException list info construct Others.
        /// </summary>

        public List<LogisticException> Exceptions = new List<LogisticException>();

        /// <summary>
        /// WebMember vatribute and Property.
        /// </summary> 

        private string _DATA_ATVT_CODE = "";
        /// <summary>
        /// A new entity starts as "Unproven". UID02207AUI.OnRetrieve copies a retrieved entity into
        /// the view only when this reads "Verified", so a result that never gets that value leaves
        /// the view's old record in place.
        /// </summary>
        private string _DATA_STATUS_CODE = "Unproven";
        /// <summary>
        /// TAB MAIN STATUS_CODE.
        /// </summary> 

        public string DATA_STATUS_CODE
        {
            get { return _DATA_STATUS_CODE; }
            set { _DATA_STATUS_CODE = value; }
        }
        /// <summary>
        /// MAIN MenuItem ATVT_CODE.
        /// </summary>
        public string DATA_ATVT_CODE
        {
            get { return _DATA_ATVT_CODE; }
            set { _DATA_ATVT_CODE = value; }
        }

        /// <summary>
        /// The setter stores any string unchecked, not only the NEW, EDIT and DIS values named in
        /// the summary.
        /// </summary>
        private string _ATVT_CODE = "";

        /// <summary>
        /// Action(NEW, EDIT, DIS)
        /// </summary>
        public string ATVT_CODE
        {
            get { return _ATVT_CODE; }
            set
            {
                _ATVT_CODE = value;
            }
        }

        /// <summary>
        /// Carried as a free string with the entity; nothing in this class reads it or derives
        /// anything from it.
        /// </summary>
        private string _P_DATA = "";
        public string P_DATA
        {
            get { return _P_DATA; }
            set { _P_DATA = value; }
        }

        /// <summary>
        /// Created together with the entity, so the Wxf getter returns an instance on a new object;
        /// the setter replaces that reference with whatever is assigned.
        /// </summary>
        private Wxf _Wxf = new Wxf();
        public Wxf Wxf
        {
            get { return _Wxf; }
            set { _Wxf = value; }
        }
        /// <summary>
        /// Primary key data.
        /// PK_DATA = Base64Encode("APM_NO=" & APM_NO)
        /// </summary>
        public string PK_DATA
        {
            // Computed on every read and never stored. For APM_NO "A1" it Base64-encodes the text
            // "APM_NO=A1"; an empty APM_NO still yields the encoding of "APM_NO=". The PICKUP
            // branch of UID02207AUI.OnRetrieve splits its options on '=' with Base64 decoding
            // switched on.
            get { return ZZGeneral.Base64Encoder(("APM_NO=" + APM_NO)); }
        }
        // ================ [End] Framework

        // ================ [Start] Security
        private string _USECURITY_CODE1 = "";
        /// <summary>
        /// Each security code is a plain string slot; this class attaches no checks or meaning to
        /// any of them.
        /// </summary>
        private string _USECURITY_CODE2 = "";
        private string _USECURITY_CODE3 = "";
        private string _USECURITY_CODE4 = "";
        private string _USECURITY_CODE5 = "";
        private string _USECURITY_CODE6 = "";
        /// <summary>
        /// A new entity starts with an access right of 50, not 0, so an entity whose right is never
        /// loaded still carries 50.
        /// </summary>
        private int _USECURITY_RIGHT = 50;
        /// <summary>
        /// Audit add and change stamps are kept as strings, not DateTime, so setting them involves
        /// no parsing or format check.
        /// </summary>
        private string _UZADD_DATE = "";
        private string _UZADD_USER = "";
        private string _UZCHG_DATE = "";
        private string _UZCHG_USER = "";
        /// <summary>Application column (USECURITY_CODE1)</summary>
        public string USECURITY_CODE1
        {
            set { _USECURITY_CODE1 = value; }
            get { return _USECURITY_CODE1; }
        }
        /// <summary>User Group</summary>
        public string USECURITY_CODE2
        {
            set { _USECURITY_CODE2 = value; }
            get { return _USECURITY_CODE2; }
        }
        public string USECURITY_CODE3
        {
            set { _USECURITY_CODE3 = value; }
            get { return _USECURITY_CODE3; }
        }
        public string USECURITY_CODE4
        {
            set { _USECURITY_CODE4 = value; }
            get { return _USECURITY_CODE4; }
        }
        public string USECURITY_CODE5
        {
            set { _USECURITY_CODE5 = value; }
            get { return _USECURITY_CODE5; }
        }
        public string USECURITY_CODE6
        {
            set { _USECURITY_CODE6 = value; }
            get { return _USECURITY_CODE6; }
        }
        public int USECURITY_RIGHT
        {
            set { _USECURITY_RIGHT = value; }
            get { return _USECURITY_RIGHT; }
        }
        public string UZADD_DATE
        {
            set { _UZADD_DATE = value; }
            get { return _UZADD_DATE; }
        }
        public string UZADD_USER
        {
            set { _UZADD_USER = value; }
            get { return _UZADD_USER; }
        }
        public string UZCHG_DATE
        {
            set { _UZCHG_DATE = value; }
            get { return _UZCHG_DATE; }
        }
        public string UZCHG_USER
        {
            set { _UZCHG_USER = value; }
            get { return _UZCHG_USER; }
        }
        // ================ [End] Security
    }
}
