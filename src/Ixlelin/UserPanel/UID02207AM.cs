/*
 * Business logic for one header record kept in table APMHDTM, keyed by APM_NO, with detail rows in
 * APMDTLM. Initialize has to run first, because it hands the inherited Trans, ZZLiveBlock and
 * ZZLOGON_ID to the helper objects that every other method uses. AddNew and Update call Verify,
 * which checks required fields and looks up codes in reference tables, before they write the
 * header. Retrieves and the write methods then fill display fields from the currency and vendor
 * tables and total the detail amounts. Most problems are added to _Entity.Exceptions and returned;
 * a failed status check throws instead. The query fields and _DataPermission.TABLE_NAME are shared
 * and overwritten by each lookup.
 */
using Ixlelin.Entity;
using Ixlelin.Framework;
using Ixlelin.Framework.Business;
using Ixlelin.Framework.Util;
using System;
using System.Collections.Generic;
using System.Reflection;
using Dot.StreamObject;

namespace Ixlelin.UserPanel
{
    /// <summary>
    /// Every public method reads Trans, ZZLiveBlock and ZZLOGON_ID from BLogic. Initialize copies
    /// them into the helpers, so they must be set before Initialize is called.
    /// </summary>
    public class UID02207AM : BLogic
    {
        /// <summary>
        /// Used as the source tag in every ZZTrace.Debug call in this class.
        /// </summary>
        private const string ZFILE_NAME = "UID02207AM";
        private const string IXLELIN_EDITION = "MIN";

        /// <summary>
        /// Scratch query object, replaced by each lookup. It holds only the most recent query and
        /// carries nothing useful from one call to the next.
        /// </summary>
        private CriteriaRetrieve objRetrieveEntity;
        /// <summary>
        /// Result list of the most recent lookup. It is read at once after each retrieve, before
        /// the next lookup overwrites it.
        /// </summary>
        private List<EntityObject> objEntityContainer;
        /// <summary>
        /// Root condition of whichever query is being built. Several methods reassign it in the
        /// middle of their work, so it always refers to the latest query.
        /// </summary>
        private Condition objCondition;
        /// <summary>
        /// Supplies the field values used by Default. It is keyed by the UID_CODE set in the
        /// constructor.
        /// </summary>
        private ZZDefault objDefault = new ZZDefault();
        /// <summary>
        /// TABLE_NAME on this object persists across calls. Most lookups assign it before
        /// AccessCondition, but Retrieves and Delete filter without assigning it, so they use the
        /// last value left.
        /// </summary>
        private ZZDataPermission _DataPermission = new ZZDataPermission();// **資料權限物件**
        private ZZDocsPermission _DocsPermission = new ZZDocsPermission();// **文件權限物件**
        private ZZSetting _Setting = new ZZSetting();// **環境設定物件**
        private XConvert _Convert = new XConvert();// **資料格式轉換物件**

        /// <summary>
        /// Sets the same screen code, "UID02207A", that the permission checks and Search pass as
        /// literals.
        /// </summary>
        public UID02207AM()
        {
            objDefault.UID_CODE = "UID02207A";
        }

        #region Initialize
        /// <summary>
        /// 初始化
        /// </summary>
        public void Initialize()
        {
            // These assignments give the helpers the transaction and context they query through.
            // No helper gets them anywhere else.
            objDefault.ZZLiveBlock = this.ZZLiveBlock;
            objDefault.Trans = this.Trans;
            objDefault.ZZLOGON_ID = this.ZZLOGON_ID;

            _Convert.ZZLiveBlock = this.ZZLiveBlock;
            _Convert.Trans = this.Trans;

            _DataPermission.ZZLiveBlock = this.ZZLiveBlock;
            _DataPermission.Trans = this.Trans;
            // The header table is selected before DataAccessRight so that the loaded rights belong
            // to APMHDTM. AddNew repeats this pair to read ACCESS_AUTH.
            _DataPermission.TABLE_NAME = "APMHDTM";
            _DataPermission.ZZLOGON_ID = this.ZZLOGON_ID;
            _DataPermission.DataAccessRight();

            // Only the transaction and block are set here, because the logon id is passed to
            // AccessRight on each call.
            _DocsPermission.ZZLiveBlock = this.ZZLiveBlock;
            _DocsPermission.Trans = this.Trans;

            // Used only by Retrieves, which reads the sort-direction setting from it.
            _Setting.ZZLOGON_ID = this.ZZLOGON_ID;
            _Setting.Trans = this.Trans;
        }
        #endregion

