/*
 * Builds, fills and renders one web entry screen whose fields map to an entity's APMHDTM columns,
 * plus a paged grid of records and a column lookup. OnInit runs first and does the setup. It reads
 * status values, opens the shared StreamContext, resolves logon data, creates every input control
 * with its layout, adds custom fields and permission-gated audit captions, and registers panels,
 * lookup, form and grid with the window. setValue copies control text into the entity and getValue
 * copies entity values back into the controls. Render builds the toolbar, writes view status back,
 * applies any lookup filter to the grid and renders the window. Render and the copy methods depend
 * on Trans and the controls being set up by OnInit first.
 */
using System;

using System.Collections.Generic;

using System.Web;

using System.Web.UI;



using Ixlelin.Framework;

using Ixlelin.Framework.UI;

using Ixlelin.Framework.Util;

using Ixlelin.Framework.Business;



using Dot.StreamObject;



namespace Ixlelin.UserPanel {

    public class UID02207AV {

        /// <summary>
        /// Created in OnInit. Every input control is attached to it through AddObject or
        /// AuthObject, and it is then handed to oWindow through AddWebForm.
        /// </summary>
        private XForm oXForm;

        /// <summary>
        /// Null until OnInit builds it from DbName. The same instance is then shared with the
        /// converter, permission check, lookup, settings, option, dependency, custom-field, toolbar
        /// and grid objects.
        /// </summary>
        private StreamContext Trans;

        /// <summary>
        /// The instance created here is replaced in OnInit by the Panels of the dbTab built for
        /// UID_CODE. getValue and Render write into whichever instance is current at that time.
        /// </summary>
        private WebPanels objWebPanels = new WebPanels();

        private	XEventArgs objXEventArgs = new XEventArgs();

        /// <summary>
        /// Receives Trans in OnInit. Its AccessRight result decides whether the security and audit
        /// captions are attached to the form.
        /// </summary>
        private ZZDocsPermission _DocsPermission = new ZZDocsPermission();

        /// <summary>
        /// Keyed string store shared with the window. OnInit reads event and view keys from it and
        /// writes the screen and query codes into it. setValue checks its "IsPostBack" entry, and
        /// Render writes the view codes back before passing the whole object to oWindow as
        /// WindowsStatus.
        /// </summary>
        private XStatus _STATUS_DATA = new XStatus();

        /// <summary>
        /// Holds the search text. The ZZLookup property reads and writes its Text, and Render uses
        /// that text as the value of the grid filter.
        /// </summary>
        private WebLookup _WebLookup = new WebLookup();

        /// <summary>
        /// Holds the list of searchable columns built in OnInit. Its Text is the chosen column or
        /// columns that Render turns into a grid filter.
        /// </summary>
        private WebOption _WebOption = new WebOption();

        /// <summary>
        /// Top-level container. OnInit adds panels, lookup, form and grid to it, and Render adds
        /// the toolbar and status and then renders it.
        /// </summary>
        private Window oWindow = new Window();

        /// <summary>
        /// Replaced in Render by the button set produced by the dbToolbar, then added to the
        /// window.
        /// </summary>
        private WebBTNS objWebBTNS = new WebBTNS();

        /// <summary>
        /// Record grid bound to query code "QID02207A" and showing 15 rows per page. Render gives
        /// it the current record key and any lookup filter before processing it.
        /// </summary>
        private WebCellsPanel _WebCellsPanel = new WebCellsPanel();

        /// <summary>
        /// The six security-code captions are filled from the entity in getValue. They are attached
        /// to the form only when the logon has the SECURITY_CODE access right.
        /// </summary>
        private	WebCaption objAPMHDTM_USECURITY_CODE1 = new WebCaption();

        private	WebCaption objAPMHDTM_USECURITY_CODE2 = new WebCaption();

        private	WebCaption objAPMHDTM_USECURITY_CODE3 = new WebCaption();

        private	WebCaption objAPMHDTM_USECURITY_CODE4 = new WebCaption();

        private	WebCaption objAPMHDTM_USECURITY_CODE5 = new WebCaption();

        private	WebCaption objAPMHDTM_USECURITY_CODE6 = new WebCaption();

        /// <summary>
        /// The add and change date and user captions are read-only copies of entity audit values.
        /// They are attached in OnInit under the same permission check as the security codes.
        /// </summary>
        private	WebCaption objAPMHDTM_UZADD_DATE = new WebCaption();

        private	WebCaption objAPMHDTM_UZADD_USER = new WebCaption();

        private	WebCaption objAPMHDTM_UZCHG_DATE = new WebCaption();

        private	WebCaption objAPMHDTM_UZCHG_USER = new WebCaption();

        private	WebCaption objAPMHDTM_USECURITY_RIGHT = new WebCaption();

        /// <summary>
        /// Unlike the other captions, its text comes from ZZVIEW_STAGEU_CODE in Render and not from
        /// the entity.
        /// </summary>
        private	WebCaption objAPMHDTM_USTAGE_CODE = new WebCaption();

        /// <summary>
        /// Hidden field with index 102002, which falls between APM_NO (102000) and COMP_CODE
        /// (103000).
        /// </summary>
        private	WebHideBox objDATA_VFS_UXDIR_CODE = new WebHideBox();

        /// <summary>
        /// Always attached to the form, outside the permission check, with its text fixed to the
        /// screen code.
        /// </summary>
        private	WebCaption objAPMHDTM_XUID_CODE = new WebCaption();

        /// <summary>
        /// Collects every control built from a custom-field row in OnInit, in the order the rows
        /// arrive.
        /// </summary>
        private List<AComponent> _ZZCDFElect = new List<AComponent>();

        /// <summary>
        /// Public so callers can add errors. Render passes this same list object to oWindow.
        /// </summary>
        public List<LogisticException> Exceptions = new List<LogisticException>();

        /// <summary>
        /// Used as the source name in the trace calls.
        /// </summary>
        const string ZFILE_NAME = "UID02207AV";

        /// <summary>
        /// Passed to the grid panel as ZZMUKI_EDITION.
        /// </summary>
        const string IXLELIN_EDITION = "MIN";



        private string _ATVT_CODE = "";

        private string UID_CODE = "UID02207A";

        private string _DbName = "";

        /// <summary>
        /// Exposed as DATA_STATUS_CODE. The toolbar code in Render reads the entity's
        /// DATA_STATUS_CODE and not this field.
        /// </summary>
        private string _DATA_STATUS_CODE = "NONE";



        /// <summary>
        /// Taken from the status store in OnInit, or from the live block when the store value is
        /// empty.
        /// </summary>
        private string _LOGON_LANG = "";



        /// <summary>
        /// Key into the XLiveManagement instance used to read LOGON_ID and, as a fallback,
        /// LOGON_LANG. It is also handed to the converter and the window.
        /// </summary>
        private string _ZZLiveBlock = "";

        private string _ZZEventOpts = "";

        private string _ZZVIEW_STATUS_CODE = "";

        private string _ZZVIEW_STAGEU_CODE = "";

        private string _ZZEventStatus = "";

        private string _ZZEventStage = "";

        private string _ZZEventArgs = "";



        /// <summary>
        /// Read from the live block in OnInit and used as the user in the AccessRight check.
        /// </summary>
        private string _ZZLOGON_ID = "";



        /// <summary>
        /// Given the live block and Trans in OnInit. setValue and getValue use it for every
        /// text-to-value conversion and back.
        /// </summary>
        private XConvert _Convert = new XConvert();

        private ZZCaptions _Captions = new ZZCaptions();



        /// <summary>
        /// The record behind the screen. setValue fills it from controls, getValue shows it, and
        /// Render reads its DATA_STATUS_CODE and PK_DATA.
        /// </summary>
        private UID02207AE _UID02207AEntity = new UID02207AE();

        /// <summary>
        /// Each input control below is paired one to one with an entity property by setValue and
        /// getValue. The Brw fields are attached as pickers to the code boxes in OnInit.
        /// </summary>
        private WebTextBox objAPMHDTM_APM_NO = new WebTextBox();

        private WebTextBox objAPMHDTM_COMP_CODE = new WebTextBox();



        private WebBrowser objAPMHDTM_COMP_CODEBrw = new WebBrowser();

        private WebTextBox objAPMHDTM_ODTP_STATUS = new WebTextBox();

        private WebTextBox objAPMHDTM_ODTP_CODE = new WebTextBox();



        private WebBrowser objAPMHDTM_ODTP_CODEBrw = new WebBrowser();

        private WebTextBox objAPMHDTM_CCY_CODE = new WebTextBox();



        private WebBrowser objAPMHDTM_CCY_CODEBrw = new WebBrowser();

        private WebFloatBox objAPMHDTM_XCHG_RATE = new WebFloatBox();

