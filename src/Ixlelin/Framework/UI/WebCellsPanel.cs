/*
 * Builds and draws a paged grid of a stored query's rows for the request's user. OnInit finds the
 * user from the posted ZZLiveBlock and reads the posted page, and AddXWhereClause queues filters.
 * Process loads the query, adds the filters and the user's data-permission condition, then fills
 * the Wxf store with rows and their keys. Render writes the current page with a pager. Trans,
 * UID_CODE, USQL_CODE, DbName and PageSize must be set, and OnInit and Process must run before
 * Render.
 */
using System;
using System.Collections.Generic;
using System.Web;
using System.Web.UI;
using Dot.StreamObject;
using Ixlelin.Framework.Business;
using Ixlelin.Framework.Util;

namespace Ixlelin.Framework.UI
{
    /// <summary>
    /// The grid of a stored query (USQL_CODE), PageSize rows a page; a row posts RETRIEVE,PICKUP with its key.
    /// It lists the rows of the request's user (ZZLiveBlock): none without the screen's ACCESS right, and
    /// only those of the user's security codes for the query's table.
    /// </summary>
    public class WebCellsPanel
    {
        private string _Name = "";
        private string _UID_CODE = "";
        private string _USQL_CODE = "";
        private string _STATUS_CODE = "";
        private bool _IsRender = false;
        private string _DbName = "";
        private StreamContext _Trans;
        private int _PageSize = 0;
        private bool _WxfLook_Up = false;
        private VContexts _VIEW_STATUS = new VContexts();
        private string _VIEW_STATUS_CODE = "";
        private string _VIEW_STAGEU_CODE = "";
        private string _ZZEventArgs = "";
        private string _ZZMUKI_EDITION = "";
        private string _Pointer_Value = "";
        private string _ZZLOGON_ID = "";
        /// <summary>
        /// Filters held as (mode, columns, data) triples until Process hands them to the ZZQLite in
        /// the order they were added.
        /// </summary>
        private List<string[]> _XWhereClauses = new List<string[]>();
        private Wxf _Wxf = new Wxf();
        private XConvert _Convert = new XConvert();

        public string Name
        {
            get { return _Name; }
            set { _Name = value; }
        }

        public string UID_CODE
        {
            get { return _UID_CODE; }
            set { _UID_CODE = value; }
        }

        public string USQL_CODE
        {
            get { return _USQL_CODE; }
            set { _USQL_CODE = value; }
        }

        /// <summary>
        /// The view statuses in which it shows.
        /// </summary>
        public string STATUS_CODE
        {
            get { return _STATUS_CODE; }
            set { _STATUS_CODE = value; }
        }

        public bool IsRender
        {
            get { return _IsRender; }
            set { _IsRender = value; }
        }

        public string DbName
        {
            get { return _DbName; }
            set { _DbName = value; }
        }

        public StreamContext Trans
        {
            get { return _Trans; }
            set { _Trans = value; }
        }

        public int PageSize
        {
            get { return _PageSize; }
            set { _PageSize = value; }
        }

        public bool WxfLook_Up
        {
            get { return _WxfLook_Up; }
            set { _WxfLook_Up = value; }
        }

        /// <summary>
        /// Its state: PAGE, the page shown.
        /// </summary>
        public VContexts VIEW_STATUS
        {
            get { return _VIEW_STATUS; }
            set { _VIEW_STATUS = value; }
        }

        public string VIEW_STATUS_CODE
        {
            get { return _VIEW_STATUS_CODE; }
            set { _VIEW_STATUS_CODE = value; }
        }

        public string VIEW_STAGEU_CODE
        {
            get { return _VIEW_STAGEU_CODE; }
            set { _VIEW_STAGEU_CODE = value; }
        }

        public string ZZEventArgs
        {
            get { return _ZZEventArgs; }
            set { _ZZEventArgs = value; }
        }

        public string ZZMUKI_EDITION
        {
            get { return _ZZMUKI_EDITION; }
            set { _ZZMUKI_EDITION = value; }
        }