        #region Verify
        /// <summary>
        /// 資料正確性確認
        /// </summary>
        public UID02207AE Verify(UID02207AE _Entity)
        {
            // Trims the key first so the header lookup below matches the stored value. Calling
            // Trim on a null APM_NO throws a NullReferenceException before any other check runs.
            _Entity.APM_NO = _Entity.APM_NO.Trim();

            // Each of these eight presence checks adds its own DataMiss entry, so every missing
            // field is reported at once rather than only the first.
            if (Util.IsNullOrEmpty(_Entity.COMP_CODE))
            {
                _Entity.Exceptions.Add(new LogisticException("COMP_CODE", "DataMiss", ""));
            }
            if (Util.IsNullOrEmpty(_Entity.ODTP_CODE))
            {
                _Entity.Exceptions.Add(new LogisticException("ODTP_CODE", "DataMiss", ""));
            }
            if (Util.IsNullOrEmpty(_Entity.CCY_CODE))
            {
                _Entity.Exceptions.Add(new LogisticException("CCY_CODE", "DataMiss", ""));
            }
            if (Util.IsNullOrEmpty(_Entity.XCHG_RATE))
            {
                _Entity.Exceptions.Add(new LogisticException("XCHG_RATE", "DataMiss", ""));
            }
            if (Util.IsNullOrEmpty(_Entity.VEN_CODE))
            {
                _Entity.Exceptions.Add(new LogisticException("VEN_CODE", "DataMiss", ""));
            }
            if (Util.IsNullOrEmpty(_Entity.CHQ_NO))
            {
                _Entity.Exceptions.Add(new LogisticException("CHQ_NO", "DataMiss", ""));
            }
            if (Util.IsNullOrEmpty(_Entity.TRANS_DATE))
            {
                _Entity.Exceptions.Add(new LogisticException("TRANS_DATE", "DataMiss", ""));
            }
            if (Util.IsNullOrEmpty(_Entity.EFFECT_DATE))
            {
                _Entity.Exceptions.Add(new LogisticException("EFFECT_DATE", "DataMiss", ""));
            }

            // Lookups run only for codes that are present, so a missing code yields DataMiss alone
            // and never a second DataNotFd. This block shows the pattern: at most one row, an
            // equality condition, the data-permission filter for that table, then the retrieve.
            if (!Util.IsNullOrEmpty(_Entity.COMP_CODE))
            {
                objRetrieveEntity = new CriteriaRetrieve(typeof(ZNCOMPTMEntity));
                objRetrieveEntity.Top = 1;
                objCondition = objRetrieveEntity.NewCondition();
                objCondition.Equals("COMP_CODE", _Entity.COMP_CODE);
                // TABLE_NAME must be set before AccessCondition so that the permission filter is
                // built for the table being queried.
                _DataPermission.TABLE_NAME = "ZNCOMPTM";
                _DataPermission.AccessCondition(objCondition);
                objEntityContainer = Trans.RetrieveEntitys(objRetrieveEntity);

                // No row and a row that is not Verified both give DataNotFd carrying the entered
                // value. A verified row replaces the input code with the stored one.
                if (objEntityContainer.Count == 0)
                {
                    _Entity.Exceptions.Add(new LogisticException("COMP_CODE", "DataNotFd", _Entity.COMP_CODE));
                }
                else
                {
                    ZNCOMPTMEntity objZNCOMPTMEntity = (ZNCOMPTMEntity)objEntityContainer[0];

                    if (objZNCOMPTMEntity.Verified)
                    {
                        _Entity.COMP_CODE = objZNCOMPTMEntity.COMP_CODE;
                    }
                    else
                    {
                        _Entity.Exceptions.Add(new LogisticException("COMP_CODE", "DataNotFd", _Entity.COMP_CODE));
                    }
                }
            }
            // The same lookup for the order type. XCHG_RATE, CHQ_NO and both dates are only
            // checked for presence and are never looked up.
            if (!Util.IsNullOrEmpty(_Entity.ODTP_CODE))
            {
                objRetrieveEntity = new CriteriaRetrieve(typeof(ZUODTPTMEntity));
                objRetrieveEntity.Top = 1;
                objCondition = objRetrieveEntity.NewCondition();
                objCondition.Equals("ODTP_CODE", _Entity.ODTP_CODE);
                _DataPermission.TABLE_NAME = "ZUODTPTM";
                _DataPermission.AccessCondition(objCondition);
                objEntityContainer = Trans.RetrieveEntitys(objRetrieveEntity);

                if (objEntityContainer.Count == 0)
                {
                    _Entity.Exceptions.Add(new LogisticException("ODTP_CODE", "DataNotFd", _Entity.ODTP_CODE));
                }
                else
                {
                    ZUODTPTMEntity objZUODTPTMEntity = (ZUODTPTMEntity)objEntityContainer[0];
                    if (objZUODTPTMEntity.Verified)
                    {
                        _Entity.ODTP_CODE = objZUODTPTMEntity.ODTP_CODE;
                    }
                    else
                    {
                        _Entity.Exceptions.Add(new LogisticException("ODTP_CODE", "DataNotFd", _Entity.ODTP_CODE));
                    }
                }
            }
            // Currency lookup. Unlike Default and Retrieves, this one does not touch XCHG_RATE.
            if (!Util.IsNullOrEmpty(_Entity.CCY_CODE))
            {
                objRetrieveEntity = new CriteriaRetrieve(typeof(CCYRTBMEntity));
                objRetrieveEntity.Top = 1;
                objCondition = objRetrieveEntity.NewCondition();
                objCondition.Equals("CCY_CODE", _Entity.CCY_CODE);
                _DataPermission.TABLE_NAME = "CCYRTBM";
                _DataPermission.AccessCondition(objCondition);
                objEntityContainer = Trans.RetrieveEntitys(objRetrieveEntity);

                if (objEntityContainer.Count == 0)
                {
                    _Entity.Exceptions.Add(new LogisticException("CCY_CODE", "DataNotFd", _Entity.CCY_CODE));
                }
                else
                {
                    CCYRTBMEntity objCCYRTBMEntity = (CCYRTBMEntity)objEntityContainer[0];
                    if (objCCYRTBMEntity.Verified)
                    {
                        _Entity.CCY_CODE = objCCYRTBMEntity.CCY_CODE;
                    }
                    else
                    {
                        _Entity.Exceptions.Add(new LogisticException("CCY_CODE", "DataNotFd", _Entity.CCY_CODE));
                    }
                }
            }
            // Vendor lookup. VEN_NAME01 is not filled here; that happens in Default, Retrieves,
            // AddNew and Update.
            if (!Util.IsNullOrEmpty(_Entity.VEN_CODE))
            {
                objRetrieveEntity = new CriteriaRetrieve(typeof(VENRTBMEntity));
                objRetrieveEntity.Top = 1;
                objCondition = objRetrieveEntity.NewCondition();
                objCondition.Equals("VEN_CODE", _Entity.VEN_CODE);
                _DataPermission.TABLE_NAME = "VENRTBM";
                _DataPermission.AccessCondition(objCondition);
                objEntityContainer = Trans.RetrieveEntitys(objRetrieveEntity);

                if (objEntityContainer.Count == 0)
                {
                    _Entity.Exceptions.Add(new LogisticException("VEN_CODE", "DataNotFd", _Entity.VEN_CODE));
                }
                else
                {
                    VENRTBMEntity objVENRTBMEntity = (VENRTBMEntity)objEntityContainer[0];
                    if (objVENRTBMEntity.Verified)
                    {
                        _Entity.VEN_CODE = objVENRTBMEntity.VEN_CODE;
                    }
                    else
                    {
                        _Entity.Exceptions.Add(new LogisticException("VEN_CODE", "DataNotFd", _Entity.VEN_CODE));
                    }
                }
            }

            // This header lookup adds no data-permission filter, so a row the user cannot see
            // still takes part in the status check.
            CriteriaRetrieve objCR1 = new CriteriaRetrieve(typeof(APMHDTMEntity));
            objCondition = objCR1.NewCondition();
            objCondition.Equals("APM_NO", _Entity.APM_NO);

            EntityObject obj = Trans.RetrieveEntity(objCR1);

            // A null result means no header has this APM_NO yet. That is the usual case for
            // AddNew, and then no status check runs.
            if (obj != null)
            {
                APMHDTMEntity objAPMHDTMEntity = (APMHDTMEntity)obj;
                ZZStatusCheck objZZStatusCheck = new ZZStatusCheck();
                objZZStatusCheck.Trans = this.Trans;

                // Asks whether the caller's ATVT_CODE (ADDNEW, UPDATE or DELETE as set by the
                // callers) is allowed for the stored ODTP_STATUS under the rule set ODTP_CODE_HD.
                // Failure throws, skipping the callers' Exceptions.Count test, so the error leaves
                // through the caller.
                if (!objZZStatusCheck.Validate("ODTP_CODE_HD", objAPMHDTMEntity.ODTP_STATUS, _Entity.ATVT_CODE))
                {
                    throw new LogisticException("ODTP_STATUS", objZZStatusCheck.Caption, objAPMHDTMEntity.ODTP_STATUS);
                }
            }

            return _Entity;
        }

        /// <summary>
        /// Returns a new list holding the same entity objects in input order, each with its own
        /// Exceptions. A status-check throw for one entity stops the loop, and the later entities
        /// are left unchecked.
        /// </summary>
        public List<UID02207AE> Verify(List<UID02207AE> _Entitys)
        {
            List<UID02207AE> objEntitys = new List<UID02207AE>();

            foreach (UID02207AE _Entity in _Entitys)
            {
                objEntitys.Add(Verify(_Entity));
            }

            return objEntitys;
        }
        #endregion

