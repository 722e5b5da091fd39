/*
 * Holds the value/caption pairs of a drop-down and renders it with the entry matching Text
 * preselected, or as one hidden input when STATUS_CODE is HIDDEN. Options keep the order in which
 * they were added. Window reads VIEW_STATUS_CODE to decide whether the owning lookup appears at
 * all.
 */
using System.Collections.Generic;
using System.Web.UI;

namespace Ixlelin.Framework.UI
{
    /// <summary>
    /// The column list of the quick lookup; a hidden one posts its first value.
    /// </summary>
    public class WebOption
    {
        private string _Name = "";
        private string _Text = "";
        private string _STATUS_CODE = "";
        private string _VIEW_STATUS_CODE = "";
        private string _VIEW_STAGEU_CODE = "";
        /// <summary>
        /// Keys are the posted values and may repeat; every option whose key equals Text is marked
        /// selected.
        /// </summary>
        private List<KeyValuePair<string, string>> _Options = new List<KeyValuePair<string, string>>();

        public string Name
        {
            get { return _Name; }
            set { _Name = value; }
        }

        public string Text
        {
            get { return _Text; }
            set { _Text = value ?? ""; }
        }

        public string STATUS_CODE
        {
            get { return _STATUS_CODE; }
            set { _STATUS_CODE = value; }
        }

        /// <summary>
        /// The view status in which the lookup shows.
        /// </summary>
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

        public void Add(string cValue, string cCaption)
        {
            _Options.Add(new KeyValuePair<string, string>(cValue, cCaption));
        }

        internal void Render(HtmlTextWriter objWriter)
        {
            if (_STATUS_CODE == "HIDDEN")
            {
                // This needs at least one added option, because indexing an empty list throws.
                objWriter.Write(AComponent.Hidden(_Name, _Options[0].Key));
                return;
            }
            objWriter.Write("<select name=\"" + AComponent.Encode(_Name) + "\">");
            foreach (KeyValuePair<string, string> objOption in _Options)
            {
                // Matching is exact and case-sensitive: with Text "NAME" only a key "NAME" is
                // preselected, and with no match the browser shows the first option.
                objWriter.Write("<option value=\"" + AComponent.Encode(objOption.Key) + "\"" + (objOption.Key == _Text ? " selected" : "") + ">" + AComponent.Encode(objOption.Value) + "</option>");
            }
            objWriter.Write("</select>");
        }
    }
}
