/*
 * Shows a field's Text as an encoded span instead of an input, ignoring bEditable and objTrans, so
 * it never posts a value.
 */
using System.Web.UI;
using Dot.StreamObject;

namespace Ixlelin.Framework.UI
{
    /// <summary>
    /// Read-only text.
    /// </summary>
    public class WebCaption : AComponent
    {
        internal override void Render(HtmlTextWriter objWriter, bool bEditable, StreamContext objTrans)
        {
            objWriter.Write("<span id=\"" + Encode(Name) + "\">" + Encode(Text) + "</span>");
        }
    }
}