        #region Default
        /// <summary>
        /// 當新增一筆資料時，預設參考前一筆的資料值或是依照使用者設定值自動產生
        /// </summary>
        public UID02207AE Default(UID02207AE _Entity)
        {
            // Each field is replaced by what objDefault.getDefault returns for its column name and
            // current value. Every field of the form goes through this, including the totals and
            // APM_NO.
            _Entity.APM_NO = objDefault.getDefault("APM_NO", _Entity.APM_NO);
            _Entity.COMP_CODE = objDefault.getDefault("COMP_CODE", _Entity.COMP_CODE);
            _Entity.ODTP_STATUS = objDefault.getDefault("ODTP_STATUS", _Entity.ODTP_STATUS);
            _Entity.ODTP_CODE = objDefault.getDefault("ODTP_CODE", _Entity.ODTP_CODE);
            _Entity.CCY_CODE = objDefault.getDefault("CCY_CODE", _Entity.CCY_CODE);
            _Entity.XCHG_RATE = objDefault.getDefault("XCHG_RATE", _Entity.XCHG_RATE);
            _Entity.VEN_CODE = objDefault.getDefault("VEN_CODE", _Entity.VEN_CODE);
            _Entity.VEN_NAME01 = objDefault.getDefault("VEN_NAME01", _Entity.VEN_NAME01);
            _Entity.CHQ_NO = objDefault.getDefault("CHQ_NO", _Entity.CHQ_NO);
            _Entity.TRANS_DATE = objDefault.getDefault("TRANS_DATE", _Entity.TRANS_DATE);
            _Entity.EFFECT_DATE = objDefault.getDefault("EFFECT_DATE", _Entity.EFFECT_DATE);
            _Entity.DEPOSIT_BIT = objDefault.getDefault("DEPOSIT_BIT", _Entity.DEPOSIT_BIT);
            _Entity.AP_ODTP_RMKS = objDefault.getDefault("AP_ODTP_RMKS", _Entity.AP_ODTP_RMKS);
            _Entity.APM_DR_AMT = objDefault.getDefault("APM_DR_AMT", _Entity.APM_DR_AMT);
            _Entity.APM_CR_AMT = objDefault.getDefault("APM_CR_AMT", _Entity.APM_CR_AMT);
            _Entity.DIFF_DET_AMT = objDefault.getDefault("DIFF_DET_AMT", _Entity.DIFF_DET_AMT);

            ZZTrace.Debug(ZFILE_NAME, "_Entity.CCY_CODE=" + _Entity.CCY_CODE);

            // Once the currency code is settled, a verified currency row overwrites XCHG_RATE with
            // the table's rate, replacing any defaulted rate. A missing or unverified row is
            // passed over silently, unlike in Verify.
            if (!Util.IsNullOrEmpty(_Entity.CCY_CODE))
            {
                objRetrieveEntity = new CriteriaRetrieve(typeof(CCYRTBMEntity));
                objRetrieveEntity.Top = 1;
                objCondition = objRetrieveEntity.NewCondition();
                objCondition.Equals("CCY_CODE", _Entity.CCY_CODE);
                _DataPermission.TABLE_NAME = "CCYRTBM";
                _DataPermission.AccessCondition(objCondition);
                objEntityContainer = Trans.RetrieveEntitys(objRetrieveEntity);

                ZZTrace.Debug(ZFILE_NAME, "CCYRTBM" + objEntityContainer.Count);

                if (objEntityContainer.Count > 0)
                {
                    CCYRTBMEntity objCCYRTBMEntity = (CCYRTBMEntity)objEntityContainer[0];
                    if (objCCYRTBMEntity.Verified)
                    {
                        _Entity.CCY_CODE = objCCYRTBMEntity.CCY_CODE;
                        _Entity.XCHG_RATE = objCCYRTBMEntity.XCHG_RATE;
                    }
                }
            }

            ZZTrace.Debug(ZFILE_NAME, "_Entity.VEN_CODE=" + _Entity.VEN_CODE);

            // A verified vendor row supplies VEN_NAME01, so a defaulted vendor code also brings
            // its name. With no match the defaulted name is kept.
            if (!Util.IsNullOrEmpty(_Entity.VEN_CODE))
            {
                objRetrieveEntity = new CriteriaRetrieve(typeof(VENRTBMEntity));
                objRetrieveEntity.Top = 1;
                objCondition = objRetrieveEntity.NewCondition();
                objCondition.Equals("VEN_CODE", _Entity.VEN_CODE);
                _DataPermission.TABLE_NAME = "VENRTBM";
                _DataPermission.AccessCondition(objCondition);
                objEntityContainer = Trans.RetrieveEntitys(objRetrieveEntity);

                ZZTrace.Debug(ZFILE_NAME, "VENRTBM" + objEntityContainer.Count);

                if (objEntityContainer.Count > 0)
                {
                    VENRTBMEntity objVENRTBMEntity = (VENRTBMEntity)objEntityContainer[0];
                    if (objVENRTBMEntity.Verified)
                    {
                        _Entity.VEN_CODE = objVENRTBMEntity.VEN_CODE;
                        _Entity.VEN_NAME01 = objVENRTBMEntity.VEN_NAME01;
                    }
                }
            }


            return _Entity;
        }

        /// <summary>
        /// Defaults each entity in input order and returns a new list of the same objects.
        /// </summary>
        public List<UID02207AE> Default(List<UID02207AE> _Entitys)
        {
            List<UID02207AE> objEntitys = new List<UID02207AE>();

            foreach (UID02207AE _Entity in _Entitys)
            {
                objEntitys.Add(Default(_Entity));
            }

            return objEntitys;
        }
        #endregion

        #region Query
        /// <summary>
        /// 查詢
        /// </summary>
        public UID02207AE Search(XEventArgs objEventArgs, UID02207AE _Entity)
        {
            // Without ACCESS right the entity comes back with NotAccessRight and no Wxf.
            if (!_DocsPermission.AccessRight("UID02207A", ZZLOGON_ID, "ACCESS"))
            {
                //*權限拒絕
                _Entity.Exceptions.Add(new LogisticException("UID02207A", "NotAccessRight", ""));

                return _Entity;
            }

            ZZSQLStatement objSQLStatement = new ZZSQLStatement();
            objSQLStatement.Trans = this.Trans;
            objSQLStatement.UID_CODE = "UID02207A";
            objSQLStatement.ZZLiveBlock = this.ZZLiveBlock;
            objSQLStatement.Restrict = objEventArgs.Top + 1; //+1原因:多一筆可知是否有下一筆
            // Process loads the query definition QID02207A into oZZQLite. The where clauses below
            // are added to that definition.
            objSQLStatement.Process("QID02207A");

            ZZQLite objZZQLite = objSQLStatement.oZZQLite;
            // Three filter pairs from the event data, T1/V1 through T3/V3, are appended to the
            // query. Make then builds the final SQL text.
            objZZQLite.AddXWhereClause("", objEventArgs.Data["T1"], objEventArgs.Data["V1"]);
            objZZQLite.AddXWhereClause("", objEventArgs.Data["T2"], objEventArgs.Data["V2"]);
            objZZQLite.AddXWhereClause("", objEventArgs.Data["T3"], objEventArgs.Data["V3"]);
            objZZQLite.Make();

            QueryRows objQuery = new QueryRows(this.Trans);
            objQuery.CommandText = objZZQLite.SQLStatement;
            // The row limit reuses Restrict. With Top set to 20 the query returns up to 21 rows.
            objQuery.Top = objSQLStatement.Restrict;

            objQuery.Open();

            // Columns are declared in AttributeMappings order, and XDeclareFinal must complete
            // before rows are added.
            Wxf objWxf = new Wxf();
            objWxf.XDeclareStart();

            foreach (AttributeMapping objAttribute in objZZQLite.AttributeMappings)
            {
                objWxf.XDeclare(objAttribute);
            }

            objWxf.XDeclareFinal();

            AttributeMapping objAM;
            ZZCOLUMN objZZCOLUMN = new ZZCOLUMN();
            objZZCOLUMN.Trans = this.Trans;
            string pKey;
            object cValue;
            int i;

            // Values are read by position, so index i only lines up with the mapping because both
            // follow the same AttributeMappings order as the SQL columns.
            while (!objQuery.EOF)
            {
                pKey = "";
                objWxf.AddNew();

                i = 0;
                foreach (AttributeMapping attribute in objZZQLite.AttributeMappings)
                {
                    objAM = (AttributeMapping)attribute;
                    cValue = objQuery[i];
                    objWxf[objAM.Name] = cValue;

                    // Loads column metadata for the mapped table and column. Its PK_COLUMN_BIT
                    // marks whether that column belongs to the key.
                    objZZCOLUMN.getDefault(objAM.TableName, objAM.ColumnName);

                    if (objZZCOLUMN.PK_COLUMN_BIT)
                    {
                        if (pKey != "") pKey += "|";
                        // Each key column adds the Base64 of "NAME=value", joined by "|". One key
                        // column yields a single encoded piece; two yield "piece1|piece2". The
                        // value is concatenated with +, so a null becomes an empty string.
                        pKey += Ixlelin.Framework.Util.ZZGeneral.Base64Encoder(objAM.ColumnName + "=" + cValue); //以Base64編碼
                    }

                    i++;
                }

                // The composed key travels with the row as PK_DATA, then Update commits the row to
                // the Wxf.
                objWxf.PK_DATA = pKey;
                objWxf.Update();

                objQuery.MoveNext();
            }

            objQuery.Close();

            _Entity.Wxf = objWxf;
            return _Entity;
        }
        #endregion

