/*
 * Writes a date input that carries the shared field attributes, the encoded Title as its tooltip
 * and the encoded Text as its value.
 */
using System.Web.UI;
using Dot.StreamObject;

namespace Ixlelin.Framework.UI
{
    public class WebDateBox : AComponent
    {
        private string _Title = "";

        public string Title
        {
            get { return _Title; }
            set { _Title = value; }
        }

        internal override void Render(HtmlTextWriter objWriter, bool bEditable, StreamContext objTrans)
        {
            // Browsers show a date input's value only when it is in yyyy-mm-dd form.
            objWriter.Write("<input type=\"date\"" + Attributes(bEditable) + " title=\"" + Encode(_Title) + "\" value=\"" + Encode(Text) + "\">");
        }
    }
}