        /// <summary>
        /// The key of the row to mark.
        /// </summary>
        public string Pointer_Value
        {
            get { return _Pointer_Value; }
            set { _Pointer_Value = value; }
        }

        public void OnInit(HttpContext objHttpContext)
        {
            XLiveManagement objLive = XLiveManagement.getInstance();
            objLive.DbName = _DbName;
            // The posted ZZLiveBlock picks the session entry whose LOGON_ID becomes the user for
            // every permission check; a request without the field is looked up as "".
            _ZZLOGON_ID = objLive[objHttpContext.Request["ZZLiveBlock"] ?? ""].getValue("LOGON_ID");
            string lcPage = objHttpContext.Request[_Name + "_PAGE"];
            if (lcPage != null)
            {
                // The page number comes back from the hidden "<Name>_PAGE" field that Render
                // writes, so the grid stays on its page across posts; a missing field keeps the
                // current PAGE.
                _VIEW_STATUS.setValue("PAGE", lcPage);
            }
        }

        public void AddXWhereClause(string cMode, string cColumns, string cData)
        {
            _XWhereClauses.Add(new string[] { cMode, cColumns, cData });
        }

        public void Process()
        {
            ZZSQLStatement objSQLStatement = new ZZSQLStatement();
            objSQLStatement.Trans = _Trans;
            objSQLStatement.UID_CODE = _UID_CODE;
            // Restrict is never set, so the stored query runs without LIMIT and every permitted
            // row is loaded.
            objSQLStatement.Process(_USQL_CODE);
            ZZQLite objZZQLite = objSQLStatement.oZZQLite;
            foreach (string[] lcClause in _XWhereClauses)
            {
                objZZQLite.AddXWhereClause(lcClause[0], lcClause[1], lcClause[2]);
            }
            ZZDataPermission objDataPermission = new ZZDataPermission();
            objDataPermission.Trans = _Trans;
            // Row permissions are keyed on the table of the first selected column; an unqualified
            // first column gives "" here.
            objDataPermission.TABLE_NAME = objZZQLite.AttributeMappings[0].TableName;
            objDataPermission.ZZLOGON_ID = _ZZLOGON_ID;
            Condition objCondition = new Condition();
            objDataPermission.AccessCondition(objCondition);
            objZZQLite.AddCondition(objCondition);
            objZZQLite.Make();

            _Wxf.XDeclareStart();
            foreach (AttributeMapping objAttribute in objZZQLite.AttributeMappings)
            {
                _Wxf.XDeclare(objAttribute);
            }
            _Wxf.XDeclareFinal();
            ZZDocsPermission objDocsPermission = new ZZDocsPermission();
            objDocsPermission.Trans = _Trans;
            // Without the ACCESS right, Process returns before any row is added, so Render writes
            // no data rows.
            if (!objDocsPermission.AccessRight(_UID_CODE, _ZZLOGON_ID, "ACCESS"))
            {
                return;
            }

            ZZCOLUMN objZZCOLUMN = new ZZCOLUMN();
            objZZCOLUMN.Trans = _Trans;
            List<bool> lcKeyColumns = new List<bool>();
            foreach (AttributeMapping objAttribute in objZZQLite.AttributeMappings)
            {
                // getDefault loads the column's ZZCOLUMN entry, and its PK_COLUMN_BIT is kept as
                // that column's key flag, lined up with AttributeMappings by position.
                objZZCOLUMN.getDefault(objAttribute.TableName, objAttribute.ColumnName);
                lcKeyColumns.Add(objZZCOLUMN.PK_COLUMN_BIT);
            }

            QueryRows objQuery = new QueryRows(_Trans, objZZQLite.SQLStatement, objZZQLite.Values);
            objQuery.Open();
            while (!objQuery.EOF)
            {
                List<string> lcKey = new List<string>();
                _Wxf.AddNew();
                for (int i = 0; i < objZZQLite.AttributeMappings.Count; i++)
                {
                    AttributeMapping objAttribute = objZZQLite.AttributeMappings[i];
                    // Values are read by position, so the query must return columns in the order
                    // the constructor parsed them.
                    _Wxf[objAttribute.Name] = objQuery[i];
                    if (lcKeyColumns[i])
                    {
                        // Each key column adds its own encoded "COLUMN=value" text. Key columns
                        // ORD_NO and LINE with values SO1 and 2 give the encodings of "ORD_NO=SO1"
                        // and "LINE=2", joined by "|". A row with no key column gets "".
                        lcKey.Add(ZZGeneral.Base64Encoder(objAttribute.ColumnName + "=" + objQuery[i]));
                    }
                }
                _Wxf.PK_DATA = string.Join("|", lcKey);
                _Wxf.Update();
                objQuery.MoveNext();
            }
            objQuery.Close();
        }

