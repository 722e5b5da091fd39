/*
 * Builds the whole HTML page of a screen and maps posted values back onto its parts. Callers add
 * panels, lookups, forms, grids and a toolbar. OnInit then copies the request into those parts,
 * and Render writes one posting form containing, in order: status and event hidden fields,
 * toolbar, messages, tabs, lookups, fields and grids. The page script submits every event through
 * the four ZZEvent hidden fields, which Render resets to empty. Panel state travels in hidden
 * fields named by each panel's position in the list.
 */
using System.Collections.Generic;
using System.Web;
using System.Web.UI;
using Dot.StreamObject;
using Ixlelin.Framework.Util;

namespace Ixlelin.Framework.UI
{
    /// <summary>
    /// The page of a screen: one form with the status fields, toolbar, messages, tabs, lookup, fields and grid.
    /// </summary>
    public class Window
    {
        /// <summary>
        /// This is the prefix of the panel state fields: the first added WebPanels posts as
        /// XPanels0, the second as XPanels1.
        /// </summary>
        internal const string PANELS_NAME = "XPanels";

        // ZZEvent posts an event; New (DEFAULT into another view status) starts from empty fields.
        private const string SCRIPT = @"
function ZZEvent(args, status, opts) {
  var f = document.forms[0];
  if (args == 'DEFAULT' && status != f.ZZVIEW_STATUS_CODE.value) {
    var e = document.querySelectorAll('table.form input, table.form textarea');
    for (var i = 0; i < e.length; i++) { if (e[i].type == 'checkbox') e[i].checked = false; else e[i].value = ''; }
  }
  f.ZZEventArgs.value = args;
  f.ZZEventStatus.value = status;
  f.ZZEventStage.value = f.ZZVIEW_STAGEU_CODE.value;
  f.ZZEventOpts.value = opts || '';
  f.submit();
}
function RefreshData(uget, mode, field) {
  var e = document.getElementById(field);
  if (e.value != e.defaultValue) ZZEvent('DEFAULT', document.forms[0].ZZVIEW_STATUS_CODE.value);
}
function ZZPage(name, page) {
  document.forms[0][name].value = page;
  ZZEvent('RETRIEVE', 'VIEW');
}";

