/*
 * Handles one UID02207A screen request by moving a UID02207AE entity between the view UID02207AV
 * and the model UID02207AM. OnInit lets the view load request state, then copies the database
 * name, event arguments, view status and logon id into this action and the model. Process opens a
 * writable StreamContext on that database name, gives it to the model and runs base.Process. It
 * rolls back on any exception and closes the context in a finally block. The default, add, update
 * and delete handlers commit and swap in the model's result only when it has no exceptions.
 * Retrieve swaps on "Verified", user-defined swaps without committing, and each handler copies the
 * result's exceptions to the view.
 */
using System;
using System.Web;
using System.Web.UI;
using Dot.StreamObject;
using Ixlelin.Framework;
using Ixlelin.Framework.Util;
using Ixlelin.Framework.UI;
using Ixlelin.Framework.Business;

namespace Ixlelin.UserPanel
{
    /// <summary>
    /// The model, view, event arguments and helpers are created with the instance and shared by
    /// every handler below, so values written to them in one call remain for later calls on the
    /// same object.
    /// </summary>
    public class UID02207AUI : BaseAction
    {
        /// <summary>
        /// Source tag passed to every ZZTrace call in this class.
        /// </summary>
        private const string ZFILE_NAME = "UID02207AC";
        private const string IXLELIN_EDITION = "MIN";

