/*
 * Renders a multi-line text area sized from Height and Length. It defaults to 2 rows when Height
 * is zero or less, and to 40 columns when Length is zero or less.
 */
using System.Web.UI;
using Dot.StreamObject;

namespace Ixlelin.Framework.UI
{
    public class WebMemoBox : AComponent
    {
        internal override void Render(HtmlTextWriter objWriter, bool bEditable, StreamContext objTrans)
        {
            objWriter.Write("<textarea" + Attributes(bEditable) + " rows=\"" + (Height > 0 ? Height : 2) + "\" cols=\"" + (Length > 0 ? Length : 40) + "\">" + Encode(Text) + "</textarea>");
        }
    }
}