        private WebTextBox objAPMHDTM_VEN_CODE = new WebTextBox();



        private WebBrowser objAPMHDTM_VEN_CODEBrw = new WebBrowser();

        /// <summary>
        /// The VARIABLE-prefixed controls are copied in both directions like the APMHDTM ones.
        /// However, they are not among the searchable columns added to _WebOption.
        /// </summary>
        private WebTextBox objVARIABLE_VEN_NAME01 = new WebTextBox();

        private WebTextBox objAPMHDTM_CHQ_NO = new WebTextBox();

        private WebDateBox objAPMHDTM_TRANS_DATE = new WebDateBox();

        private WebDateBox objAPMHDTM_EFFECT_DATE = new WebDateBox();

        private WebCheckBox objAPMHDTM_DEPOSIT_BIT = new WebCheckBox();

        private WebMemoBox objAPMHDTM_AP_ODTP_RMKS = new WebMemoBox();

        /// <summary>
        /// The three amount boxes are set up in OnInit with length 10 and two decimal places.
        /// </summary>
        private WebFloatBox objVARIABLE_APM_DR_AMT = new WebFloatBox();

        private WebFloatBox objVARIABLE_APM_CR_AMT = new WebFloatBox();

        private WebFloatBox objVARIABLE_DIFF_DET_AMT = new WebFloatBox();



        /// <summary>
        /// Does nothing. All setup waits for OnInit, so the controls have no names or Trans before
        /// it runs.
        /// </summary>
        public UID02207AV() {

        }



        /// <summary>
        /// Copies the current control text into the entity, converting each value through _Convert.
        /// The security, audit and status values are not copied here; they only flow from the
        /// entity to the captions in getValue.
        /// </summary>
        public void setValue() {

            _UID02207AEntity.APM_NO = _Convert.ToString(objAPMHDTM_APM_NO.Text);

            // When the IsPostBack status is empty, a non-empty lnk_APMHDTM_APM_NO value from
            // ZZGeneral.XRequest replaces the text box value. For example, a value of "A1" makes
            // APM_NO "A1" even if the box is blank. On a postback the box value is kept.
            if (_STATUS_DATA["IsPostBack"] == "") {

                if (ZZGeneral.XRequest("lnk_APMHDTM_APM_NO") != "") {

                    _UID02207AEntity.APM_NO = ZZGeneral.XRequest("lnk_APMHDTM_APM_NO");

                }

            }

            _UID02207AEntity.COMP_CODE = _Convert.ToString(objAPMHDTM_COMP_CODE.Text);

            _UID02207AEntity.ODTP_STATUS = _Convert.ToString(objAPMHDTM_ODTP_STATUS.Text);

            _UID02207AEntity.ODTP_CODE = _Convert.ToString(objAPMHDTM_ODTP_CODE.Text);

            _UID02207AEntity.CCY_CODE = _Convert.ToString(objAPMHDTM_CCY_CODE.Text);

            // Decimal, date and boolean fields are parsed from text by XConvert. The result for
            // blank or malformed text is whatever that converter returns.
            _UID02207AEntity.XCHG_RATE = _Convert.ToDecimal(objAPMHDTM_XCHG_RATE.Text);

            _UID02207AEntity.VEN_CODE = _Convert.ToString(objAPMHDTM_VEN_CODE.Text);

            _UID02207AEntity.VEN_NAME01 = _Convert.ToString(objVARIABLE_VEN_NAME01.Text);

            _UID02207AEntity.CHQ_NO = _Convert.ToString(objAPMHDTM_CHQ_NO.Text);

            _UID02207AEntity.TRANS_DATE = _Convert.ToDateTime(objAPMHDTM_TRANS_DATE.Text);

            _UID02207AEntity.EFFECT_DATE = _Convert.ToDateTime(objAPMHDTM_EFFECT_DATE.Text);

            _UID02207AEntity.DEPOSIT_BIT = _Convert.ToBoolean(objAPMHDTM_DEPOSIT_BIT.Text);

            _UID02207AEntity.AP_ODTP_RMKS = _Convert.ToString(objAPMHDTM_AP_ODTP_RMKS.Text);

            _UID02207AEntity.APM_DR_AMT = _Convert.ToDecimal(objVARIABLE_APM_DR_AMT.Text);

            _UID02207AEntity.APM_CR_AMT = _Convert.ToDecimal(objVARIABLE_APM_CR_AMT.Text);

            _UID02207AEntity.DIFF_DET_AMT = _Convert.ToDecimal(objVARIABLE_DIFF_DET_AMT.Text);

        }



        /// <summary>
        /// Reverse of setValue. Each entity value is formatted back to text through _Convert, so
        /// decimals, dates and the deposit flag appear as whatever XConvert.ToString produces.
        /// </summary>
        public void getValue() {

            // Also stores the record number in the panel slot "XAPM_NO" under the screen code, so
            // the panels carry the current key alongside the form.
            objWebPanels["UID02207A", "XAPM_NO"] = _Convert.ToString(_UID02207AEntity.APM_NO);

            objAPMHDTM_APM_NO.Text = _Convert.ToString(_UID02207AEntity.APM_NO);

            objAPMHDTM_COMP_CODE.Text = _Convert.ToString(_UID02207AEntity.COMP_CODE);

            objAPMHDTM_ODTP_STATUS.Text = _Convert.ToString(_UID02207AEntity.ODTP_STATUS);

            objAPMHDTM_ODTP_CODE.Text = _Convert.ToString(_UID02207AEntity.ODTP_CODE);

            objAPMHDTM_CCY_CODE.Text = _Convert.ToString(_UID02207AEntity.CCY_CODE);

            objAPMHDTM_XCHG_RATE.Text = _Convert.ToString(_UID02207AEntity.XCHG_RATE);

            objAPMHDTM_VEN_CODE.Text = _Convert.ToString(_UID02207AEntity.VEN_CODE);

            objVARIABLE_VEN_NAME01.Text = _Convert.ToString(_UID02207AEntity.VEN_NAME01);

            objAPMHDTM_CHQ_NO.Text = _Convert.ToString(_UID02207AEntity.CHQ_NO);

            objAPMHDTM_TRANS_DATE.Text = _Convert.ToString(_UID02207AEntity.TRANS_DATE);

            objAPMHDTM_EFFECT_DATE.Text = _Convert.ToString(_UID02207AEntity.EFFECT_DATE);

            objAPMHDTM_DEPOSIT_BIT.Text = _Convert.ToString(_UID02207AEntity.DEPOSIT_BIT);

            objAPMHDTM_AP_ODTP_RMKS.Text = _Convert.ToString(_UID02207AEntity.AP_ODTP_RMKS);

            objVARIABLE_APM_DR_AMT.Text = _Convert.ToString(_UID02207AEntity.APM_DR_AMT);

            objVARIABLE_APM_CR_AMT.Text = _Convert.ToString(_UID02207AEntity.APM_CR_AMT);

            objVARIABLE_DIFF_DET_AMT.Text = _Convert.ToString(_UID02207AEntity.DIFF_DET_AMT);

            // The security and audit captions are assigned directly without _Convert. They are
            // filled even when the permission check left them off the form.
            objAPMHDTM_USECURITY_CODE1.Text = _UID02207AEntity.USECURITY_CODE1;

            objAPMHDTM_USECURITY_CODE2.Text = _UID02207AEntity.USECURITY_CODE2;

            objAPMHDTM_USECURITY_CODE3.Text = _UID02207AEntity.USECURITY_CODE3;

            objAPMHDTM_USECURITY_CODE4.Text = _UID02207AEntity.USECURITY_CODE4;

            objAPMHDTM_USECURITY_CODE5.Text = _UID02207AEntity.USECURITY_CODE5;

            objAPMHDTM_USECURITY_CODE6.Text = _UID02207AEntity.USECURITY_CODE6;

            // USECURITY_RIGHT is turned to text with its own ToString, unlike the other security
            // values.
            objAPMHDTM_USECURITY_RIGHT.Text = _UID02207AEntity.USECURITY_RIGHT.ToString();

            objAPMHDTM_UZADD_DATE.Text = _UID02207AEntity.UZADD_DATE;

            objAPMHDTM_UZADD_USER.Text = _UID02207AEntity.UZADD_USER;

            objAPMHDTM_UZCHG_DATE.Text = _UID02207AEntity.UZCHG_DATE;

            objAPMHDTM_UZCHG_USER.Text = _UID02207AEntity.UZCHG_USER;

        }



