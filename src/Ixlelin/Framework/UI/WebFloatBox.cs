/*
 * Renders a right-aligned number field. Text that parses as a number is reformatted to
 * Decimal_Point decimals, and any other text is left as it was.
 */
using System.Globalization;
using System.Web.UI;
using Dot.StreamObject;

namespace Ixlelin.Framework.UI
{
    /// <summary>
    /// A number field, shown with Decimal_Point decimals.
    /// </summary>
    public class WebFloatBox : AComponent
    {
        internal override void Render(HtmlTextWriter objWriter, bool bEditable, StreamContext objTrans)
        {
            decimal cValue;
            // Parsing uses the invariant culture, so "1,234.5" with Decimal_Point 2 is shown as
            // "1234.50", while "abc" fails to parse and is shown as typed.
            string lcText = decimal.TryParse(Text, NumberStyles.Number, CultureInfo.InvariantCulture, out cValue) ? cValue.ToString("F" + Decimal_Point, CultureInfo.InvariantCulture) : Text;
            objWriter.Write("<input type=\"text\" class=\"number\"" + Attributes(bEditable) + Size() + " value=\"" + Encode(lcText) + "\">");
        }
    }
}
