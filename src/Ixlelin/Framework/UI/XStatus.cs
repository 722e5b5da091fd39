/*
 * Collects the page's status values from the query string and then from the form. Only keys
 * starting with ZZ, plus LOGON_LANG and IsPostBack, are kept, and Window writes them all back as
 * hidden fields.
 */
using System.Collections.Generic;
using System.Web;

namespace Ixlelin.Framework.UI
{
    /// <summary>
    /// The status values of the page (ZZ..., LOGON_LANG, IsPostBack) that each post carries back.
    /// </summary>
    public class XStatus
    {
        private Dictionary<string, string> _Values = new Dictionary<string, string>();

        public void OnInit(HttpContext objHttpContext)
        {
            Keep(objHttpContext.Request.QueryString);
            // Form values are read second, so a posted value replaces a query-string value with
            // the same key.
            Keep(objHttpContext.Request.Form);
        }

        private void Keep(System.Collections.Specialized.NameValueCollection objValues)
        {
            foreach (string lcKey in objValues.AllKeys)
            {
                if (lcKey != null && (lcKey.StartsWith("ZZ") || lcKey == "LOGON_LANG" || lcKey == "IsPostBack"))
                {
                    _Values[lcKey] = objValues[lcKey];
                }
            }
        }

        public string this[string cKey]
        {
            // A missing key reads as empty text. The setter stores any key, without the filter
            // applied in Keep.
            get { return _Values.ContainsKey(cKey) ? _Values[cKey] : ""; }
            set { _Values[cKey] = value; }
        }

        internal Dictionary<string, string> Values
        {
            get { return _Values; }
        }
    }
}