        /// <summary>
        /// Setup order matters. The status store is initialised before its keys are read, DbName is
        /// set before Trans is created, and Trans is in place before anything that queries with it.
        /// All controls are added to oXForm before the form goes into the window, and
        /// oWindow.OnInit runs last.
        /// </summary>
        public void OnInit(HttpContext objHttpContext) {

            // Resets the screen code even though the field has the same initial value, so later
            // steps always see "UID02207A".
            UID_CODE = "UID02207A";

            // Overwrites any DbName a caller set before OnInit.
            DbName = ZZGeneral.DbName();

            // Must run before the reads below, which copy event and view codes from the store into
            // the properties.
            _STATUS_DATA.OnInit(objHttpContext);

            // Puts the screen and query codes into the shared status store, so the window sees
            // them through WindowsStatus.
            _STATUS_DATA["ZZXUID_CODE"] = UID_CODE;

            _STATUS_DATA["ZZUSQL_CODE"] = "QID02207A";

            ZZEventOpts = _STATUS_DATA["ZZEventOpts"];

            ZZLiveBlock = _STATUS_DATA["ZZLiveBlock"];

            LOGON_LANG = _STATUS_DATA["LOGON_LANG"];

            ZZEventStatus = _STATUS_DATA["ZZEventStatus"];

            ZZEventStage = _STATUS_DATA["ZZEventStage"];

            ZZEventArgs = _STATUS_DATA["ZZEventArgs"];

            ZZVIEW_STATUS_CODE = _STATUS_DATA["ZZVIEW_STATUS_CODE"];

            ZZVIEW_STAGEU_CODE = _STATUS_DATA["ZZVIEW_STAGEU_CODE"];



            // One transaction context for the whole request, built from the database name resolved
            // above.
            Trans = new StreamContext(DbName);



            ZZTrace.Debug(ZFILE_NAME,"...123456...---"+ZZLiveBlock);



            // Shared instance. Setting its DbName here affects every other user of the same
            // instance.
            XLiveManagement ZZLD = XLiveManagement.getInstance();

            ZZLD.DbName = this.DbName;

            ZZLOGON_ID = ZZLD[ZZLiveBlock].getValue("LOGON_ID");



            // An empty LOGON_LANG in the status store falls back to the value kept in the live
            // block.
            if (LOGON_LANG == "") {

                LOGON_LANG = ZZLD[ZZLiveBlock].getValue("LOGON_LANG");

            }



            // The converter needs the live block and Trans before setValue or getValue can use it.
            _Convert.ZZLiveBlock = this.ZZLiveBlock;

            _Convert.Trans = this.Trans;



            // A new captions object replaces the field's initial one. LoadCaption is then called
            // on it before any Caption lookups.
            _Captions = new ZZCaptions();

            _Captions.DbName = this.DbName;

            _DocsPermission.Trans = Trans;



            // The dbTab built for this screen code supplies the panels. They replace objWebPanels
            // and are added to the window.
            dbTab dbObjects = new dbTab();

            dbObjects.UID_CODE = this.UID_CODE;

            dbObjects.Trans = this.Trans;

            dbObjects.Create();

            objWebPanels = dbObjects.Panels;

            oWindow.AddPanels(objWebPanels);



            oWindow.Trans = this.Trans;

            oWindow.ZZLiveBlock = this.ZZLiveBlock;

            oWindow.LOGON_LANG = this.LOGON_LANG;



            // Settings reader used for the ZZLOOKUP_ANY_COLUMN switch, with "YES" as the second
            // argument.
            ZZSetting ZZSetting1 = new ZZSetting();

            ZZSetting1.Trans = this.Trans;



            //Start Message Initial

            _Captions.LoadCaption();

            // Option list starts in VIEW status. When the any-column setting is true, it gains a
            // ZZLOOKUP_ANY_COLUMN entry ahead of the column entries, and its STATUS_CODE and
            // VIEW_STAGEU_CODE become HIDDEN.
            _WebOption.Name = "Txt_Quick_Field";

            _WebOption.STATUS_CODE = "VIEW";

            _WebOption.VIEW_STATUS_CODE = "VIEW";



            bool vPND_ZZLOOKUP_ANY_COLUMN = ZZSetting1.getBoolean("ZZLOOKUP_ANY_COLUMN", "YES");

            if (vPND_ZZLOOKUP_ANY_COLUMN == true) {

                _WebOption.Add("ZZLOOKUP_ANY_COLUMN", _Captions.Caption(UID_CODE, "lbl_ZZLOOKUP_ANY_COLUMN"));

                _WebOption.STATUS_CODE = "HIDDEN";

                _WebOption.VIEW_STAGEU_CODE = "HIDDEN";

            }



            // These eight columns match the list that Render builds for an any-column search.
            // Adding or removing a searchable column means changing both places.
            _WebOption.Add("APMHDTM.APM_NO", _Captions.Caption(UID_CODE, "lbl_APM_NO"));

            _WebOption.Add("APMHDTM.COMP_CODE", _Captions.Caption(UID_CODE, "lbl_COMP_CODE"));

            _WebOption.Add("APMHDTM.ODTP_STATUS", _Captions.Caption(UID_CODE, "lbl_ODTP_STATUS"));

            _WebOption.Add("APMHDTM.ODTP_CODE", _Captions.Caption(UID_CODE, "lbl_ODTP_CODE"));

            _WebOption.Add("APMHDTM.CCY_CODE", _Captions.Caption(UID_CODE, "lbl_CCY_CODE"));

            _WebOption.Add("APMHDTM.VEN_CODE", _Captions.Caption(UID_CODE, "lbl_VEN_CODE"));

            _WebOption.Add("APMHDTM.CHQ_NO", _Captions.Caption(UID_CODE, "lbl_CHQ_NO"));

            _WebOption.Add("APMHDTM.AP_ODTP_RMKS", _Captions.Caption(UID_CODE, "lbl_AP_ODTP_RMKS"));

            //End Message Initial



            _WebLookup.UGET_CODE = "QDD02207A";

            // The lookup is bound to code "QDD02207A" and takes the option list built above as its
            // column choices.
            _WebLookup.Trans = Trans;

            _WebLookup.DbName = this.DbName;

            _WebLookup.XWebOption = _WebOption;

            oWindow.AddLookUp(_WebLookup);



            XOption XOption1 = new XOption();

            XOption1.UID_CODE = UID_CODE;

            XOption1.Trans = Trans;



            // Processed after the controls are built, and its Depends are then attached to the
            // form.
            XDepend XDepend1 = new XDepend();

            XDepend1.UID_CODE = UID_CODE;

            XDepend1.Trans = this.Trans;



            // Processed after the fixed fields. Each row it returns becomes one extra control.
            ZZCDF ZZCDF1 = new ZZCDF();

            ZZCDF1.UID_CODE = UID_CODE;

            ZZCDF1.Trans = this.Trans;



            //Start Object Initial

            oXForm = new XForm();

            oXForm.UID_CODE = this.UID_CODE;

            // The form gets the screen code and database before any controls are added.
            oXForm.DbName = this.DbName;

            // Start Input GCFTB

            objAPMHDTM_APM_NO.Name = "Txt_APMHDTM_APM_NO";

            // Each block sets the pattern for one field. Name is "Txt_" plus table and column,
            // Length is the field width and Decimal_Point the decimal places. STATUS_CODE is a
            // comma-separated list of codes, and Index rises by 1000 per field.
            objAPMHDTM_APM_NO.OnBlurEvents = "";

            objAPMHDTM_APM_NO.Length = 12;

            objAPMHDTM_APM_NO.Height = 0;

            objAPMHDTM_APM_NO.Decimal_Point = 0;

            objAPMHDTM_APM_NO.STATUS_CODE = "";

            objAPMHDTM_APM_NO.Compulsory = false;

            objAPMHDTM_APM_NO.Caption = _Captions.Caption(UID_CODE, "lbl_APM_NO");

            objAPMHDTM_APM_NO.COLSPAN = 1;

            objAPMHDTM_APM_NO.ROWSPAN = 1;

            objAPMHDTM_APM_NO.Index = 102000;

            // The NEW_LINE flags split the fields into groups: APM_NO, COMP_CODE and ODTP_STATUS;
            // then ODTP_CODE, CCY_CODE and XCHG_RATE; then VEN_CODE with VEN_NAME01 spanning 4;
            // then CHQ_NO and the two dates; then DEPOSIT_BIT; then the remarks spanning 8; then
            // the three amounts.
            objAPMHDTM_APM_NO.NEW_LINE = true;

            objAPMHDTM_APM_NO.NEW_CELL = true;

            objAPMHDTM_APM_NO.LINE_REVEAL = false;



            //Text

            oXForm.AddObject(objAPMHDTM_APM_NO);

            objAPMHDTM_COMP_CODE.Name = "Txt_APMHDTM_COMP_CODE";

            objAPMHDTM_COMP_CODE.OnBlurEvents = "";

            objAPMHDTM_COMP_CODE.Length = 8;

            objAPMHDTM_COMP_CODE.Height = 0;

            objAPMHDTM_COMP_CODE.Decimal_Point = 0;

            // COMP_CODE and ODTP_CODE carry only "ADDNEW", while the later required fields carry
            // "ADDNEW,UPDATE". APM_NO and ODTP_STATUS have an empty list.
            objAPMHDTM_COMP_CODE.STATUS_CODE = "ADDNEW";

            objAPMHDTM_COMP_CODE.Compulsory = true;

            objAPMHDTM_COMP_CODE.Caption = _Captions.Caption(UID_CODE, "lbl_COMP_CODE");

            objAPMHDTM_COMP_CODE.COLSPAN = 1;

            objAPMHDTM_COMP_CODE.ROWSPAN = 1;

            objAPMHDTM_COMP_CODE.Index = 103000;

            objAPMHDTM_COMP_CODE.NEW_LINE = false;

            objAPMHDTM_COMP_CODE.NEW_CELL = true;

            objAPMHDTM_COMP_CODE.LINE_REVEAL = false;



            //ForeignKey CODE

            //Browser

            oXForm.AddObject(objAPMHDTM_COMP_CODE);

            // The picker and the text box both use UGET_CODE "COMP_CODE". The picker's
            // ACTIVE_FIELD names the source column "ZNCOMPTM.COMP_CODE".
            objAPMHDTM_COMP_CODE.Browser = objAPMHDTM_COMP_CODEBrw;

            objAPMHDTM_COMP_CODEBrw.UGET_CODE = "COMP_CODE";

            objAPMHDTM_COMP_CODEBrw.Data_Viewer = "";



            //Attribute

            objAPMHDTM_COMP_CODEBrw.ACTIVE_FIELD = "ZNCOMPTM.COMP_CODE";

            // The blur script string repeats the UGET code and the control's own Name. Renaming
            // the control or changing its UGET code means editing this string too.
            objAPMHDTM_COMP_CODE.OnBlurEvents = "RefreshData('COMP_CODE','XREF','Txt_APMHDTM_COMP_CODE');";

            //Attribute

            objAPMHDTM_COMP_CODE.UGET_CODE = "COMP_CODE";

            objAPMHDTM_ODTP_STATUS.Name = "Txt_APMHDTM_ODTP_STATUS";

            objAPMHDTM_ODTP_STATUS.OnBlurEvents = "";

            objAPMHDTM_ODTP_STATUS.Length = 8;

            objAPMHDTM_ODTP_STATUS.Height = 0;

            objAPMHDTM_ODTP_STATUS.Decimal_Point = 0;

            objAPMHDTM_ODTP_STATUS.STATUS_CODE = "";

            objAPMHDTM_ODTP_STATUS.Compulsory = false;

            objAPMHDTM_ODTP_STATUS.Caption = _Captions.Caption(UID_CODE, "lbl_ODTP_STATUS");

            objAPMHDTM_ODTP_STATUS.COLSPAN = 1;

            objAPMHDTM_ODTP_STATUS.ROWSPAN = 1;

            objAPMHDTM_ODTP_STATUS.Index = 104000;

            objAPMHDTM_ODTP_STATUS.NEW_LINE = false;

            objAPMHDTM_ODTP_STATUS.NEW_CELL = true;

            objAPMHDTM_ODTP_STATUS.LINE_REVEAL = false;



            //Text

            oXForm.AddObject(objAPMHDTM_ODTP_STATUS);

            objAPMHDTM_ODTP_CODE.Name = "Txt_APMHDTM_ODTP_CODE";

            objAPMHDTM_ODTP_CODE.OnBlurEvents = "";

            objAPMHDTM_ODTP_CODE.Length = 8;

            objAPMHDTM_ODTP_CODE.Height = 0;

            objAPMHDTM_ODTP_CODE.Decimal_Point = 0;

            objAPMHDTM_ODTP_CODE.STATUS_CODE = "ADDNEW";

            objAPMHDTM_ODTP_CODE.Compulsory = true;

            objAPMHDTM_ODTP_CODE.Caption = _Captions.Caption(UID_CODE, "lbl_ODTP_CODE");

            objAPMHDTM_ODTP_CODE.COLSPAN = 1;

            objAPMHDTM_ODTP_CODE.ROWSPAN = 1;

            objAPMHDTM_ODTP_CODE.Index = 105000;

            objAPMHDTM_ODTP_CODE.NEW_LINE = true;

            objAPMHDTM_ODTP_CODE.NEW_CELL = true;

            objAPMHDTM_ODTP_CODE.LINE_REVEAL = false;



            //ForeignKey CODE

            //Browser

            oXForm.AddObject(objAPMHDTM_ODTP_CODE);

            objAPMHDTM_ODTP_CODE.Browser = objAPMHDTM_ODTP_CODEBrw;

            // ODTP_CODE uses the same picker pattern with code "UGET0092A" and source column
            // "ZUODTPTM.ODTP_CODE".
            objAPMHDTM_ODTP_CODEBrw.UGET_CODE = "UGET0092A";

            objAPMHDTM_ODTP_CODEBrw.Data_Viewer = "";



            //Attribute

            objAPMHDTM_ODTP_CODEBrw.ACTIVE_FIELD = "ZUODTPTM.ODTP_CODE";

            objAPMHDTM_ODTP_CODE.OnBlurEvents = "RefreshData('UGET0092A','XREF','Txt_APMHDTM_ODTP_CODE');";

            //Attribute

            objAPMHDTM_ODTP_CODE.UGET_CODE = "UGET0092A";

            objAPMHDTM_CCY_CODE.Name = "Txt_APMHDTM_CCY_CODE";

            objAPMHDTM_CCY_CODE.OnBlurEvents = "";

            objAPMHDTM_CCY_CODE.Length = 3;

            objAPMHDTM_CCY_CODE.Height = 0;

            objAPMHDTM_CCY_CODE.Decimal_Point = 0;

            objAPMHDTM_CCY_CODE.STATUS_CODE = "ADDNEW,UPDATE";

            objAPMHDTM_CCY_CODE.Compulsory = true;

            objAPMHDTM_CCY_CODE.Caption = _Captions.Caption(UID_CODE, "lbl_CCY_CODE");

            objAPMHDTM_CCY_CODE.COLSPAN = 1;

            objAPMHDTM_CCY_CODE.ROWSPAN = 1;

            objAPMHDTM_CCY_CODE.Index = 106000;

            objAPMHDTM_CCY_CODE.NEW_LINE = false;

            objAPMHDTM_CCY_CODE.NEW_CELL = true;

            objAPMHDTM_CCY_CODE.LINE_REVEAL = false;



            //ForeignKey CODE

            //Browser

            oXForm.AddObject(objAPMHDTM_CCY_CODE);

            objAPMHDTM_CCY_CODE.Browser = objAPMHDTM_CCY_CODEBrw;

            objAPMHDTM_CCY_CODEBrw.UGET_CODE = "UGET0091A";

            objAPMHDTM_CCY_CODEBrw.Data_Viewer = "";



            //Attribute

            objAPMHDTM_CCY_CODEBrw.ACTIVE_FIELD = "CCYRTBM.CCY_CODE";

            objAPMHDTM_CCY_CODE.OnBlurEvents = "RefreshData('UGET0091A','XREF','Txt_APMHDTM_CCY_CODE');";

            // This assignment replaces the one above, so the box keeps the VIEW form of the
            // RefreshData call.
            objAPMHDTM_CCY_CODE.OnBlurEvents = "RefreshData('UGET0091A','VIEW','Txt_APMHDTM_CCY_CODE');";

            //Attribute

            objAPMHDTM_CCY_CODE.UGET_CODE = "UGET0091A";

            objAPMHDTM_XCHG_RATE.Name = "Txt_APMHDTM_XCHG_RATE";

            objAPMHDTM_XCHG_RATE.OnBlurEvents = "";

            objAPMHDTM_XCHG_RATE.Length = 18;

            objAPMHDTM_XCHG_RATE.Height = 0;

            // The exchange rate allows 18 characters with five decimal places, unlike the
            // two-place amounts.
            objAPMHDTM_XCHG_RATE.Decimal_Point = 5;

            objAPMHDTM_XCHG_RATE.STATUS_CODE = "ADDNEW,UPDATE";

            objAPMHDTM_XCHG_RATE.Compulsory = true;

            objAPMHDTM_XCHG_RATE.Caption = _Captions.Caption(UID_CODE, "lbl_XCHG_RATE");

            objAPMHDTM_XCHG_RATE.COLSPAN = 1;

            objAPMHDTM_XCHG_RATE.ROWSPAN = 1;

            objAPMHDTM_XCHG_RATE.Index = 107000;

            objAPMHDTM_XCHG_RATE.NEW_LINE = false;

            objAPMHDTM_XCHG_RATE.NEW_CELL = true;

            objAPMHDTM_XCHG_RATE.LINE_REVEAL = false;



            //Text

            oXForm.AddObject(objAPMHDTM_XCHG_RATE);

            objAPMHDTM_VEN_CODE.Name = "Txt_APMHDTM_VEN_CODE";

            objAPMHDTM_VEN_CODE.OnBlurEvents = "";

            objAPMHDTM_VEN_CODE.Length = 8;

            objAPMHDTM_VEN_CODE.Height = 0;

            objAPMHDTM_VEN_CODE.Decimal_Point = 0;

            objAPMHDTM_VEN_CODE.STATUS_CODE = "ADDNEW,UPDATE";

            objAPMHDTM_VEN_CODE.Compulsory = true;

            objAPMHDTM_VEN_CODE.Caption = _Captions.Caption(UID_CODE, "lbl_VEN_CODE");

            objAPMHDTM_VEN_CODE.COLSPAN = 1;

            objAPMHDTM_VEN_CODE.ROWSPAN = 1;

            objAPMHDTM_VEN_CODE.Index = 108000;

            objAPMHDTM_VEN_CODE.NEW_LINE = true;

            objAPMHDTM_VEN_CODE.NEW_CELL = true;

            objAPMHDTM_VEN_CODE.LINE_REVEAL = false;



            //ForeignKey CODE

            //Browser

            oXForm.AddObject(objAPMHDTM_VEN_CODE);

            objAPMHDTM_VEN_CODE.Browser = objAPMHDTM_VEN_CODEBrw;

            objAPMHDTM_VEN_CODEBrw.UGET_CODE = "UGET0158A";

            objAPMHDTM_VEN_CODEBrw.Data_Viewer = "";



            //Attribute

            objAPMHDTM_VEN_CODEBrw.ACTIVE_FIELD = "VENRTBM.VEN_CODE";

            objAPMHDTM_VEN_CODE.OnBlurEvents = "RefreshData('UGET0158A','XREF','Txt_APMHDTM_VEN_CODE');";

            // As with CCY_CODE, the second assignment replaces the first, so VEN_CODE keeps the
            // VIEW form of RefreshData with "UGET0158A".
            objAPMHDTM_VEN_CODE.OnBlurEvents = "RefreshData('UGET0158A','VIEW','Txt_APMHDTM_VEN_CODE');";

            //Attribute

            objAPMHDTM_VEN_CODE.UGET_CODE = "UGET0158A";

            objVARIABLE_VEN_NAME01.Name = "Txt_VARIABLE_VEN_NAME01";

            objVARIABLE_VEN_NAME01.OnBlurEvents = "";

            objVARIABLE_VEN_NAME01.Length = 40;

            objVARIABLE_VEN_NAME01.Height = 0;

            objVARIABLE_VEN_NAME01.Decimal_Point = 0;

            objVARIABLE_VEN_NAME01.STATUS_CODE = "";

            objVARIABLE_VEN_NAME01.Compulsory = false;

            objVARIABLE_VEN_NAME01.Caption = _Captions.Caption(UID_CODE, "lbl_VEN_NAME01");

            // The vendor name spans four columns next to VEN_CODE.
            objVARIABLE_VEN_NAME01.COLSPAN = 4;

            objVARIABLE_VEN_NAME01.ROWSPAN = 1;

            objVARIABLE_VEN_NAME01.Index = 109000;

            objVARIABLE_VEN_NAME01.NEW_LINE = false;

            objVARIABLE_VEN_NAME01.NEW_CELL = true;

            objVARIABLE_VEN_NAME01.LINE_REVEAL = false;



            //Text

            oXForm.AddObject(objVARIABLE_VEN_NAME01);

            objAPMHDTM_CHQ_NO.Name = "Txt_APMHDTM_CHQ_NO";

            objAPMHDTM_CHQ_NO.OnBlurEvents = "";

            objAPMHDTM_CHQ_NO.Length = 15;

            objAPMHDTM_CHQ_NO.Height = 0;

            objAPMHDTM_CHQ_NO.Decimal_Point = 0;

            objAPMHDTM_CHQ_NO.STATUS_CODE = "ADDNEW,UPDATE";

            objAPMHDTM_CHQ_NO.Compulsory = true;

            objAPMHDTM_CHQ_NO.Caption = _Captions.Caption(UID_CODE, "lbl_CHQ_NO");

            objAPMHDTM_CHQ_NO.COLSPAN = 1;

            objAPMHDTM_CHQ_NO.ROWSPAN = 1;

            objAPMHDTM_CHQ_NO.Index = 110000;

            objAPMHDTM_CHQ_NO.NEW_LINE = true;

            objAPMHDTM_CHQ_NO.NEW_CELL = true;

            objAPMHDTM_CHQ_NO.LINE_REVEAL = false;



            //Text

            oXForm.AddObject(objAPMHDTM_CHQ_NO);

            objAPMHDTM_TRANS_DATE.Name = "Txt_APMHDTM_TRANS_DATE";

            objAPMHDTM_TRANS_DATE.OnBlurEvents = "";

            objAPMHDTM_TRANS_DATE.Length = 0;

            objAPMHDTM_TRANS_DATE.Height = 0;

            objAPMHDTM_TRANS_DATE.Decimal_Point = 0;

            objAPMHDTM_TRANS_DATE.STATUS_CODE = "ADDNEW,UPDATE";

            objAPMHDTM_TRANS_DATE.Compulsory = true;

            objAPMHDTM_TRANS_DATE.Caption = _Captions.Caption(UID_CODE, "lbl_TRANS_DATE");

            objAPMHDTM_TRANS_DATE.COLSPAN = 1;

            objAPMHDTM_TRANS_DATE.ROWSPAN = 1;

            objAPMHDTM_TRANS_DATE.Index = 111000;

            objAPMHDTM_TRANS_DATE.NEW_LINE = false;

            objAPMHDTM_TRANS_DATE.NEW_CELL = true;

            objAPMHDTM_TRANS_DATE.LINE_REVEAL = false;

            // The date title uses the one-argument Caption lookup, so both date boxes share a
            // label not tied to this screen code.
            objAPMHDTM_TRANS_DATE.Title = _Captions.Caption("lbl_Date_Column_Title");



            //DateTime

            oXForm.AddObject(objAPMHDTM_TRANS_DATE);

            objAPMHDTM_EFFECT_DATE.Name = "Txt_APMHDTM_EFFECT_DATE";

            objAPMHDTM_EFFECT_DATE.OnBlurEvents = "";

            objAPMHDTM_EFFECT_DATE.Length = 0;

            objAPMHDTM_EFFECT_DATE.Height = 0;

            objAPMHDTM_EFFECT_DATE.Decimal_Point = 0;

            objAPMHDTM_EFFECT_DATE.STATUS_CODE = "ADDNEW,UPDATE";

            objAPMHDTM_EFFECT_DATE.Compulsory = true;

            objAPMHDTM_EFFECT_DATE.Caption = _Captions.Caption(UID_CODE, "lbl_EFFECT_DATE");

            objAPMHDTM_EFFECT_DATE.COLSPAN = 1;

            objAPMHDTM_EFFECT_DATE.ROWSPAN = 1;

            objAPMHDTM_EFFECT_DATE.Index = 112000;

            objAPMHDTM_EFFECT_DATE.NEW_LINE = false;

            objAPMHDTM_EFFECT_DATE.NEW_CELL = true;

            objAPMHDTM_EFFECT_DATE.LINE_REVEAL = false;

            objAPMHDTM_EFFECT_DATE.Title = _Captions.Caption("lbl_Date_Column_Title");



            //DateTime

            oXForm.AddObject(objAPMHDTM_EFFECT_DATE);

            objAPMHDTM_DEPOSIT_BIT.Name = "Txt_APMHDTM_DEPOSIT_BIT";

            objAPMHDTM_DEPOSIT_BIT.OnBlurEvents = "";

            objAPMHDTM_DEPOSIT_BIT.Length = 0;

            objAPMHDTM_DEPOSIT_BIT.Height = 0;

            objAPMHDTM_DEPOSIT_BIT.Decimal_Point = 0;

            objAPMHDTM_DEPOSIT_BIT.STATUS_CODE = "ADDNEW,UPDATE";

            objAPMHDTM_DEPOSIT_BIT.Compulsory = false;

            objAPMHDTM_DEPOSIT_BIT.Caption = _Captions.Caption(UID_CODE, "lbl_DEPOSIT_BIT");

            objAPMHDTM_DEPOSIT_BIT.COLSPAN = 1;

            objAPMHDTM_DEPOSIT_BIT.ROWSPAN = 1;

            objAPMHDTM_DEPOSIT_BIT.Index = 113000;

            objAPMHDTM_DEPOSIT_BIT.NEW_LINE = true;

            objAPMHDTM_DEPOSIT_BIT.NEW_CELL = true;

            objAPMHDTM_DEPOSIT_BIT.LINE_REVEAL = false;



            //Check

            oXForm.AddObject(objAPMHDTM_DEPOSIT_BIT);

            objAPMHDTM_AP_ODTP_RMKS.Name = "Txt_APMHDTM_AP_ODTP_RMKS";

            objAPMHDTM_AP_ODTP_RMKS.OnBlurEvents = "";

            objAPMHDTM_AP_ODTP_RMKS.Length = 80;

            objAPMHDTM_AP_ODTP_RMKS.Height = 0;

            objAPMHDTM_AP_ODTP_RMKS.Decimal_Point = 0;

            objAPMHDTM_AP_ODTP_RMKS.STATUS_CODE = "ADDNEW,UPDATE";

            objAPMHDTM_AP_ODTP_RMKS.Compulsory = false;

            objAPMHDTM_AP_ODTP_RMKS.Caption = _Captions.Caption(UID_CODE, "lbl_AP_ODTP_RMKS");

            objAPMHDTM_AP_ODTP_RMKS.COLSPAN = 8;

            objAPMHDTM_AP_ODTP_RMKS.ROWSPAN = 1;

            // The index jumps from 113000 to 121000 here. A custom field whose ORDINAL falls in
            // that gap is positioned between the deposit flag and the remarks by index.
            objAPMHDTM_AP_ODTP_RMKS.Index = 121000;

            objAPMHDTM_AP_ODTP_RMKS.NEW_LINE = true;

            objAPMHDTM_AP_ODTP_RMKS.NEW_CELL = true;

            objAPMHDTM_AP_ODTP_RMKS.LINE_REVEAL = false;



            //TextArea

            oXForm.AddObject(objAPMHDTM_AP_ODTP_RMKS);

            objVARIABLE_APM_DR_AMT.Name = "Txt_VARIABLE_APM_DR_AMT";

            objVARIABLE_APM_DR_AMT.OnBlurEvents = "";

            objVARIABLE_APM_DR_AMT.Length = 10;

            objVARIABLE_APM_DR_AMT.Height = 0;

            objVARIABLE_APM_DR_AMT.Decimal_Point = 2;

            objVARIABLE_APM_DR_AMT.STATUS_CODE = "";

            objVARIABLE_APM_DR_AMT.Compulsory = false;

            objVARIABLE_APM_DR_AMT.Caption = _Captions.Caption(UID_CODE, "lbl_APM_DR_AMT");

            objVARIABLE_APM_DR_AMT.COLSPAN = 1;

            objVARIABLE_APM_DR_AMT.ROWSPAN = 1;

            objVARIABLE_APM_DR_AMT.Index = 122000;

            objVARIABLE_APM_DR_AMT.NEW_LINE = true;

            objVARIABLE_APM_DR_AMT.NEW_CELL = true;

            // APM_DR_AMT is the only control here with LINE_REVEAL true.
            objVARIABLE_APM_DR_AMT.LINE_REVEAL = true;



            //Text

            oXForm.AddObject(objVARIABLE_APM_DR_AMT);

            objVARIABLE_APM_CR_AMT.Name = "Txt_VARIABLE_APM_CR_AMT";

            objVARIABLE_APM_CR_AMT.OnBlurEvents = "";

            objVARIABLE_APM_CR_AMT.Length = 10;

            objVARIABLE_APM_CR_AMT.Height = 0;

            objVARIABLE_APM_CR_AMT.Decimal_Point = 2;

            objVARIABLE_APM_CR_AMT.STATUS_CODE = "";

            objVARIABLE_APM_CR_AMT.Compulsory = false;

            objVARIABLE_APM_CR_AMT.Caption = _Captions.Caption(UID_CODE, "lbl_APM_CR_AMT");

            objVARIABLE_APM_CR_AMT.COLSPAN = 1;

            objVARIABLE_APM_CR_AMT.ROWSPAN = 1;

            objVARIABLE_APM_CR_AMT.Index = 123000;

            objVARIABLE_APM_CR_AMT.NEW_LINE = false;

            objVARIABLE_APM_CR_AMT.NEW_CELL = true;

            objVARIABLE_APM_CR_AMT.LINE_REVEAL = false;



            //Text

            oXForm.AddObject(objVARIABLE_APM_CR_AMT);

            objVARIABLE_DIFF_DET_AMT.Name = "Txt_VARIABLE_DIFF_DET_AMT";

            objVARIABLE_DIFF_DET_AMT.OnBlurEvents = "";

            objVARIABLE_DIFF_DET_AMT.Length = 10;

            objVARIABLE_DIFF_DET_AMT.Height = 0;

            objVARIABLE_DIFF_DET_AMT.Decimal_Point = 2;

            objVARIABLE_DIFF_DET_AMT.STATUS_CODE = "";

            objVARIABLE_DIFF_DET_AMT.Compulsory = false;

            objVARIABLE_DIFF_DET_AMT.Caption = _Captions.Caption(UID_CODE, "lbl_DIFF_DET_AMT");

            objVARIABLE_DIFF_DET_AMT.COLSPAN = 1;

            objVARIABLE_DIFF_DET_AMT.ROWSPAN = 1;

            objVARIABLE_DIFF_DET_AMT.Index = 124000;

            objVARIABLE_DIFF_DET_AMT.NEW_LINE = false;

            objVARIABLE_DIFF_DET_AMT.NEW_CELL = true;

            objVARIABLE_DIFF_DET_AMT.LINE_REVEAL = false;

            //Text

            oXForm.AddObject(objVARIABLE_DIFF_DET_AMT);

            // End Input GCFTB

            // Start CDF Object

            ZZCDF1.Process();



            // One control per custom-field row. The control type comes from CDF_TP_CODE: "D" gives
            // a date box, "L" a check box and "N" a float box. Any other value, including empty,
            // gives a text box. For example, a row with CDF_CODE "AMT2" and type "N" becomes a
            // WebFloatBox named "Txt_CDF_AMT2".
            foreach (VContexts vZZCDFS in ZZCDF1.ZZCDFS) {



                AComponent objCDF;;



                if (vZZCDFS.getValue("CDF_TP_CODE") == "D") {

                    objCDF = new WebDateBox();

                } else if (vZZCDFS.getValue("CDF_TP_CODE") == "L") {

                    objCDF = new WebCheckBox();

                } else if (vZZCDFS.getValue("CDF_TP_CODE") == "N") {

                    objCDF = new WebFloatBox();

                } else {

                    objCDF = new WebTextBox();

                }



                objCDF.Name = "Txt_CDF_" + vZZCDFS.getValue("CDF_CODE");

                objCDF.Length = vZZCDFS.getInteger("CDF_LENGTH");

                // Custom fields get Height 1, while the fixed fields above use 0.
                objCDF.Height = 1;

                objCDF.Decimal_Point = vZZCDFS.getInteger("DECIMAL_POINT");

                objCDF.STATUS_CODE = vZZCDFS.getValue("STATUS_CODE");

                // A column marked nullable produces an optional control. A non-nullable one
                // becomes compulsory.
                objCDF.Compulsory = !vZZCDFS.getBoolean("COLUMN_NULLABLE");



                // A non-empty LABEL_ID is looked up as a caption for this screen. Otherwise the
                // row's CDF_NAME01 text is shown as is.
                if (vZZCDFS.getValue("LABEL_ID") != "") {

                    objCDF.Caption = _Captions.Caption(UID_CODE, vZZCDFS.getValue("LABEL_ID"));

                } else {

                    objCDF.Caption = vZZCDFS.getValue("CDF_NAME01");

                }



                objCDF.COLSPAN = 1;

                objCDF.ROWSPAN = 1;

                // The position comes from the row's ORDINAL, so it lines up with the fixed fields'
                // 102000 to 124000 indexes.
                objCDF.Index = vZZCDFS.getInteger("ORDINAL");

                objCDF.NEW_LINE = true;

                objCDF.NEW_CELL = true;

                objCDF.LINE_REVEAL = false;



                // Each custom control goes both into the collected list and onto the form.
                _ZZCDFElect.Add(objCDF);

                oXForm.AddObject(objCDF);



            }

            // End CDF Obeject

            // Start Authorize Field

            if (_DocsPermission.AccessRight(UID_CODE, ZZLOGON_ID, "SECURITY_CODE") == true) {

                // Only reached when AccessRight grants SECURITY_CODE to this logon. NEW_LINE on
                // codes 1, 3 and 5 and on the RIGHT, ADD DATE and CHG DATE captions groups them in
                // pairs: (1,2), (3,4), (5,6), right with stage, add date with user, and change
                // date with user.
                objAPMHDTM_USECURITY_CODE1.NEW_LINE = true;

                objAPMHDTM_USECURITY_CODE1.Name = "Txt_APMHDTM_USECURITY_CODE1";

                objAPMHDTM_USECURITY_CODE1.Caption = _Captions.Caption(UID_CODE, "lbl_USECURITY_CODE1");

                oXForm.AuthObject(objAPMHDTM_USECURITY_CODE1);

                objAPMHDTM_USECURITY_CODE2.Name = "Txt_APMHDTM_USECURITY_CODE2";

                objAPMHDTM_USECURITY_CODE2.Caption = _Captions.Caption(UID_CODE, "lbl_USECURITY_CODE2");

                oXForm.AuthObject(objAPMHDTM_USECURITY_CODE2);

                objAPMHDTM_USECURITY_CODE3.NEW_LINE = true;

                objAPMHDTM_USECURITY_CODE3.Name = "Txt_APMHDTM_USECURITY_CODE3";

                objAPMHDTM_USECURITY_CODE3.Caption = _Captions.Caption(UID_CODE, "lbl_USECURITY_CODE3");

                oXForm.AuthObject(objAPMHDTM_USECURITY_CODE3);

                objAPMHDTM_USECURITY_CODE4.Name = "Txt_APMHDTM_USECURITY_CODE4";

                objAPMHDTM_USECURITY_CODE4.Caption = _Captions.Caption(UID_CODE, "lbl_USECURITY_CODE4");

                oXForm.AuthObject(objAPMHDTM_USECURITY_CODE4);

                objAPMHDTM_USECURITY_CODE5.NEW_LINE = true;

                objAPMHDTM_USECURITY_CODE5.Name = "Txt_APMHDTM_USECURITY_CODE5";

                objAPMHDTM_USECURITY_CODE5.Caption = _Captions.Caption(UID_CODE, "lbl_USECURITY_CODE5");

                oXForm.AuthObject(objAPMHDTM_USECURITY_CODE5);

                objAPMHDTM_USECURITY_CODE6.Name = "Txt_APMHDTM_USECURITY_CODE6";

                objAPMHDTM_USECURITY_CODE6.Caption = _Captions.Caption(UID_CODE, "lbl_USECURITY_CODE6");

                oXForm.AuthObject(objAPMHDTM_USECURITY_CODE6);

                objAPMHDTM_USECURITY_RIGHT.NEW_LINE = true;

                objAPMHDTM_USECURITY_RIGHT.Name = "Txt_APMHDTM_USECURITY_RIGHT";

                objAPMHDTM_USECURITY_RIGHT.Caption = _Captions.Caption(UID_CODE, "lbl_USECURITY_RIGHT");

                oXForm.AuthObject(objAPMHDTM_USECURITY_RIGHT);

                objAPMHDTM_USTAGE_CODE.NEW_LINE = false;

                objAPMHDTM_USTAGE_CODE.Name = "Txt_APMHDTM_USTAGE_CODE";

                objAPMHDTM_USTAGE_CODE.Caption = _Captions.Caption(UID_CODE, "lbl_USTAGE_CODE");

                oXForm.AuthObject(objAPMHDTM_USTAGE_CODE);

                objAPMHDTM_UZADD_DATE.NEW_LINE = true;

                objAPMHDTM_UZADD_DATE.Name = "Txt_APMHDTM_UZADD_DATE";

                objAPMHDTM_UZADD_DATE.Caption = _Captions.Caption(UID_CODE, "lbl_UZADD_DATE");

                oXForm.AuthObject(objAPMHDTM_UZADD_DATE);

                objAPMHDTM_UZADD_USER.Name = "Txt_APMHDTM_UZADD_USER";

                objAPMHDTM_UZADD_USER.Caption = _Captions.Caption(UID_CODE, "lbl_UZADD_USER");

                oXForm.AuthObject(objAPMHDTM_UZADD_USER);

                objAPMHDTM_UZCHG_DATE.NEW_LINE = true;

                objAPMHDTM_UZCHG_DATE.Name = "Txt_APMHDTM_UZCHG_DATE";

                objAPMHDTM_UZCHG_DATE.Caption = _Captions.Caption(UID_CODE, "lbl_UZCHG_DATE");

                oXForm.AuthObject(objAPMHDTM_UZCHG_DATE);

                objAPMHDTM_UZCHG_USER.Name = "Txt_APMHDTM_UZCHG_USER";

                objAPMHDTM_UZCHG_USER.Caption = _Captions.Caption(UID_CODE, "lbl_UZCHG_USER");

                oXForm.AuthObject(objAPMHDTM_UZCHG_USER);

            }

            // End Authorize Field

            // Start VFS

            objDATA_VFS_UXDIR_CODE.Name = "Txt_DATA_VFS_UXDIR_CODE";

            // The hidden box is added with the normal AddObject, not AuthObject, so it is present
            // whatever the permission result.
            objDATA_VFS_UXDIR_CODE.Caption = _Captions.Caption(UID_CODE, "lbl_UXDIR_CODE");

            objDATA_VFS_UXDIR_CODE.NEW_CELL = true;

            objDATA_VFS_UXDIR_CODE.NEW_LINE = true;

            objDATA_VFS_UXDIR_CODE.Index = 102002;

            objDATA_VFS_UXDIR_CODE.STATUS_CODE = "HIDDEN";

            oXForm.AddObject(objDATA_VFS_UXDIR_CODE);

            // End VFS

            // Start Function Audit Trail

            objAPMHDTM_XUID_CODE.NEW_LINE = true;

            // Added through AuthObject but outside the permission block, so every logon gets this
            // caption with the fixed screen code.
            objAPMHDTM_XUID_CODE.Name = "Txt_APMHDTM_XUID_CODE";

            objAPMHDTM_XUID_CODE.Caption = _Captions.Caption(UID_CODE, "lbl_XUID_CODE");

            objAPMHDTM_XUID_CODE.Text = "UID02207A";

            oXForm.AuthObject(objAPMHDTM_XUID_CODE);

            // End Function Audit Trail

            _Captions.Caption(UID_CODE, "lbl_XUID_CODE");



            // Dependencies are processed only after all controls exist. The finished form is then
            // added to the window.
            XDepend1.Process();

            oXForm.AddXDepend(XDepend1.Depends);

            oWindow.AddWebForm(oXForm);

            // Grid settings: edition, name "Wxf", screen and query codes, VIEW status, rendering
            // on, and 15 rows per page.
            _WebCellsPanel.ZZMUKI_EDITION = IXLELIN_EDITION;

            _WebCellsPanel.Name = "Wxf";

            _WebCellsPanel.UID_CODE = UID_CODE;

            _WebCellsPanel.USQL_CODE = "QID02207A";

            _WebCellsPanel.STATUS_CODE = "VIEW";

            _WebCellsPanel.IsRender = true;

            _WebCellsPanel.DbName = this.DbName;

            _WebCellsPanel.PageSize = 15;



            //----------

            _WebCellsPanel.OnInit(objHttpContext);

            // WxfLook_Up is set after the grid's own OnInit has run.
            _WebCellsPanel.WxfLook_Up = true;



            // The grid is added to the window only while its query code is non-empty.
            if (_WebCellsPanel.USQL_CODE != "") {

                oWindow.AddWxfPanel(_WebCellsPanel);

            }



            oWindow.DbName = this.DbName;

            // Runs last, after panels, lookup, form and grid have all been added.
            oWindow.OnInit(objHttpContext);

        }