        /// <summary>
        /// Carries UDEF_CODE and the lookup entries into Retrieves, and the action, status and
        /// sender into UserDefine. Its Data entries are overwritten but never cleared here.
        /// </summary>
        private XEventArgs _XEventArgs = new XEventArgs();
        private UID02207AM _UID02207AM = new UID02207AM();
        private WebLookup objWebLookup = new WebLookup();
        private WebOption objWebOption = new WebOption();
        private WebCellsPanel oWebWxfPanel = new WebCellsPanel();
        private ZZCaptions _Captions = new ZZCaptions();
        private UID02207AV _UID02207AV = new UID02207AV();
        public UID02207AUI()
        {
        }
        /// <summary>
        /// Fills _XEventArgs and the entity key according to the code, always calls the model's
        /// Retrieves, and replaces the view's entity only on a "Verified" result. Codes other than
        /// LOOKUP, PICKUP and ACTIVETAB, such as "NEXT" from OnDelete, skip the setup and retrieve
        /// with the view's current entity.
        /// </summary>
        public override void OnRetrieve(string cDefined_Code)
        {
            _XEventArgs.UDEF_CODE = cDefined_Code;
            UID02207AE loEntity = _UID02207AV.Entity;
            if (cDefined_Code == "LOOKUP")
            {
                // There are three lookup cases: a named column, the any-column marker, or no
                // option at all. Each saves the lookup text and column choice in ZZPanels under
                // "UID02207A" so that ACTIVETAB can restore them.
                if (_UID02207AV.ZZWebOption != "")
                {
                    if (_UID02207AV.ZZWebOption != "ZZLOOKUP_ANY_COLUMN")
                    {
                        _XEventArgs.Data["LOOKUP_DATA"] = _UID02207AV.ZZLookup;
                        _XEventArgs.Data["LOOKUP_COLUMN_NAME"] = _UID02207AV.ZZWebOption;
                        _UID02207AV.ZZPanels["UID02207A", "lookup"] = _UID02207AV.ZZLookup;
                        _UID02207AV.ZZPanels["UID02207A", "column"] = _UID02207AV.ZZWebOption;
                    }
                    else
                    {
                        string lcColumn;
                        lcColumn = "";
                        // Builds a list of the eight searchable columns with a leading separator,
                        // e.g. ";APMHDTM.APM_NO;APMHDTM.COMP_CODE;...". The panel stores only the
                        // marker, so a restored any-column lookup rebuilds this list.
                        lcColumn = lcColumn + ";" + "APMHDTM.APM_NO";
                        lcColumn = lcColumn + ";" + "APMHDTM.COMP_CODE";
                        lcColumn = lcColumn + ";" + "APMHDTM.ODTP_STATUS";
                        lcColumn = lcColumn + ";" + "APMHDTM.ODTP_CODE";
                        lcColumn = lcColumn + ";" + "APMHDTM.CCY_CODE";
                        lcColumn = lcColumn + ";" + "APMHDTM.VEN_CODE";
                        lcColumn = lcColumn + ";" + "APMHDTM.CHQ_NO";
                        lcColumn = lcColumn + ";" + "APMHDTM.AP_ODTP_RMKS";        

                        _XEventArgs.Data["LOOKUP_DATA"] = _UID02207AV.ZZLookup;
                        _XEventArgs.Data["LOOKUP_COLUMN_NAME"] = lcColumn;
                        _UID02207AV.ZZPanels["UID02207A", "lookup"] = _UID02207AV.ZZLookup;
                        _UID02207AV.ZZPanels["UID02207A", "column"] = "ZZLOOKUP_ANY_COLUMN";
                    }     
                }
                else
                {
                    _XEventArgs.Data["LOOKUP_DATA"] = _UID02207AV.ZZLookup;
                    // With no option the search uses APM_NO. The panel keeps the empty option, so
                    // a restored tab falls back to this branch as well.
                    _XEventArgs.Data["LOOKUP_COLUMN_NAME"] = "APM_NO";
                    _UID02207AV.ZZPanels["UID02207A", "lookup"] = _UID02207AV.ZZLookup;
                    _UID02207AV.ZZPanels["UID02207A", "column"] = _UID02207AV.ZZWebOption;
                }
            }
            else if (cDefined_Code == "PICKUP")
            {
                // ZZEventOpts holds pairs split on '|' and '=' with Base64 decoding on. Only
                // APM_NO is read, and it is written straight into the view's own entity object.
                Spliter splt = new Spliter(_UID02207AV.ZZEventOpts);
                splt.Separator = '|';
                splt.Separatorb = '=';
                splt.DecodeBase64 = true;
                splt.Split();
                loEntity.APM_NO = splt["APM_NO"];
            }
            else if (cDefined_Code == "ACTIVETAB")
            {
                // Restores the lookup, column, stage, view status and key saved in ZZPanels, so a
                // tab that becomes active again retrieves with that saved state.
                _UID02207AV.ZZLookup = _UID02207AV.ZZPanels["UID02207A", "lookup"];
                _UID02207AV.ZZWebOption = _UID02207AV.ZZPanels["UID02207A", "column"];
                _UID02207AV.ZZEventStage = _UID02207AV.ZZPanels["UID02207A", "stage"];
                oWebWxfPanel.VIEW_STATUS = _UID02207AV.ZZPanels.getVContexts("UID02207A", "view_status");
                loEntity.APM_NO = _UID02207AV.ZZPanels["UID02207A", "XAPM_NO"];
            }

            ZZTrace.Debug(ZFILE_NAME, "...123456...DATA_STATUS_CODE1 ");
            // Retrieves runs on every path, so even an unrecognised code queries the model with
            // whatever key the view's entity already holds.
            UID02207AE loEntityR = _UID02207AM.Retrieves(_XEventArgs, loEntity);
            ZZTrace.Debug(ZFILE_NAME, "...123456...DATA_STATUS_CODE2 " + loEntityR.DATA_STATUS_CODE);
            foreach (LogisticException Exception in loEntityR.Exceptions)
            {
                ZZTrace.Debug(ZFILE_NAME, "...123456...Exceptions " + Exception.Name  + " - " + Exception.Logistic + " - " + Exception.Refx);
            }
            ZZTrace.Debug(ZFILE_NAME, "...123456...Count " + loEntityR.Exceptions.Count);
            ZZTrace.Debug(ZFILE_NAME, loEntityR.APM_NO);
            if (cDefined_Code == "LOOKUP")
            {
                // A result that is not "Verified" leaves the view's previous entity, status and
                // stage unchanged; only its exceptions are passed on below.
                if (loEntityR.DATA_STATUS_CODE == "Verified")
                {
                    _UID02207AV.Entity = loEntityR;
                    _UID02207AV.ZZVIEW_STATUS_CODE = _UID02207AV.ZZEventStatus;
                    // ================ Stage.
                    _UID02207AV.ZZVIEW_STAGEU_CODE = _UID02207AV.ZZEventStage;
                }
            }
            else
            {
                if (loEntityR.DATA_STATUS_CODE == "Verified")
                {
                    _UID02207AV.Entity = loEntityR;
                    _UID02207AV.ZZVIEW_STATUS_CODE = _UID02207AV.ZZEventStatus;
                    // ================ Stage.
                    _UID02207AV.ZZVIEW_STAGEU_CODE = _UID02207AV.ZZEventStage;
                }
            }
            // Replaces the view's exception list with the result's list on every outcome, so an
            // earlier error no longer shows once a retrieve reports none.
            _UID02207AV.Exceptions = loEntityR.Exceptions;
        }

