using System.Web.UI;
using Dot.StreamObject;

namespace Ixlelin.Framework.UI
{
    /// <summary>
    /// A check box: posts 1 when checked; a read-only one cannot be changed but still posts.
    /// </summary>
    public class WebCheckBox : AComponent
    {
        internal override void Render(HtmlTextWriter objWriter, bool bEditable, StreamContext objTrans)
        {
            objWriter.Write("<input type=\"checkbox\" value=\"1\"" + Attributes(bEditable) + (Text == "1" ? " checked" : "") + (bEditable ? "" : " onclick=\"return false\"") + ">");
        }
    }
}