        /// <summary>
        /// Builds the toolbar, hands view and stage codes to the window and grid, applies any
        /// lookup filter, processes the grid and renders the window. It relies on Trans, the
        /// controls and the grid prepared in OnInit.
        /// </summary>
        public void Render(HtmlTextWriter objTextWriter) {

            // Copies the grid's view status and the stage code into the screen's panel slots
            // before any toolbar is built.
            objWebPanels.setValue("UID02207A", "view_status", _WebCellsPanel.VIEW_STATUS);

            objWebPanels["UID02207A", "stage"] = ZZVIEW_STAGEU_CODE;



            // Basic buttons are chosen from the entity's DATA_STATUS_CODE and the text currently
            // in the ODTP_STATUS box. The resulting set becomes objWebBTNS, which is added to the
            // window below.
            dbToolbar ABTNS_INFO = new dbToolbar();

            ABTNS_INFO.BTNS_CODE = "BASIC;";

            ABTNS_INFO.UID_CODE = this.UID_CODE;

            ABTNS_INFO.Trans = Trans;

            ABTNS_INFO.DATA_STATUS_CODE = _UID02207AEntity.DATA_STATUS_CODE;

            ABTNS_INFO.ODTP_STATUS_CODE = objAPMHDTM_ODTP_STATUS.Text;

            ABTNS_INFO.Process();

            objWebBTNS = ABTNS_INFO.XWebBTNS;



            // Function buttons are processed from the same entity data status.
            ZZBTNS VTBTNS_INFO = new ZZBTNS();

            VTBTNS_INFO.BTNS_CODE = "UID02207A_FUNS;Basic_VFS";

            VTBTNS_INFO.UID_CODE = this.UID_CODE;

            VTBTNS_INFO.BTN_CLASS_CODE = "FUNS";

            VTBTNS_INFO.Trans = Trans;

            VTBTNS_INFO.DATA_STATUS_CODE = _UID02207AEntity.DATA_STATUS_CODE;

            VTBTNS_INFO.Process();



            if (VTBTNS_INFO.BTNS != null) {

            }



            // Print buttons also receive the current stage code.
            ZZBTNS APBTNS_INFO = new ZZBTNS();

            APBTNS_INFO.BTNS_CODE = "ADVANCE;UID02207A";

            APBTNS_INFO.UID_CODE = this.UID_CODE;

            APBTNS_INFO.BTN_CLASS_CODE = "PRINT";

            APBTNS_INFO.VIEW_STAGEU_CODE = ZZVIEW_STAGEU_CODE;

            APBTNS_INFO.Trans = Trans;

            APBTNS_INFO.DATA_STATUS_CODE = _UID02207AEntity.DATA_STATUS_CODE;

            APBTNS_INFO.Process();



            if (APBTNS_INFO.BTNS != null) {

            }



            oWindow.AddToolBar(objWebBTNS);





            // The stage caption shows the view stage code, not an entity value.
            objAPMHDTM_USTAGE_CODE.Text = ZZVIEW_STAGEU_CODE;

            // Writing the view codes back into the status store keeps them in the WindowsStatus
            // given to the window.
            _STATUS_DATA["ZZVIEW_STATUS_CODE"] = ZZVIEW_STATUS_CODE;

            _STATUS_DATA["ZZVIEW_STAGEU_CODE"] = ZZVIEW_STAGEU_CODE;

            oWindow.VIEW_STATUS_CODE = ZZVIEW_STATUS_CODE;

            oWindow.VIEW_STAGEU_CODE = ZZVIEW_STAGEU_CODE;

            _WebCellsPanel.Trans = Trans;

            _WebCellsPanel.VIEW_STATUS_CODE = ZZVIEW_STATUS_CODE;

            _WebCellsPanel.VIEW_STAGEU_CODE = ZZVIEW_STAGEU_CODE;



            _WebCellsPanel.ZZEventArgs = ZZEventArgs;

            // Hands the grid the current record key from the entity.
            _WebCellsPanel.Pointer_Value = _UID02207AEntity.PK_DATA;

            if (_WebCellsPanel.USQL_CODE != "") {

                // A filter is added only when both a column choice and search text are non-empty.
                if ((_WebOption.Text != "") && (_WebLookup.Text != "")) {

                    string vWebOption = "";

                    // The any-column list starts with a semicolon, giving
                    // ";APMHDTM.APM_NO;APMHDTM.COMP_CODE;" and so on through AP_ODTP_RMKS.
                    vWebOption = vWebOption + ";APMHDTM.APM_NO";

                    vWebOption = vWebOption + ";APMHDTM.COMP_CODE";

                    vWebOption = vWebOption + ";APMHDTM.ODTP_STATUS";

                    vWebOption = vWebOption + ";APMHDTM.ODTP_CODE";

                    vWebOption = vWebOption + ";APMHDTM.CCY_CODE";

                    vWebOption = vWebOption + ";APMHDTM.VEN_CODE";

                    vWebOption = vWebOption + ";APMHDTM.CHQ_NO";

                    vWebOption = vWebOption + ";APMHDTM.AP_ODTP_RMKS";



                    ZZTrace.Error(ZFILE_NAME,"lookup_xxxxxx"+_WebOption.Text);

                    // Three cases follow. Column text that already contains ";" is passed on with
                    // the ZZLOOKUP_ANY_COLUMN tag. Text exactly "ZZLOOKUP_ANY_COLUMN" is expanded
                    // to the eight-column list. Any other text is one column with an empty tag.
                    // For example, "APMHDTM.VEN_CODE" with search "V01" gives AddXWhereClause("",
                    // "APMHDTM.VEN_CODE", "V01").
                    if (_WebOption.Text.IndexOf(";") >= 0) {

                        _WebCellsPanel.AddXWhereClause("ZZLOOKUP_ANY_COLUMN", _WebOption.Text, _WebLookup.Text);

                    } else {

                        if (_WebOption.Text == "ZZLOOKUP_ANY_COLUMN") {

                            _WebCellsPanel.AddXWhereClause("ZZLOOKUP_ANY_COLUMN", vWebOption, _WebLookup.Text);

                        } else {

                            _WebCellsPanel.AddXWhereClause("", _WebOption.Text, _WebLookup.Text);

                        }

                    }



                }

            }

            // Processed after the key and any filter are set, so the grid query sees them.
            _WebCellsPanel.Process();



            // Final window setup: the shared status store, the screen code, an empty template,
            // Trans and the exception list.
            oWindow.WindowsStatus = _STATUS_DATA;

            oWindow.UID_CODE = "UID02207A";

            oWindow.Template = "";

            oWindow.Trans = Trans;

            oWindow.Exceptions = Exceptions;

            oWindow.Render(objTextWriter);

        }