        #region Request
        public UID02207AE Retrieves(XEventArgs objEventArgs, UID02207AE _Entity)
        {
            // Without ACCESS right nothing is queried and the entity returns with NotAccessRight.
            if (!_DocsPermission.AccessRight("UID02207A", ZZLOGON_ID, "ACCESS"))
            {
                //*錯誤:權限拒絕
                _Entity.Exceptions.Add(new LogisticException("UID02207A", "NotAccessRight", ""));

                return _Entity;
            }

            List<UID02207AE> _Withs = new List<UID02207AE>();

            CriteriaRetrieve objCR1 = new CriteriaRetrieve(typeof(APMHDTMEntity));
            // Limits the rows fetched. Only the first row is used below.
            objCR1.Top = objEventArgs.Top; //*新增Top,在查詢所有資料庫資料時超過此數值會以Top筆數為主
            objCondition = objCR1.NewCondition();

            bool objASC = _Setting.getBoolean("ZZOrderByAsc", "YES"); //****設定排序是遞增還是遞減(YES:遞增,else遞減)****

            switch (objEventArgs.UDEF_CODE)
            {
                // FIRST and LAST set no condition, only a direction. With ascending order and keys
                // A, B, C, FIRST returns A and LAST returns C, because LAST reverses the order.
                case "FIRST": //*檢視第一筆
                    objCR1.OrderBy("APM_NO", objASC);
                    break;
                case "LAST": //*檢視最後一筆                    
                    objCR1.OrderBy("APM_NO", !objASC);
                    break;
                case "NEXT": //*檢視下一筆
                    // NEXT starts from P_DATA when it is set, otherwise from APM_NO. A null P_DATA
                    // is not equal to "", so it takes the P_DATA branch. The strict comparison
                    // excludes the start key, and ordering in the same direction puts the nearest
                    // key first: ascending from B among A, B, C gives C.
                    if (_Entity.P_DATA == "")
                    {
                        if (objASC == true)
                        {
                            objCondition.GreaterThan("APM_NO", _Entity.APM_NO);
                        }
                        else
                        {
                            objCondition.LessThan("APM_NO", _Entity.APM_NO);
                        }
                    }
                    else
                    {
                        if (objASC == true)
                        {
                            objCondition.GreaterThan("APM_NO", _Entity.P_DATA);
                        }
                        else
                        {
                            objCondition.LessThan("APM_NO", _Entity.P_DATA);
                        }
                    }

                    objCR1.OrderBy("APM_NO", objASC);
                    break;
                case "PREV": //*檢視上一筆
                    // PREV always starts from APM_NO and ignores P_DATA. The reversed order puts
                    // the nearest earlier key first: ascending from B among A, B, C gives A.
                    if (objASC == true)
                    {
                        objCondition.LessThan("APM_NO", _Entity.APM_NO);
                    }
                    else
                    {
                        objCondition.GreaterThan("APM_NO", _Entity.APM_NO);
                    }

                    objCR1.OrderBy("APM_NO", !objASC);

                    break;
                // CANCEL adds no condition, so it reloads the first record in the configured
                // order.
                case "CANCEL": //*取消
                    objCR1.OrderBy("APM_NO", objASC);
                    break;
                case "LOOKUP": //*[查詢輸入視窗用法]--Lookup查詢   

                    ZZTrace.Debug(ZFILE_NAME, "...LOOKUP_COLUMN_NAME...[" + objEventArgs.Data["LOOKUP_COLUMN_NAME"]);
                    ZZTrace.Debug(ZFILE_NAME, "...LOOKUP_DATA...[" + objEventArgs.Data["LOOKUP_DATA"]);
                    //**Lookup模式主要為依據使用者所輸入的:
                    //objEventArgs.Data["LOOKUP_COLUMN_NAME"]-查詢的欄位名稱
                    //objEventArgs.Data["LOOKUP_DATA"]-查詢的資料
                    //搜尋可能為單一欄位或複數欄位
                    string objColumnName = objEventArgs.Data["LOOKUP_COLUMN_NAME"];
                    string objSearchData = objEventArgs.Data["LOOKUP_DATA"];

                    // The appended ";" means the split always ends in an empty element. "APM_NO"
                    // becomes ["APM_NO", ""] and "A;B" becomes ["A", "B", ""].
                    objColumnName = objColumnName + ";";
                    string[] objArray = objColumnName.Split(';');

                    for (int i = 0; i < objArray.Length; i++)
                    {
                        string strValue = objArray[i];

                        // Non-empty names that are not a property of APMHDTMEntity are skipped. An
                        // empty element passes this test and reaches Expression with an empty
                        // column name.
                        if (strValue != "" && !IsEntityColumn(typeof(APMHDTMEntity), strValue))
                        {
                            continue;
                        }

                        // When Data holds more than one entry, each column gets its own child
                        // condition from NewCondition. Otherwise the expression is added to the
                        // root condition itself.
                        if (objEventArgs.Data.Count > 1)
                        {
                            Condition objCondition1 = objCondition.NewCondition();
                            objCondition1.Expression(strValue, objSearchData);
                        }
                        else
                        {
                            objCondition.Expression(strValue, objSearchData);
                        }
                    }

                    objCR1.OrderBy("APM_NO", objASC);
                    break;
                case "ACTIVETAB": //*切換頁籤
                    // A non-empty APM_NO narrows the query to that key. An empty one leaves it
                    // open, so the first record in order is loaded instead. A null key is not
                    // equal to "", so it still goes to Equals.
                    if (_Entity.APM_NO != "")
                    {
                        objCondition.Equals("APM_NO", _Entity.APM_NO);
                    }

                    objCR1.OrderBy("APM_NO", objASC);
                    break;
                default:
                    if (_Entity.APM_NO != "")
                    {
                        objCondition.Equals("APM_NO", _Entity.APM_NO);
                    }

                    objCR1.OrderBy("APM_NO", objASC);
                    break;
            }

            // The permission filter is applied after the navigation conditions, with whatever
            // TABLE_NAME is current.
            _DataPermission.AccessCondition(objCondition);
            List<APMHDTMEntity> objRetrieveEntitys = Trans.RetrieveEntitys<APMHDTMEntity>(objCR1);

            ZZTrace.Debug(ZFILE_NAME, "...123456...[" + objRetrieveEntitys.Count);

            // With no rows: NEXT returns DataEOF, PREV returns DataBOF, and FIRST or LAST returns
            // DataBlank. LOOKUP and other codes fall through to the final return unchanged.
            // ACTIVETAB returns at once, and CANCEL alone is marked Verified.
            if (objRetrieveEntitys.Count == 0 && objEventArgs.UDEF_CODE == "NEXT")
            {
                _Entity.Exceptions.Add(new LogisticException("APM_NO", "DataEOF", "DataEOF"));
                return _Entity;
            }
            else if (objRetrieveEntitys.Count == 0 && objEventArgs.UDEF_CODE == "PREV")
            {
                _Entity.Exceptions.Add(new LogisticException("APM_NO", "DataBOF", "DataBOF"));
                return _Entity;
            }
            else if (objRetrieveEntitys.Count == 0 && (objEventArgs.UDEF_CODE == "FIRST" || objEventArgs.UDEF_CODE == "LAST"))
            {
                _Entity.Exceptions.Add(new LogisticException("APM_NO", "DataBlank", "DataBlank"));
                return _Entity;
            }
            else if (objRetrieveEntitys.Count == 0 && objEventArgs.UDEF_CODE == "LOOKUP")
            {
                //在Search模式，搜出0筆時。
                //以dataGrid作列表資料，會發生有0筆只有表頭的問題，因此察覺事件不輸出。
            }
            else if (objRetrieveEntitys.Count == 0 && objEventArgs.UDEF_CODE == "ACTIVETAB")
            {
                return _Entity;
            }
            else if (objRetrieveEntitys.Count == 0)
            {
                if (objEventArgs.UDEF_CODE == "CANCEL")
                {
                    _Entity.DATA_STATUS_CODE = "Verified";
                }
            }
            else
            {
                APMHDTMEntity objAPMHDTMEntity = (APMHDTMEntity)objRetrieveEntitys[0];
                // IXLELIN_DEBUG_LOG is assigned through the ZZTrace type name, so switching it on
                // reaches beyond this call.
                ZZTrace.IXLELIN_DEBUG_LOG = true;

                // Stored fields are copied onto the entity. The audit dates pass through _Convert,
                // and VEN_NAME01 is not a header field, so the vendor lookup below fills it.
                _Entity.APM_NO = objAPMHDTMEntity.APM_NO;
                _Entity.COMP_CODE = objAPMHDTMEntity.COMP_CODE;
                _Entity.ODTP_STATUS = objAPMHDTMEntity.ODTP_STATUS;
                _Entity.ODTP_CODE = objAPMHDTMEntity.ODTP_CODE;
                _Entity.CCY_CODE = objAPMHDTMEntity.CCY_CODE;
                _Entity.XCHG_RATE = objAPMHDTMEntity.XCHG_RATE;
                _Entity.VEN_CODE = objAPMHDTMEntity.VEN_CODE;
                _Entity.CHQ_NO = objAPMHDTMEntity.CHQ_NO;
                _Entity.TRANS_DATE = objAPMHDTMEntity.TRANS_DATE;
                _Entity.EFFECT_DATE = objAPMHDTMEntity.EFFECT_DATE;
                _Entity.DEPOSIT_BIT = objAPMHDTMEntity.DEPOSIT_BIT;
                _Entity.AP_ODTP_RMKS = objAPMHDTMEntity.AP_ODTP_RMKS;
                _Entity.UZADD_DATE = _Convert.ToDateTimeString(objAPMHDTMEntity.ZADD_DATE);
                _Entity.UZADD_USER = objAPMHDTMEntity.ZADD_USER;
                _Entity.UZCHG_DATE = _Convert.ToDateTimeString(objAPMHDTMEntity.ZCHG_DATE);
                _Entity.UZCHG_USER = objAPMHDTMEntity.ZCHG_USER;
                _Entity.USECURITY_CODE1 = objAPMHDTMEntity.ZSECURITY_CODE1;
                _Entity.USECURITY_CODE2 = objAPMHDTMEntity.ZSECURITY_CODE2;
                _Entity.USECURITY_CODE3 = objAPMHDTMEntity.ZSECURITY_CODE3;
                _Entity.USECURITY_CODE4 = objAPMHDTMEntity.ZSECURITY_CODE4;
                _Entity.USECURITY_CODE5 = objAPMHDTMEntity.ZSECURITY_CODE5;
                _Entity.USECURITY_CODE6 = objAPMHDTMEntity.ZSECURITY_CODE6;

                ZZTrace.Debug(ZFILE_NAME, "_Entity.CCY_CODE=" + _Entity.CCY_CODE);

                // A verified currency row overwrites XCHG_RATE, so the entity shows the currency
                // table's rate rather than the rate stored on the header.
                if (!Util.IsNullOrEmpty(_Entity.CCY_CODE))
                {
                    objRetrieveEntity = new CriteriaRetrieve(typeof(CCYRTBMEntity));
                    objRetrieveEntity.Top = 1;
                    objCondition = objRetrieveEntity.NewCondition();
                    objCondition.Equals("CCY_CODE", _Entity.CCY_CODE);
                    _DataPermission.TABLE_NAME = "CCYRTBM";
                    _DataPermission.AccessCondition(objCondition);
                    objEntityContainer = Trans.RetrieveEntitys(objRetrieveEntity);

                    ZZTrace.Debug(ZFILE_NAME, "CCYRTBM" + objEntityContainer.Count);

                    if (objEntityContainer.Count > 0)
                    {
                        CCYRTBMEntity objCCYRTBMEntity = (CCYRTBMEntity)objEntityContainer[0];
                        if (objCCYRTBMEntity.Verified)
                        {
                            _Entity.CCY_CODE = objCCYRTBMEntity.CCY_CODE;
                            _Entity.XCHG_RATE = objCCYRTBMEntity.XCHG_RATE;
                        }
                    }
                }

                ZZTrace.Debug(ZFILE_NAME, "_Entity.VEN_CODE=" + _Entity.VEN_CODE);

                if (!Util.IsNullOrEmpty(_Entity.VEN_CODE))
                {
                    objRetrieveEntity = new CriteriaRetrieve(typeof(VENRTBMEntity));
                    objRetrieveEntity.Top = 1;
                    objCondition = objRetrieveEntity.NewCondition();
                    objCondition.Equals("VEN_CODE", _Entity.VEN_CODE);
                    _DataPermission.TABLE_NAME = "VENRTBM";
                    _DataPermission.AccessCondition(objCondition);
                    objEntityContainer = Trans.RetrieveEntitys(objRetrieveEntity);

                    ZZTrace.Debug(ZFILE_NAME, "VENRTBM" + objEntityContainer.Count);

                    if (objEntityContainer.Count > 0)
                    {
                        VENRTBMEntity objVENRTBMEntity = (VENRTBMEntity)objEntityContainer[0];
                        if (objVENRTBMEntity.Verified)
                        {
                            _Entity.VEN_CODE = objVENRTBMEntity.VEN_CODE;
                            _Entity.VEN_NAME01 = objVENRTBMEntity.VEN_NAME01;
                        }
                    }
                }

                // Positive detail amounts add to the debit total, while zero and negative amounts
                // add their absolute value to the credit total. For amounts 100, -30, 0 and -20
                // the result is DR 100, CR 50 and DIFF 50.
                decimal totDRAmt = 0;
                decimal totCRAmt = 0;

                QueryRows objQR = new QueryRows(this.Trans);
                // A null APM_NO becomes an empty key, and each single quote is doubled, so the key
                // O'B is sent as 'O''B'.
                objQR.CommandText = "SELECT * FROM APMDTLM WHERE APM_NO='" + (_Entity.APM_NO ?? "").Replace("'", "''") + "'";
                objQR.Open();

                //sum反獎+正常
                while (!objQR.EOF)
                {
                    if (objQR.getDecimal("APM_DET_AMT") > 0)
                    {
                        totDRAmt = totDRAmt + Math.Abs(objQR.getDecimal("APM_DET_AMT"));
                    }
                    else
                    {
                        totCRAmt = totCRAmt + Math.Abs(objQR.getDecimal("APM_DET_AMT"));
                    }
                    objQR.MoveNext();
                }

                objQR.Close();

                _Entity.APM_DR_AMT = totDRAmt;
                _Entity.APM_CR_AMT = totCRAmt;
                _Entity.DIFF_DET_AMT = _Entity.APM_DR_AMT - _Entity.APM_CR_AMT;

                // Marks the entity as holding a loaded record.
                _Entity.DATA_STATUS_CODE = "Verified";
            }

            return _Entity;

        }
        #endregion

