/*
 * Renders a text field. When a picker is attached and the field is editable, the field is linked
 * to a suggestion list rendered right after it; otherwise the base rendering is used.
 */
using System.Web.UI;
using Dot.StreamObject;

namespace Ixlelin.Framework.UI
{
    public class WebTextBox : AComponent
    {
        private WebBrowser _Browser;
        private string _UGET_CODE = "";

        /// <summary>
        /// The field's picker, if any.
        /// </summary>
        public WebBrowser Browser
        {
            get { return _Browser; }
            set { _Browser = value; }
        }

        public string UGET_CODE
        {
            get { return _UGET_CODE; }
            set { _UGET_CODE = value; }
        }

        internal override void Render(HtmlTextWriter objWriter, bool bEditable, StreamContext objTrans)
        {
            if (_Browser == null || !bEditable)
            {
                base.Render(objWriter, bEditable, objTrans);
                return;
            }
            // The list id is Name plus "_List". The same id is passed to the picker's Render, so
            // the input's list attribute points at what the picker writes.
            objWriter.Write("<input type=\"text\"" + Attributes(bEditable) + Size() + " list=\"" + Encode(Name) + "_List\" value=\"" + Encode(Text) + "\">");
            _Browser.Render(objWriter, Name + "_List", objTrans);
        }
    }
}
