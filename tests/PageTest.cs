/*
 * Runs screen UID02207A in process. Request wraps a SimpleWorkerRequest that writes to a
 * StringWriter, runs WebHandler on it and keeps the rendered HTML in Html. Fields scrapes that
 * HTML into the name/value pairs a browser would submit, and Post sends them back as the query
 * string with the event fields and the given changes applied, so each step starts from the
 * previous page. Messages, GridRows and RowKey read exception divs and grid rows from the same
 * Html.
 */
using System.Collections.Generic;
using System.IO;
using System.Text.RegularExpressions;
using System;
using System.Web;
using System.Web.Hosting;
using Ixlelin.Framework.UI;

namespace Ixlelin.Tests
{
    /// <summary>
    /// Drives screen UID02207A as a browser does: a request through the handler, then posts of the rendered form's fields.
    /// </summary>
    public class PageTest : DbTest
    {
        protected string Html = "";

        static PageTest()
        {
            // A hosted ASP.NET application to Mono, rooted at the test output: its web.config is the app's own.
            AppDomain.CurrentDomain.SetData(".appPath", AppDomain.CurrentDomain.BaseDirectory);
            AppDomain.CurrentDomain.SetData(".appVPath", "/");
            AppDomain.CurrentDomain.SetData(".:!MonoAspNetHostedApp!:.", "yes");
        }

        protected string Request(string cQuery)
        {
            StringWriter objOutput = new StringWriter();
            HttpContext objContext = new HttpContext(new SimpleWorkerRequest("UID02207A.aspx", cQuery, objOutput));
            // HttpContext.Current is set because the handler and ZZGeneral.XRequest read the
            // request through it, then it is cleared so a later test finds no leftover context.
            HttpContext.Current = objContext;
            new WebHandler().ProcessRequest(objContext);
            // Flush moves the buffered response into objOutput before it is read.
            objContext.Response.Flush();
            HttpContext.Current = null;
            Html = objOutput.ToString();
            return Html;
        }

        protected string Open(string cLiveBlock)
        {
            return Request("ZZLiveBlock=" + cLiveBlock);
        }

        /// <summary>
        /// Posts the page's fields, changed by the pairs given, with an event as a toolbar button does.
        /// </summary>
        protected string Post(string cEventArgs, string cEventStatus, params string[] cChanges)
        {
            Dictionary<string, string> lcFields = Fields();
            lcFields["ZZEventArgs"] = cEventArgs;
            lcFields["ZZEventStatus"] = cEventStatus;
            // Copies the page's current ZZVIEW_STAGEU_CODE; a page without that field makes this
            // throw KeyNotFoundException.
            lcFields["ZZEventStage"] = lcFields["ZZVIEW_STAGEU_CODE"];
            // Changes come as name, value pairs, e.g. ("Txt_A", "1", "Txt_B", "2") sets two
            // fields; an odd count makes cChanges[i + 1] throw.
            for (int i = 0; i < cChanges.Length; i += 2)
            {
                lcFields[cChanges[i]] = cChanges[i + 1];
            }
            List<string> lcQuery = new List<string>();
            foreach (KeyValuePair<string, string> lcField in lcFields)
            {
                lcQuery.Add(HttpUtility.UrlEncode(lcField.Key) + "=" + HttpUtility.UrlEncode(lcField.Value));
            }
            return Request(string.Join("&", lcQuery));
        }

        /// <summary>
        /// Every field of the form emptied, as the page's script does on New.
        /// </summary>
        protected string[] Emptied(params string[] cChanges)
        {
            List<string> lcChanges = new List<string>();
            foreach (string lcName in Fields().Keys)
            {
                // Txt_Quick_ fields are kept. The extra changes are appended after the emptied
                // fields, so Post applies them last and they win over an emptied field of the same
                // name.
                if (lcName.StartsWith("Txt_") && !lcName.StartsWith("Txt_Quick_"))
                {
                    lcChanges.Add(lcName);
                    lcChanges.Add("");
                }
            }
            lcChanges.AddRange(cChanges);
            return lcChanges.ToArray();
        }

        protected Dictionary<string, string> Fields()
        {
            Dictionary<string, string> lcFields = new Dictionary<string, string>();
            foreach (Match objInput in Regex.Matches(Html, "<input ([^>]*)>"))
            {
                string lcAttributes = objInput.Groups[1].Value;
                // An unchecked checkbox is left out, as a browser sends only checked ones; '
                // checked' must have a space before it.
                if (!lcAttributes.Contains("type=\"checkbox\"") || lcAttributes.Contains(" checked"))
                {
                    lcFields[Attribute(lcAttributes, "name")] = Attribute(lcAttributes, "value");
                }
            }
            foreach (Match objArea in Regex.Matches(Html, "<textarea name=\"([^\"]*)\"[^>]*>([^<]*)</textarea>"))
            {
                lcFields[objArea.Groups[1].Value] = HttpUtility.HtmlDecode(objArea.Groups[2].Value);
            }
            // The pattern needs the first option right after the select tag; the selected option's
            // value wins, else the first option's, as a browser submits.
            foreach (Match objSelect in Regex.Matches(Html, "<select name=\"([^\"]*)\"><option value=\"([^\"]*)\"(.*?)</select>"))
            {
                Match objSelected = Regex.Match(objSelect.Groups[3].Value, "value=\"([^\"]*)\" selected");
                lcFields[objSelect.Groups[1].Value] = HttpUtility.HtmlDecode(objSelected.Success ? objSelected.Groups[1].Value : objSelect.Groups[2].Value);
            }
            return lcFields;
        }

        protected string Field(string cName)
        {
            string lcValue;
            return Fields().TryGetValue(cName, out lcValue) ? lcValue : null;
        }

        protected List<string> Messages()
        {
            List<string> lcMessages = new List<string>();
            foreach (Match objMessage in Regex.Matches(Html, "<div class=\"exception\">([^<]*)</div>"))
            {
                lcMessages.Add(HttpUtility.HtmlDecode(objMessage.Groups[1].Value));
            }
            return lcMessages;
        }

        protected List<string> GridRows()
        {
            List<string> lcRows = new List<string>();
            // Rows are found by their PICKUP VIEW handler: the first cell is the memo number, and
            // the quoted third argument is the key RowKey returns.
            foreach (Match objRow in Regex.Matches(Html, "PICKUP','VIEW','[^']*'\\)\"><td>([^<]*)</td>"))
            {
                lcRows.Add(objRow.Groups[1].Value);
            }
            return lcRows;
        }

        protected string RowKey(string cAPM_NO)
        {
            // A number with no matching row gives "", since a failed Match has an empty group.
            return Regex.Match(Html, "PICKUP','VIEW','([^']*)'\\)\"><td>" + cAPM_NO + "</td>").Groups[1].Value;
        }

        private static string Attribute(string cAttributes, string cName)
        {
            // \b stops 'value' matching inside a longer word such as 'xvalue'; a missing attribute
            // gives "".
            return HttpUtility.HtmlDecode(Regex.Match(cAttributes, "\\b" + cName + "=\"([^\"]*)\"").Groups[1].Value);
        }
    }
}