        #region AddNew
        /// <summary>
        /// 增加一筆新資料
        /// </summary>
        public UID02207AE AddNew(UID02207AE _Entity)
        {
            // The ADDNEW right is checked before anything is generated or written.
            if (!_DocsPermission.AccessRight("UID02207A", ZZLOGON_ID, "ADDNEW"))
            {
                //*錯誤:權限拒絕
                _Entity.Exceptions.Add(new LogisticException("UID02207A", "NotAddnewRight", ""));

                return _Entity;
            }

            // ATVT_CODE is set before Verify because Verify's status check reads it.
            _Entity.ATVT_CODE = "ADDNEW";

            // APM_NO must not be null here, because Verify trims it. Verify then looks up whatever
            // key the caller sent, which the generated number below replaces.
            _Entity = Verify(_Entity);

            if (_Entity.Exceptions.Count > 0)
            {
                return _Entity;
            }

            APMHDTMEntity objAPMHDTMEntity = new APMHDTMEntity();

            // Generates the new APM_NO from the company, the order type and the class "APM". It
            // replaces any number the user typed.
            ZZHDKeyLib objZZHDKeyLib = new ZZHDKeyLib();
            objZZHDKeyLib.Trans = Trans;
            objZZHDKeyLib.COMP_CODE = _Entity.COMP_CODE;
            objZZHDKeyLib.ODTP_CODE = _Entity.ODTP_CODE;
            objZZHDKeyLib.ODTP_CLASS_CODE = "APM";
            objZZHDKeyLib.Process();

            _Entity.APM_NO = objZZHDKeyLib.ORD_NO;

            objAPMHDTMEntity.APM_NO = _Entity.APM_NO; //因為採用prototype所以可保留狀態

            // Fills the new object by its key. Verified being true means a header with the
            // generated number already exists, which gives DataExist and no write.
            Trans.RetrieveEntity(objAPMHDTMEntity);
            if (objAPMHDTMEntity.Verified)
            {
                //*所輸入的key不得重覆
                _Entity.Exceptions.Add(new LogisticException("APM_NO", "DataExist", _Entity.APM_NO));
                return _Entity;
            }

            // Only the ZADD stamps are set on a new row. ZCHG_DATE and ZCHG_USER keep their
            // initial values, which the UZCHG fields below echo.
            objAPMHDTMEntity.ZADD_DATE = DateTime.Now;
            objAPMHDTMEntity.ZADD_USER = ZZLOGON_ID;

            // Reselects the header table, which Verify had left set to another table, and reloads
            // the rights so that ACCESS_AUTH holds APMHDTM's security codes.
            _DataPermission.TABLE_NAME = "APMHDTM";
            _DataPermission.DataAccessRight();
            objAPMHDTMEntity.ZSECURITY_CODE1 = _DataPermission.ACCESS_AUTH.getValue("SECURITY_CODE1");
            objAPMHDTMEntity.ZSECURITY_CODE2 = _DataPermission.ACCESS_AUTH.getValue("SECURITY_CODE2");
            objAPMHDTMEntity.ZSECURITY_CODE3 = _DataPermission.ACCESS_AUTH.getValue("SECURITY_CODE3");
            objAPMHDTMEntity.ZSECURITY_CODE4 = _DataPermission.ACCESS_AUTH.getValue("SECURITY_CODE4");
            objAPMHDTMEntity.ZSECURITY_CODE5 = _DataPermission.ACCESS_AUTH.getValue("SECURITY_CODE5");
            objAPMHDTMEntity.ZSECURITY_CODE6 = _DataPermission.ACCESS_AUTH.getValue("SECURITY_CODE6");
            objAPMHDTMEntity.ZSECURITY_RIGHT = _DataPermission.ACCESS_AUTH.getInteger("SECURITY_RIGHT");

            _Entity.UZADD_DATE = _Convert.ToDateTimeString(objAPMHDTMEntity.ZADD_DATE);
            _Entity.UZADD_USER = objAPMHDTMEntity.ZADD_USER;
            _Entity.UZCHG_DATE = _Convert.ToDateTimeString(objAPMHDTMEntity.ZCHG_DATE);
            _Entity.UZCHG_USER = objAPMHDTMEntity.ZCHG_USER;
            _Entity.USECURITY_CODE1 = objAPMHDTMEntity.ZSECURITY_CODE1;
            _Entity.USECURITY_CODE2 = objAPMHDTMEntity.ZSECURITY_CODE2;
            _Entity.USECURITY_CODE3 = objAPMHDTMEntity.ZSECURITY_CODE3;
            _Entity.USECURITY_CODE4 = objAPMHDTMEntity.ZSECURITY_CODE4;
            _Entity.USECURITY_CODE5 = objAPMHDTMEntity.ZSECURITY_CODE5;
            _Entity.USECURITY_CODE6 = objAPMHDTMEntity.ZSECURITY_CODE6;

            objAPMHDTMEntity.APM_NO = _Entity.APM_NO;
            objAPMHDTMEntity.COMP_CODE = _Entity.COMP_CODE;
            objAPMHDTMEntity.ODTP_STATUS = _Entity.ODTP_STATUS;
            objAPMHDTMEntity.ODTP_CODE = _Entity.ODTP_CODE;
            objAPMHDTMEntity.CCY_CODE = _Entity.CCY_CODE;
            objAPMHDTMEntity.XCHG_RATE = _Entity.XCHG_RATE;
            objAPMHDTMEntity.VEN_CODE = _Entity.VEN_CODE;
            objAPMHDTMEntity.CHQ_NO = _Entity.CHQ_NO;
            objAPMHDTMEntity.TRANS_DATE = _Entity.TRANS_DATE;
            objAPMHDTMEntity.EFFECT_DATE = _Entity.EFFECT_DATE;
            objAPMHDTMEntity.DEPOSIT_BIT = _Entity.DEPOSIT_BIT;
            objAPMHDTMEntity.AP_ODTP_RMKS = _Entity.AP_ODTP_RMKS;

            // Status is forced to Draft after the copy. Any entered or defaulted ODTP_STATUS is
            // replaced on both the entity and the row.
            _Entity.ODTP_STATUS = "Draft";//**狀態
            objAPMHDTMEntity.ODTP_STATUS = _Entity.ODTP_STATUS;
            
            // The header is written before the display lookups, so the currency rate applied below
            // changes only the returned entity, not the saved row.
            Trans.SaveChanges(objAPMHDTMEntity);

            ZZTrace.Debug(ZFILE_NAME, "_Entity.CCY_CODE=" + _Entity.CCY_CODE);

            if (!Util.IsNullOrEmpty(_Entity.CCY_CODE))
            {
                objRetrieveEntity = new CriteriaRetrieve(typeof(CCYRTBMEntity));
                objRetrieveEntity.Top = 1;
                objCondition = objRetrieveEntity.NewCondition();
                objCondition.Equals("CCY_CODE", _Entity.CCY_CODE);
                _DataPermission.TABLE_NAME = "CCYRTBM";
                _DataPermission.AccessCondition(objCondition);
                objEntityContainer = Trans.RetrieveEntitys(objRetrieveEntity);

                ZZTrace.Debug(ZFILE_NAME, "CCYRTBM" + objEntityContainer.Count);

                if (objEntityContainer.Count > 0)
                {
                    CCYRTBMEntity objCCYRTBMEntity = (CCYRTBMEntity)objEntityContainer[0];
                    if (objCCYRTBMEntity.Verified)
                    {
                        _Entity.CCY_CODE = objCCYRTBMEntity.CCY_CODE;
                        _Entity.XCHG_RATE = objCCYRTBMEntity.XCHG_RATE;
                    }
                }
            }

            ZZTrace.Debug(ZFILE_NAME, "_Entity.VEN_CODE=" + _Entity.VEN_CODE);

            if (!Util.IsNullOrEmpty(_Entity.VEN_CODE))
            {
                objRetrieveEntity = new CriteriaRetrieve(typeof(VENRTBMEntity));
                objRetrieveEntity.Top = 1;
                objCondition = objRetrieveEntity.NewCondition();
                objCondition.Equals("VEN_CODE", _Entity.VEN_CODE);
                _DataPermission.TABLE_NAME = "VENRTBM";
                _DataPermission.AccessCondition(objCondition);
                objEntityContainer = Trans.RetrieveEntitys(objRetrieveEntity);

                ZZTrace.Debug(ZFILE_NAME, "VENRTBM" + objEntityContainer.Count);

                if (objEntityContainer.Count > 0)
                {
                    VENRTBMEntity objVENRTBMEntity = (VENRTBMEntity)objEntityContainer[0];
                    if (objVENRTBMEntity.Verified)
                    {
                        _Entity.VEN_CODE = objVENRTBMEntity.VEN_CODE;
                        _Entity.VEN_NAME01 = objVENRTBMEntity.VEN_NAME01;
                    }
                }
            }

            // Totals the detail rows under the new number in the same way as Retrieves. With no
            // detail rows all three amounts are 0.
            decimal totDRAmt2 = 0;
            decimal totCRAmt2 = 0;

            QueryRows objQR2 = new QueryRows(this.Trans);
            objQR2.CommandText = "SELECT * FROM APMDTLM WHERE APM_NO='" + (_Entity.APM_NO ?? "").Replace("'", "''") + "'";
            objQR2.Open();

            //sum反獎+正常
            while (!objQR2.EOF)
            {
                if (objQR2.getDecimal("APM_DET_AMT") > 0)
                {
                    totDRAmt2 = totDRAmt2 + Math.Abs(objQR2.getDecimal("APM_DET_AMT"));
                }
                else
                {
                    totCRAmt2 = totCRAmt2 + Math.Abs(objQR2.getDecimal("APM_DET_AMT"));
                }
                objQR2.MoveNext();
            }

            objQR2.Close();

            _Entity.APM_DR_AMT = totDRAmt2;
            _Entity.APM_CR_AMT = totCRAmt2;
            _Entity.DIFF_DET_AMT = _Entity.APM_DR_AMT - _Entity.APM_CR_AMT;

            _Entity.DATA_STATUS_CODE = "Verified";

            return _Entity;
        }
        #endregion