        public override void OnDefault()
        {
            UID02207AE loEntityD = _UID02207AM.Default(_UID02207AV.Entity);
            if (loEntityD.Exceptions.Count == 0)
            {
                // The commit comes before the view swap, so the view shows a default only once it
                // has been committed. When exceptions exist, no commit is made here and Process
                // closes the context in its finally block.
                Trans.Commit();
                _UID02207AV.Entity = loEntityD;
                _UID02207AV.ZZVIEW_STATUS_CODE = _UID02207AV.ZZEventStatus;
                // ================ Stage.
                _UID02207AV.ZZVIEW_STAGEU_CODE = _UID02207AV.ZZEventStage;
            }
            _UID02207AV.Exceptions = loEntityD.Exceptions;
        }
        public override void OnUpdate()
        {
            // Same commit-then-show pattern as OnDefault, with trace lines listing each returned
            // exception's Name, Logistic and Refx before the check.
            UID02207AE loEntity = _UID02207AM.Update(_UID02207AV.Entity);
            ZZTrace.Debug(ZFILE_NAME, "...123456...DATA_STATUS_CODE2 " + loEntity.DATA_STATUS_CODE);
            foreach (LogisticException LogisticException in loEntity.Exceptions)
            {
                ZZTrace.Debug(ZFILE_NAME, "...123456...Exceptions " + LogisticException.Name + " - " + LogisticException.Logistic + " - " + LogisticException.Refx);
            }
            ZZTrace.Debug(ZFILE_NAME, "...123456...Count " + loEntity.Exceptions.Count);
            if (loEntity.Exceptions.Count == 0)
            {
                Trans.Commit();
                _UID02207AV.Entity = loEntity;
                _UID02207AV.ZZVIEW_STATUS_CODE = _UID02207AV.ZZEventStatus;
                // ================ Stage.
                _UID02207AV.ZZVIEW_STAGEU_CODE = _UID02207AV.ZZEventStage;
            }
            _UID02207AV.Exceptions = loEntity.Exceptions;
        }
        public override void OnAddNew()
        {
            // On an exception-free result the returned entity, not the one sent, becomes the
            // view's entity after the commit.
            UID02207AE loEntity = _UID02207AM.AddNew(_UID02207AV.Entity);
            ZZTrace.Debug(ZFILE_NAME, "...123456...DATA_STATUS_CODE2 " + loEntity.DATA_STATUS_CODE);
            foreach (LogisticException LogisticException in loEntity.Exceptions)
            {
                ZZTrace.Debug(ZFILE_NAME, "...123456...Exceptions " + LogisticException.Name + " - " + LogisticException.Logistic + " - " + LogisticException.Refx);
            }
            ZZTrace.Debug(ZFILE_NAME, "...123456...Count " + loEntity.Exceptions.Count);
            if (loEntity.Exceptions.Count == 0)
            {
                Trans.Commit();
                _UID02207AV.Entity = loEntity;
                _UID02207AV.ZZVIEW_STATUS_CODE = _UID02207AV.ZZEventStatus;
                // ================ Stage.
                _UID02207AV.ZZVIEW_STAGEU_CODE = _UID02207AV.ZZEventStage;
            }
            _UID02207AV.Exceptions = loEntity.Exceptions;
        }
        public override void OnDelete()
        {
            UID02207AE loEntityD = _UID02207AM.Delete(_UID02207AV.Entity);
            if (loEntityD.Exceptions.Count == 0)
            {
                Trans.Commit();
                // After a committed delete, OnRetrieve("NEXT") matches none of its setup branches,
                // so it retrieves with the view's current entity, the one just passed to Delete.
                // Status and stage are then set again after that call.
                OnRetrieve("NEXT");
                _UID02207AV.ZZVIEW_STATUS_CODE = _UID02207AV.ZZEventStatus;
                // ================ Stage.
                _UID02207AV.ZZVIEW_STAGEU_CODE = _UID02207AV.ZZEventStage;
            }
            _UID02207AV.Exceptions = loEntityD.Exceptions;
        }
        /// <summary>
        /// Passes the action, defined code, current view status and sender name to the model's
        /// UserDefine. Unlike the other write handlers, this method never calls Trans.Commit.
        /// </summary>
        public override void OnUserDef(string cAction_Code, string cDefined_Code)
        {
            _XEventArgs.UDEF_CODE = cDefined_Code;
            _XEventArgs.Events = cAction_Code;
            _XEventArgs.STATUS_CODE = _UID02207AV.ZZVIEW_STATUS_CODE;
            _XEventArgs.Sender = "UID02207A";
            UID02207AE loEntityUD = _UID02207AM.UserDefine(_XEventArgs, _UID02207AV.Entity);
            if (loEntityUD.Exceptions.Count == 0)
            {
                _UID02207AV.Entity = loEntityUD;
                _UID02207AV.ZZVIEW_STATUS_CODE = _UID02207AV.ZZEventStatus;
                // ================ Stage.
                _UID02207AV.ZZVIEW_STAGEU_CODE = _UID02207AV.ZZEventStage;
                ZZTrace.Debug(ZFILE_NAME, cAction_Code + "," + cDefined_Code);
            }
            _UID02207AV.Exceptions = loEntityUD.Exceptions;
        }
        public override void Process()
        {
            try
            {
                // Relies on DbName having been set by OnInit. The model receives the writable
                // context and the view's ZZLiveBlock before Initialize runs, so Initialize already
                // has both.
                Trans = new StreamContext(DbName);
                Trans.Writeable = true;
                _UID02207AM.Trans = Trans;
                _UID02207AM.ZZLiveBlock = _UID02207AV.ZZLiveBlock;
                _UID02207AM.Initialize();
                base.Process();
                ZZTrace.Debug(ZFILE_NAME, "Process");
            }
            catch (LogisticException logEx)
            {
                // The business error is added to the view as thrown and logged. A rollback failure
                // is logged but not rethrown.
                _UID02207AV.Exceptions.Add(logEx);
                ZZTrace.Error(ZFILE_NAME, logEx);
                try { Trans.RollBack(); }
                catch (Exception e) { ZZTrace.Error(ZFILE_NAME, e); }
            }
            catch (Exception Ex)
            {
                // Any other error becomes a LogisticException with sender "UID02207A", name
                // "SystemError" and the original message. Here a rollback failure is swallowed
                // without logging.
                _UID02207AV.Exceptions.Add(new LogisticException("UID02207A", "SystemError", Ex.Message));
                ZZTrace.Error(ZFILE_NAME, Ex);
                try { Trans.RollBack(); }
                catch (Exception) { }
            }
            finally
            {
                // Runs on success and on both error paths, so the context is closed at the end of
                // each Process call, even after a commit.
                Trans.Close();
                ZZTrace.Debug(ZFILE_NAME, "Finally");
            }
        }
        public override void OnInit(HttpContext objHttpContext)
        {
            // The view must initialise from the HTTP context first, because DbName, event
            // arguments, view status and logon id are read from it afterwards. setValue runs last,
            // once those copies are made.
            _UID02207AV.OnInit(objHttpContext);
            DbName = _UID02207AV.DbName;
            // ================ [Start]Custom Codes 
            DbName = _UID02207AV.DbName;
            ZZEventArgs = _UID02207AV.ZZEventArgs;
            ZZVIEW_STATUS_CODE = _UID02207AV.ZZVIEW_STATUS_CODE;
            _UID02207AM.ZZLOGON_ID = _UID02207AV.ZZLOGON_ID;
            _UID02207AV.setValue();
            // ================ [End]Custom Codes 
        }
        public override void Render(HtmlTextWriter objTextWriter)
        {
            // The view's getValue step runs first, and then the view writes its output to
            // objTextWriter.
            _UID02207AV.getValue();
            _UID02207AV.Render(objTextWriter);
        }
    }
}