        /// <summary>
        /// CSS embedded in every page. The form, security, toolbar, tab and exception classes match
        /// markup written here and in XForm.
        /// </summary>
        private const string STYLE = @"
body { font-family: sans-serif; font-size: 14px; }
.toolbar button, .tab { margin-right: 4px; }
.exception { color: #b00; }
table.form th { text-align: right; font-weight: normal; padding-left: 12px; }
table.form tr.reveal { border-top: 1px solid #888; }
table.security { color: #555; }
input[readonly], textarea[readonly] { background: #eee; }
.number { text-align: right; }
table.grid { border-collapse: collapse; margin-top: 8px; }
table.grid td, table.grid th { border: 1px solid #ccc; padding: 2px 6px; }
table.grid tr { cursor: pointer; }
table.grid tr.pointer { background: #ffd; }";

        private List<WebPanels> _Panels = new List<WebPanels>();
        private List<WebLookup> _Lookups = new List<WebLookup>();
        private List<XForm> _Forms = new List<XForm>();
        private List<WebCellsPanel> _WxfPanels = new List<WebCellsPanel>();
        /// <summary>
        /// Starts as an empty button set, so Render works without AddToolBar. AddToolBar replaces
        /// it, and Render reads its Buttons, so it must not be set to null.
        /// </summary>
        private WebBTNS _ToolBar = new WebBTNS();
        private StreamContext _Trans;
        private string _DbName = "";
        private string _ZZLiveBlock = "";
        private string _LOGON_LANG = "";
        private string _UID_CODE = "";
        private string _Template = "";
        private string _VIEW_STATUS_CODE = "";
        private string _VIEW_STAGEU_CODE = "";
        /// <summary>
        /// Its values become hidden fields on every page. The page script reads ZZVIEW_STATUS_CODE
        /// and ZZVIEW_STAGEU_CODE, and this page writes those fields only from these values.
        /// </summary>
        private XStatus _WindowsStatus = new XStatus();
        private List<LogisticException> _Exceptions = new List<LogisticException>();

        public void AddPanels(WebPanels objPanels)
        {
            _Panels.Add(objPanels);
        }

        public void AddLookUp(WebLookup objLookup)
        {
            _Lookups.Add(objLookup);
        }

        public void AddWebForm(XForm objForm)
        {
            _Forms.Add(objForm);
        }

        public void AddWxfPanel(WebCellsPanel objPanel)
        {
            _WxfPanels.Add(objPanel);
        }

        public void AddToolBar(WebBTNS objButtons)
        {
            // This replaces rather than adds, so only the last button set given is shown.
            _ToolBar = objButtons;
        }

        public StreamContext Trans
        {
            get { return _Trans; }
            set { _Trans = value; }
        }

        public string DbName
        {
            get { return _DbName; }
            set { _DbName = value; }
        }

        public string ZZLiveBlock
        {
            get { return _ZZLiveBlock; }
            set { _ZZLiveBlock = value; }
        }

        public string LOGON_LANG
        {
            get { return _LOGON_LANG; }
            set { _LOGON_LANG = value; }
        }

        public string UID_CODE
        {
            get { return _UID_CODE; }
            set { _UID_CODE = value; }
        }

        public string Template
        {
            get { return _Template; }
            set { _Template = value; }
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

        public XStatus WindowsStatus
        {
            get { return _WindowsStatus; }
            set { _WindowsStatus = value; }
        }

        public List<LogisticException> Exceptions
        {
            get { return _Exceptions; }
            set { _Exceptions = value; }
        }

        /// <summary>
        /// The posted values into every added field, lookup and panel state.
        /// </summary>
        public void OnInit(HttpContext objHttpContext)
        {
            HttpRequest objRequest = objHttpContext.Request;
            foreach (XForm objForm in _Forms)
            {
                foreach (AComponent objComponent in objForm.Components)
                {
                    // A component keeps its current Text when its name was not posted. An
                    // unchecked check box is one such case, since browsers post nothing for it.
                    if (objRequest[objComponent.Name] != null)
                    {
                        objComponent.Text = objRequest[objComponent.Name];
                    }
                }
            }
            foreach (WebLookup objLookup in _Lookups)
            {
                // Lookups are always overwritten. A missing field gives null, which their setters
                // turn into empty text.
                objLookup.Text = objRequest[WebLookup.FIELD_NAME];
                objLookup.XWebOption.Text = objRequest[objLookup.XWebOption.Name];
            }
            foreach (WebPanels objPanels in _Panels)
            {
                // The field name uses the panel's position, matching what Render writes. A
                // WebPanels added twice resolves to its first position.
                objPanels.Text = objRequest[PANELS_NAME + _Panels.IndexOf(objPanels)] ?? "";
            }
        }

        public void Render(HtmlTextWriter objWriter)
        {
            // Captions are loaded from DbName on every render.
            ZZCaptions objCaptions = new ZZCaptions();
            objCaptions.DbName = _DbName;
            objCaptions.LoadCaption();
            // The title uses the screen's caption of lbl_ plus UID_CODE, falls back to the common
            // caption, then to the label text itself.
            string lcTitle = AComponent.Encode(objCaptions.Caption(_UID_CODE, "lbl_" + _UID_CODE));

            objWriter.Write("<!DOCTYPE html>\n<html><head><meta charset=\"utf-8\"><title>" + lcTitle + "</title><style>" + STYLE + "</style><script>" + SCRIPT + "</script></head>\n<body>");
            objWriter.Write("<form method=\"post\" action=\"" + AComponent.Encode(_UID_CODE) + ".aspx\">\n");
            foreach (KeyValuePair<string, string> lcValue in _WindowsStatus.Values)
            {
                // Event fields and IsPostBack are skipped here because they are written once below
                // with fixed values. All other status values go back unchanged.
                if (lcValue.Key != "ZZEventArgs" && lcValue.Key != "ZZEventStatus" && lcValue.Key != "ZZEventStage" && lcValue.Key != "ZZEventOpts" && lcValue.Key != "IsPostBack")
                {
                    Hidden(objWriter, lcValue.Key, lcValue.Value);
                }
            }
            // These are written empty so a stale event is never sent again; ZZEvent fills them
            // just before submitting.
            Hidden(objWriter, "ZZEventArgs", "");
            Hidden(objWriter, "ZZEventStatus", "");
            Hidden(objWriter, "ZZEventStage", "");
            Hidden(objWriter, "ZZEventOpts", "");
            // Always 1, so any post from this page arrives marked as a postback.
            Hidden(objWriter, "IsPostBack", "1");
            foreach (WebPanels objPanels in _Panels)
            {
                Hidden(objWriter, PANELS_NAME + _Panels.IndexOf(objPanels), objPanels.Text);
            }

            objWriter.Write("<h1>" + lcTitle + "</h1>\n<div class=\"toolbar\">");
            foreach (VContexts objButton in _ToolBar.Buttons)
            {
                // A button is shown only when its VIEW_STATUS passes InStatus against the window's
                // current view status.
                if (AComponent.InStatus(objButton.getValue("VIEW_STATUS"), _VIEW_STATUS_CODE))
                {
                    // A click posts the row's EVENT_ARGS and EVENT_STATUS through ZZEvent. The
                    // label is the screen's caption for LABEL_ID, falling back to the common one.
                    objWriter.Write("<button type=\"button\" id=\"btn_" + AComponent.Encode(objButton.getValue("BTN_CODE")) + "\" onclick=\"ZZEvent('" + AComponent.Encode(objButton.getValue("EVENT_ARGS")) + "','" + AComponent.Encode(objButton.getValue("EVENT_STATUS")) + "')\">" + AComponent.Encode(objCaptions.Caption(_UID_CODE, objButton.getValue("LABEL_ID"))) + "</button>");
                }
            }
            objWriter.Write("</div>\n");
            foreach (LogisticException objException in _Exceptions)
            {
                // The message line is the caption of lbl_ plus the exception name, then the
                // caption of its Logistic code, then Refx as it is. The whole line is HTML-encoded
                // once.
                objWriter.Write("<div class=\"exception\">" + AComponent.Encode(objCaptions.Caption(_UID_CODE, "lbl_" + objException.Name) + ": " + objCaptions.Caption(_UID_CODE, objException.Logistic) + " " + objException.Refx) + "</div>\n");
            }
            foreach (WebPanels objPanels in _Panels)
            {
                foreach (VContexts objTab in objPanels.Tabs)
                {
                    // Every tab posts 'RETRIEVE,ACTIVETAB' with status 'VIEW' and passes its
                    // TAB_CODE as the opts argument, which the script puts into ZZEventOpts.
                    objWriter.Write("<a href=\"#\" class=\"tab\" onclick=\"ZZEvent('RETRIEVE,ACTIVETAB','VIEW','" + AComponent.Encode(objTab.getValue("TAB_CODE")) + "');return false\">" + AComponent.Encode(objCaptions.Caption(_UID_CODE, objTab.getValue("LABEL_ID"))) + "</a>");
                }
            }
            foreach (WebLookup objLookup in _Lookups)
            {
                // A lookup is drawn only when its column list's VIEW_STATUS_CODE passes InStatus
                // against the current view status.
                if (AComponent.InStatus(objLookup.XWebOption.VIEW_STATUS_CODE, _VIEW_STATUS_CODE))
                {
                    objLookup.Render(objWriter, objCaptions);
                }
            }
            foreach (XForm objForm in _Forms)
            {
                // Each form gets the view status, which decides which fields are editable, and the
                // transaction, which components receive in their own Render.
                objForm.Render(objWriter, _VIEW_STATUS_CODE, _Trans);
            }
            foreach (WebCellsPanel objPanel in _WxfPanels)
            {
                objPanel.Render(objWriter, objCaptions);
            }
            objWriter.Write("\n</form></body></html>\n");
        }

        private static void Hidden(HtmlTextWriter objWriter, string cName, string cValue)
        {
            // Each hidden field ends with a newline, so the page source lists one field per line.
            objWriter.Write(AComponent.Hidden(cName, cValue) + "\n");
        }
    }
}