        #region Update
        /// <summary>
        /// 更新一筆資料
        /// </summary>
        public UID02207AE Update(UID02207AE _Entity)
        {
            // The UPDATE right is checked first; without it nothing is verified or saved.
            if (!_DocsPermission.AccessRight("UID02207A", ZZLOGON_ID, "UPDATE"))
            {
                //*錯誤:權限拒絕
                _Entity.Exceptions.Add(new LogisticException("UID02207A", "NotUpdateRight", ""));

                return _Entity;
            }

            _Entity.ATVT_CODE = "UPDATE";

            // An empty key adds DataMiss but still continues into Verify, so all field errors are
            // reported together. A null key would throw in Verify's Trim instead.
            if (_Entity.APM_NO == "")
            {
                _Entity.Exceptions.Add(new LogisticException("APM_NO", "DataMiss", ""));
            }

            // The status check inside Verify tests UPDATE against the stored ODTP_STATUS and
            // throws if the change is not allowed.
            _Entity = Verify(_Entity);

            if (_Entity.Exceptions.Count > 0)
            {
                return _Entity;
            }

            // The header is fetched through UpdateCondition for APMHDTM. A row hidden by that
            // filter comes back as DataNotFd, the same as a missing one.
            objRetrieveEntity = new CriteriaRetrieve(typeof(APMHDTMEntity));
            objCondition = objRetrieveEntity.NewCondition();
            objCondition.Equals("APM_NO", _Entity.APM_NO);
            _DataPermission.TABLE_NAME = "APMHDTM";
            _DataPermission.UpdateCondition(objCondition);
            EntityObject objEntityObject = Trans.RetrieveEntity(objRetrieveEntity);

            if (objEntityObject != null)
            {
                APMHDTMEntity objAPMHDTMEntity = (APMHDTMEntity)objEntityObject;
                if (objAPMHDTMEntity.Verified)
                { //有資料
                    // Only the change stamps are set, so the ZADD fields keep their stored values.
                    objAPMHDTMEntity.ZCHG_DATE = DateTime.Now;
                    objAPMHDTMEntity.ZCHG_USER = ZZLOGON_ID;

                    objAPMHDTMEntity.APM_NO = _Entity.APM_NO;
                    objAPMHDTMEntity.COMP_CODE = _Entity.COMP_CODE;
                    // Status is taken from the input as is, unlike AddNew, which forces Draft.
                    objAPMHDTMEntity.ODTP_STATUS = _Entity.ODTP_STATUS;
                    objAPMHDTMEntity.ODTP_CODE = _Entity.ODTP_CODE;
                    objAPMHDTMEntity.CCY_CODE = _Entity.CCY_CODE;
                    objAPMHDTMEntity.XCHG_RATE = _Entity.XCHG_RATE;
                    objAPMHDTMEntity.VEN_CODE = _Entity.VEN_CODE;
                    objAPMHDTMEntity.CHQ_NO = _Entity.CHQ_NO;
                    objAPMHDTMEntity.TRANS_DATE = _Entity.TRANS_DATE;
                    objAPMHDTMEntity.EFFECT_DATE = _Entity.EFFECT_DATE;
                    objAPMHDTMEntity.DEPOSIT_BIT = _Entity.DEPOSIT_BIT;
                    objAPMHDTMEntity.AP_ODTP_RMKS = _Entity.AP_ODTP_RMKS;

                    // The row is saved before the display lookups, so the currency-table rate set
                    // below affects only the returned entity.
                    Trans.SaveChanges(objAPMHDTMEntity);

                    ZZTrace.Debug(ZFILE_NAME, "_Entity.CCY_CODE=" + _Entity.CCY_CODE);

                    if (!Util.IsNullOrEmpty(_Entity.CCY_CODE))
                    {
                        objRetrieveEntity = new CriteriaRetrieve(typeof(CCYRTBMEntity));
                        objRetrieveEntity.Top = 1;
                        objCondition = objRetrieveEntity.NewCondition();
                        objCondition.Equals("CCY_CODE", _Entity.CCY_CODE);
                        _DataPermission.TABLE_NAME = "CCYRTBM";
                        _DataPermission.AccessCondition(objCondition);
                        objEntityContainer = Trans.RetrieveEntitys(objRetrieveEntity);

                        ZZTrace.Debug(ZFILE_NAME, "CCYRTBM" + objEntityContainer.Count);

                        if (objEntityContainer.Count > 0)
                        {
                            CCYRTBMEntity objCCYRTBMEntity = (CCYRTBMEntity)objEntityContainer[0];
                            if (objCCYRTBMEntity.Verified)
                            {
                                _Entity.CCY_CODE = objCCYRTBMEntity.CCY_CODE;
                                _Entity.XCHG_RATE = objCCYRTBMEntity.XCHG_RATE;
                            }
                        }
                    }

                    ZZTrace.Debug(ZFILE_NAME, "_Entity.VEN_CODE=" + _Entity.VEN_CODE);

                    if (!Util.IsNullOrEmpty(_Entity.VEN_CODE))
                    {
                        objRetrieveEntity = new CriteriaRetrieve(typeof(VENRTBMEntity));
                        objRetrieveEntity.Top = 1;
                        objCondition = objRetrieveEntity.NewCondition();
                        objCondition.Equals("VEN_CODE", _Entity.VEN_CODE);
                        _DataPermission.TABLE_NAME = "VENRTBM";
                        _DataPermission.AccessCondition(objCondition);
                        objEntityContainer = Trans.RetrieveEntitys(objRetrieveEntity);

                        ZZTrace.Debug(ZFILE_NAME, "VENRTBM" + objEntityContainer.Count);

                        if (objEntityContainer.Count > 0)
                        {
                            VENRTBMEntity objVENRTBMEntity = (VENRTBMEntity)objEntityContainer[0];
                            if (objVENRTBMEntity.Verified)
                            {
                                _Entity.VEN_CODE = objVENRTBMEntity.VEN_CODE;
                                _Entity.VEN_NAME01 = objVENRTBMEntity.VEN_NAME01;
                            }
                        }
                    }

                    // Recomputes the detail totals in the same way as Retrieves, so the returned
                    // entity matches what a fresh load would show.
                    decimal totDRAmt3 = 0;
                    decimal totCRAmt3 = 0;

                    QueryRows objQR3 = new QueryRows(this.Trans);
                    objQR3.CommandText = "SELECT * FROM APMDTLM WHERE APM_NO='" + (_Entity.APM_NO ?? "").Replace("'", "''") + "'";
                    objQR3.Open();

                    //sum反獎+正常
                    while (!objQR3.EOF)
                    {
                        if (objQR3.getDecimal("APM_DET_AMT") > 0)
                        {
                            totDRAmt3 = totDRAmt3 + Math.Abs(objQR3.getDecimal("APM_DET_AMT"));
                        }
                        else
                        {
                            totCRAmt3 = totCRAmt3 + Math.Abs(objQR3.getDecimal("APM_DET_AMT"));
                        }
                        objQR3.MoveNext();
                    }

                    objQR3.Close();

                    _Entity.APM_DR_AMT = totDRAmt3;
                    _Entity.APM_CR_AMT = totCRAmt3;
                    _Entity.DIFF_DET_AMT = _Entity.APM_DR_AMT - _Entity.APM_CR_AMT;

                    // Audit and security fields come from the saved row, which now carries the new
                    // change stamps.
                    _Entity.UZADD_DATE = _Convert.ToDateTimeString(objAPMHDTMEntity.ZADD_DATE);
                    _Entity.UZADD_USER = objAPMHDTMEntity.ZADD_USER;
                    _Entity.UZCHG_DATE = _Convert.ToDateTimeString(objAPMHDTMEntity.ZCHG_DATE);
                    _Entity.UZCHG_USER = objAPMHDTMEntity.ZCHG_USER;
                    _Entity.USECURITY_CODE1 = objAPMHDTMEntity.ZSECURITY_CODE1;
                    _Entity.USECURITY_CODE2 = objAPMHDTMEntity.ZSECURITY_CODE2;
                    _Entity.USECURITY_CODE3 = objAPMHDTMEntity.ZSECURITY_CODE3;
                    _Entity.USECURITY_CODE4 = objAPMHDTMEntity.ZSECURITY_CODE4;
                    _Entity.USECURITY_CODE5 = objAPMHDTMEntity.ZSECURITY_CODE5;
                    _Entity.USECURITY_CODE6 = objAPMHDTMEntity.ZSECURITY_CODE6;

                    _Entity.DATA_STATUS_CODE = "Verified";
                }
                else　//*錯誤:無此資料
                {
                    _Entity.Exceptions.Add(new LogisticException("APM_NO", "DataNotFd", ""));
                }

            }
            else　//*錯誤:無此資料
            {
                _Entity.Exceptions.Add(new LogisticException("APM_NO", "DataNotFd", ""));
            }

            return _Entity;
        }
        #endregion

