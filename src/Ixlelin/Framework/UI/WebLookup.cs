/*
 * Renders the quick-lookup strip: a search box under one fixed field name, the column list, and a
 * button that posts a lookup event. Window.OnInit fills Text and the column list's Text from the
 * post before Window.Render calls Render.
 */
using System.Web.UI;
using Dot.StreamObject;

namespace Ixlelin.Framework.UI
{
    /// <summary>
    /// The quick lookup: a box, its column list (XWebOption) and a search button that posts RETRIEVE,LOOKUP.
    /// </summary>
    public class WebLookup
    {
        /// <summary>
        /// Every lookup on a page shares this posted field name, so each one gets the same search
        /// text.
        /// </summary>
        internal const string FIELD_NAME = "Txt_Quick_Lookup";

        private string _Text = "";
        private string _UGET_CODE = "";
        private StreamContext _Trans;
        private string _DbName = "";
        private WebOption _XWebOption = new WebOption();

        public string Text
        {
            get { return _Text; }
            // A request value is null when the field was not posted, and null becomes empty text
            // here.
            set { _Text = value ?? ""; }
        }

        public string UGET_CODE
        {
            get { return _UGET_CODE; }
            set { _UGET_CODE = value; }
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

        public WebOption XWebOption
        {
            get { return _XWebOption; }
            set { _XWebOption = value; }
        }

        internal void Render(HtmlTextWriter objWriter, ZZCaptions objCaptions)
        {
            objWriter.Write("<div class=\"lookup\"><input type=\"text\" name=\"" + FIELD_NAME + "\" value=\"" + AComponent.Encode(_Text) + "\"> ");
            _XWebOption.Render(objWriter);
            // The button posts event 'RETRIEVE,LOOKUP' with status 'VIEW' through the page script.
            // Its label is the common caption of lbl_Lookup.
            objWriter.Write(" <button type=\"button\" onclick=\"ZZEvent('RETRIEVE,LOOKUP','VIEW')\">" + AComponent.Encode(objCaptions.Caption("lbl_Lookup")) + "</button></div>");
        }
    }
}