        /// <summary>
        /// Replacing the entity changes the object that setValue, getValue and Render all work on.
        /// </summary>
        public UID02207AE Entity {

            get { return _UID02207AEntity; }

            set { _UID02207AEntity = value; }

        }



        public string ZZLookup {

            // Pass-through to the lookup's search text, which Render reads when building the grid
            // filter.
            get { return _WebLookup.Text; }

            set { _WebLookup.Text = value; }

        }



        public string ZZWebOption {

            // Pass-through to the chosen column text that Render tests for ";" or
            // "ZZLOOKUP_ANY_COLUMN".
            get { return _WebOption.Text; }

            set { _WebOption.Text = value; }

        }



        public WebPanels ZZPanels {

            // A value set before OnInit is replaced there by the dbTab panels.
            get { return objWebPanels; }

            set { objWebPanels = value; }

        }



        //Default Vars

        public string DbName {

            // OnInit overwrites this with ZZGeneral.DbName(), then passes it to Trans, the live
            // management instance, captions, lookup, form, grid and window.
            get { return _DbName; }

            set { _DbName = value; }

        }



        public string ZZLiveBlock {

            // OnInit replaces this with the status store's ZZLiveBlock before it is used as the
            // live-management key.
            get { return _ZZLiveBlock; }

            set { _ZZLiveBlock = value; }

        }