        #region Delete
        /// <summary>
        /// 刪除一筆資料
        /// </summary>
        public UID02207AE Delete(UID02207AE _Entity)
        {
            // The DELETE right is checked first.
            if (!_DocsPermission.AccessRight("UID02207A", ZZLOGON_ID, "DELETE"))
            {
                //*錯誤:權限拒絕
                _Entity.Exceptions.Add(new LogisticException("UID02207A", "NotDeleteRight", ""));

                return _Entity;
            }

            _Entity.ATVT_CODE = "DELETE";

            // Unlike Update, an empty key returns at once here without running further checks.
            if (_Entity.APM_NO == "")
            {
                //*錯誤:key值不得為空值
                _Entity.Exceptions.Add(new LogisticException("APM_NO", "DataMiss", ""));

                return _Entity;
            }

            // A header is fetched without any permission filter for the status check with DELETE.
            // A disallowed status throws before anything is removed.
            CriteriaRetrieve objCR1 = new CriteriaRetrieve(typeof(APMHDTMEntity));
            objCondition = objCR1.NewCondition();
            objCondition.Equals("APM_NO", _Entity.APM_NO);

            EntityObject objEntityObject = Trans.RetrieveEntity(objCR1);

            if (objEntityObject != null)
            {
                APMHDTMEntity objAPMHDTMEntity = (APMHDTMEntity)objEntityObject;
                ZZStatusCheck objZZStatusCheck = new ZZStatusCheck();
                objZZStatusCheck.Trans = this.Trans;

                if (!objZZStatusCheck.Validate("ODTP_CODE_HD", objAPMHDTMEntity.ODTP_STATUS, _Entity.ATVT_CODE))
                {
                    throw new LogisticException("ODTP_STATUS", objZZStatusCheck.Caption, objAPMHDTMEntity.ODTP_STATUS);
                }
            }

            // A second retrieve adds DeleteCondition without assigning TABLE_NAME, so it filters
            // with whatever table was last set.
            objRetrieveEntity = new CriteriaRetrieve(typeof(APMHDTMEntity));
            objCondition = objRetrieveEntity.NewCondition();
            objCondition.Equals("APM_NO", _Entity.APM_NO);
            _DataPermission.DeleteCondition(objCondition);
            EntityObject objEntityObject1 = Trans.RetrieveEntity(objRetrieveEntity);

            if (objEntityObject1 != null)
            {
                if (objEntityObject1.Verified)
                {
                    // The header goes first, then every detail row with the same APM_NO. The
                    // detail query adds no permission filter.
                    Trans.DeleteEntity(objEntityObject1);

                    CriteriaRetrieve objCR2 = new CriteriaRetrieve(typeof(APMDTLMEntity));
                    objCondition = objCR2.NewCondition();
                    objCondition.Equals("APM_NO", _Entity.APM_NO);
                    List<EntityObject> objRetrieveEntitys = Trans.RetrieveEntitys(objCR2);
                    for (int i = 0; i < objRetrieveEntitys.Count; i++)
                    {
                        APMDTLMEntity objAPMDTLMEntity = (APMDTLMEntity)objRetrieveEntitys[i];
                        Trans.DeleteEntity(objAPMDTLMEntity);
                    }
                }
                else　//*錯誤:此筆資料不存在
                {
                    // Both not-found branches report DataNotFd with an empty value. This one
                    // returns at once, while the other falls through to the same return.
                    _Entity.Exceptions.Add(new LogisticException("APM_NO", "DataNotFd", ""));

                    return _Entity;
                }
            }
            else　//*錯誤:此筆資料不存在
            {
                _Entity.Exceptions.Add(new LogisticException("APM_NO", "DataNotFd", ""));
            }

            return _Entity;
        }
        #endregion

        #region UserDefine
        /// <summary>
        /// 使用Method名稱做客製化的內容
        /// </summary>
        public UID02207AE UserDefine(XEventArgs cMethod, UID02207AE _Entity)
        {
            // Returns the entity unchanged, whatever cMethod holds.
            return _Entity;
        }
        #endregion

        /// <summary>
        /// Case-insensitive test against the public instance property names. Anything up to the
        /// last dot is dropped, so "H.APM_NO" matches APM_NO; with no dot LastIndexOf gives -1 and
        /// the whole name is compared. A null or empty name returns false.
        /// </summary>
        private static bool IsEntityColumn(Type entityType, string columnName)
        {
            if (Util.IsNullOrEmpty(columnName))
            {
                return false;
            }
            foreach (PropertyInfo objProperty in entityType.GetProperties(BindingFlags.Public | BindingFlags.Instance))
            {
                if (string.Equals(objProperty.Name, columnName.Substring(columnName.LastIndexOf('.') + 1), StringComparison.OrdinalIgnoreCase))
                {
                    return true;
                }
            }
            return false;
        }
    }
}