        internal void Render(HtmlTextWriter objWriter, ZZCaptions objCaptions)
        {
            // Nothing is written unless IsRender is set and STATUS_CODE lists the view status,
            // with "" read as VIEW.
            if (!_IsRender || !AComponent.InStatus(_STATUS_CODE, _VIEW_STATUS_CODE))
            {
                return;
            }
            // PageSize must be above zero, or this divides by zero. With 23 rows and PageSize 10,
            // this gives (23 + 9) / 10 = 3 pages; with no rows, it still gives 1.
            int iPages = Math.Max(1, (_Wxf.Rows.Count + _PageSize - 1) / _PageSize);
            // The posted page is clamped into 1..iPages, and the clamped value is stored back in
            // VIEW_STATUS. Page 5 of 3 shows page 3, and a value below 1 shows page 1.
            int iPage = Math.Min(Math.Max(1, _VIEW_STATUS.getInteger("PAGE")), iPages);
            _VIEW_STATUS.setValue("PAGE", iPage.ToString());

            objWriter.Write("<table class=\"grid\" id=\"" + AComponent.Encode(_Name) + "\"><tr>");
            foreach (AttributeMapping objAttribute in _Wxf.Columns)
            {
                objWriter.Write("<th>" + AComponent.Encode(objCaptions.Caption(_UID_CODE, "lbl_" + objAttribute.ColumnName)) + "</th>");
            }
            objWriter.Write("</tr>");
            // Page 3 with PageSize 10 and 23 rows writes rows 20 to 22; the Min keeps the last
            // page from reading past the rows.
            for (int i = (iPage - 1) * _PageSize; i < Math.Min(iPage * _PageSize, _Wxf.Rows.Count); i++)
            {
                // The row whose key equals Pointer_Value gets the pointer class. A click sends the
                // "RETRIEVE,PICKUP" event with the row's key, in the same ACTION,CODE form that
                // BaseAction.Process splits.
                objWriter.Write("<tr" + (_Wxf.Keys[i] == _Pointer_Value ? " class=\"pointer\"" : "") + " onclick=\"ZZEvent('RETRIEVE,PICKUP','VIEW','" + AComponent.Encode(_Wxf.Keys[i]) + "')\">");
                foreach (AttributeMapping objAttribute in _Wxf.Columns)
                {
                    object cValue = _Wxf.Rows[i][objAttribute.Name];
                    // Non-date values are written in the invariant culture, so 1234.5 always shows
                    // as 1234.5 whatever the server's culture; a null value becomes "".
                    objWriter.Write("<td>" + AComponent.Encode(cValue is DateTime ? _Convert.ToString((DateTime)cValue) : Convert.ToString(cValue, System.Globalization.CultureInfo.InvariantCulture)) + "</td>");
                }
                objWriter.Write("</tr>");
            }
            objWriter.Write("</table><div class=\"pages\">");
            for (int i = 1; i <= iPages; i++)
            {
                // The current page is bold text; every other page is a link that calls ZZPage with
                // the hidden field's name and that page number, and OnInit reads the field back on
                // the next post.
                objWriter.Write(i == iPage ? "<b>" + i + "</b> " : "<a href=\"#\" onclick=\"ZZPage('" + AComponent.Encode(_Name) + "_PAGE'," + i + ");return false\">" + i + "</a> ");
            }
            objWriter.Write(AComponent.Hidden(_Name + "_PAGE", iPage.ToString()) + "</div>");
        }
    }
}