        public string ZZLOGON_ID {

            // Set in OnInit from the live block's LOGON_ID.
            get { return _ZZLOGON_ID; }

            set { _ZZLOGON_ID = value; }

        }



        public string ZZEventOpts {

            // Copied from the status store in OnInit.
            get { return _ZZEventOpts; }

            set { _ZZEventOpts = value; }

        }



        public string ZZVIEW_STATUS_CODE {

            // Copied from the status store in OnInit. Render writes it back to the store and
            // passes it to the window and grid.
            get { return _ZZVIEW_STATUS_CODE; }

            set { _ZZVIEW_STATUS_CODE = value; }

        }



        public string ZZVIEW_STAGEU_CODE {

            // Copied from the status store in OnInit. Render uses it for panels, print buttons,
            // the stage caption, the store, the window and the grid.
            get { return _ZZVIEW_STAGEU_CODE; }

            set { _ZZVIEW_STAGEU_CODE = value; }

        }



        public string ZZEventStatus {

            get { return _ZZEventStatus; }

            set { _ZZEventStatus = value; }

        }



        public string ZZEventStage {

            get { return _ZZEventStage; }

            set { _ZZEventStage = value; }

        }



        public string ZZEventArgs {

            // Copied from the status store in OnInit and handed to the grid in Render.
            get { return _ZZEventArgs; }

            set { _ZZEventArgs = value; }

        }



        public string LOGON_LANG {

            // Passed to the window in OnInit after the live-block fallback.
            get { return _LOGON_LANG; }

            set { _LOGON_LANG = value; }

        }



        public string ATVT_CODE {

            get { return _ATVT_CODE; }

            set { _ATVT_CODE = value; }

        }



        public string DATA_STATUS_CODE {

            get { return _DATA_STATUS_CODE; }

            // Only this backing field is read and written here. The toolbars take the entity's
            // status instead.
            set { _DATA_STATUS_CODE = value; }

        }

    }

}
