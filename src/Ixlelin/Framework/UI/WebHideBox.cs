/*
 * Renders a component only as a hidden input, so its Text is posted back under its Name without
 * being shown.
 */
using System.Web.UI;
using Dot.StreamObject;

namespace Ixlelin.Framework.UI
{
    public class WebHideBox : AComponent
    {
        internal override void Render(HtmlTextWriter objWriter, bool bEditable, StreamContext objTrans)
        {
            objWriter.Write(Hidden(Name, Text));
        }
    }
}
