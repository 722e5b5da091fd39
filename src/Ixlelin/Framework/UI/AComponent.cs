/*
 * Holds the layout and state of one form field and writes it as HTML. A form asks Editable with
 * the current view status and passes the answer to Render, which subclasses override; the base
 * builds a text input from Attributes and Size. Every name, id and value goes through Encode, so
 * quotes and angle brackets in data cannot break out of an attribute. InStatus is also used by the
 * grid to test its own status list.
 */
using System.Web;
using System.Web.UI;
using Dot.StreamObject;

namespace Ixlelin.Framework.UI
{
    /// <summary>
    /// Base of the fields of a form. STATUS_CODE lists the view statuses in which it is editable ("HIDDEN" hides it).
    /// </summary>
    public class AComponent
    {
        private string _Name = "";
        private string _Text = "";
        private string _Caption = "";
        private int _Length = 0;
        private int _Height = 0;
        private int _Decimal_Point = 0;
        private string _STATUS_CODE = "";
        private bool _Compulsory = false;
        private int _COLSPAN = 1;
        private int _ROWSPAN = 1;
        private int _Index = 0;
        private bool _NEW_LINE = false;
        private bool _NEW_CELL = true;
        private bool _LINE_REVEAL = false;
        private string _OnBlurEvents = "";

        public string Name
        {
            get { return _Name; }
            set { _Name = value; }
        }

        public string Text
        {
            get { return _Text; }
            // Null is stored as "", so Text never returns null.
            set { _Text = value ?? ""; }
        }

        public string Caption
        {
            get { return _Caption; }
            set { _Caption = value; }
        }

        public int Length
        {
            get { return _Length; }
            set { _Length = value; }
        }

        public int Height
        {
            get { return _Height; }
            set { _Height = value; }
        }

        public int Decimal_Point
        {
            get { return _Decimal_Point; }
            set { _Decimal_Point = value; }
        }

        public string STATUS_CODE
        {
            get { return _STATUS_CODE; }
            set { _STATUS_CODE = value; }
        }

        public bool Compulsory
        {
            get { return _Compulsory; }
            set { _Compulsory = value; }
        }

        public int COLSPAN
        {
            get { return _COLSPAN; }
            set { _COLSPAN = value; }
        }

        public int ROWSPAN
        {
            get { return _ROWSPAN; }
            set { _ROWSPAN = value; }
        }

        public int Index
        {
            get { return _Index; }
            set { _Index = value; }
        }

        public bool NEW_LINE
        {
            get { return _NEW_LINE; }
            set { _NEW_LINE = value; }
        }

        public bool NEW_CELL
        {
            get { return _NEW_CELL; }
            set { _NEW_CELL = value; }
        }

        public bool LINE_REVEAL
        {
            get { return _LINE_REVEAL; }
            set { _LINE_REVEAL = value; }
        }

        public string OnBlurEvents
        {
            get { return _OnBlurEvents; }
            set { _OnBlurEvents = value; }
        }

        internal bool Editable(string cViewStatus)
        {
            return InStatus(_STATUS_CODE, cViewStatus);
        }

        /// <summary>
        /// Whether a ',' list of view statuses holds the view status ("" is VIEW).
        /// </summary>
        internal static bool InStatus(string cStatusList, string cViewStatus)
        {
            // Commas are added on both sides so only whole entries match: the list "ADDNEW,UPDATE"
            // holds UPDATE but not UPD, and a list written "ADDNEW, UPDATE" fails for UPDATE
            // because the space is kept. The test is case-sensitive.
            return ("," + cStatusList + ",").Contains("," + (cViewStatus == "" ? "VIEW" : cViewStatus) + ",");
        }

        /// <summary>
        /// The field's input; a read-only one still posts its value.
        /// </summary>
        internal virtual void Render(HtmlTextWriter objWriter, bool bEditable, StreamContext objTrans)
        {
            // readonly, unlike disabled, keeps the input in the posted form data, so the value
            // round-trips even when it cannot be edited.
            objWriter.Write("<input type=\"text\"" + Attributes(bEditable) + Size() + " value=\"" + Encode(_Text) + "\">");
        }

        protected string Attributes(bool bEditable)
        {
            string lcAttributes = " name=\"" + Encode(_Name) + "\" id=\"" + Encode(_Name) + "\"";
            if (!bEditable)
            {
                return lcAttributes + " readonly";
            }
            // The onblur attribute is written only for editable inputs, so a read-only field never
            // gets the OnBlurEvents handler.
            return _OnBlurEvents == "" ? lcAttributes : lcAttributes + " onblur=\"" + Encode(_OnBlurEvents) + "\"";
        }

        protected string Size()
        {
            // Length 10 writes maxlength="10" size="10"; a Length of 0 or below leaves the
            // browser's default width and no limit.
            return _Length > 0 ? " maxlength=\"" + _Length + "\" size=\"" + _Length + "\"" : "";
        }

        /// <summary>
        /// Writes a hidden input with its name and value both encoded; the grid uses it to post its
        /// page number.
        /// </summary>
        internal static string Hidden(string cName, string cValue)
        {
            return "<input type=\"hidden\" name=\"" + Encode(cName) + "\" value=\"" + Encode(cValue) + "\">";
        }

        /// <summary>
        /// HtmlAttributeEncode escapes characters such as quotes, &amp; and &lt;; null is turned
        /// into "" first.
        /// </summary>
        internal static string Encode(string cText)
        {
            return HttpUtility.HtmlAttributeEncode(cText ?? "");
        }
    }
}
