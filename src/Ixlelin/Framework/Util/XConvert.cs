/*
 * Converts between typed values and the invariant-culture text of fields: decimals as plain
 * numbers, dates as yyyy-MM-dd, booleans as 1 or 0. The parsers fall back to 0, DateTime.MinValue
 * or false on bad or null text instead of throwing. A MinValue date formats as "", so an empty
 * date field comes back as MinValue and shows as empty again.
 */
using System;
using System.Globalization;
using Dot.StreamObject;

namespace Ixlelin.Framework.Util
{
    /// <summary>
    /// Values to the text of the fields and the posted text back to values.
    /// </summary>
    public class XConvert
    {
        private string _ZZLiveBlock = "";
        private StreamContext _Trans;

        public string ZZLiveBlock
        {
            get { return _ZZLiveBlock; }
            set { _ZZLiveBlock = value; }
        }

        public StreamContext Trans
        {
            get { return _Trans; }
            set { _Trans = value; }
        }

        public string ToString(string cValue)
        {
            return cValue ?? "";
        }

        public string ToString(decimal cValue)
        {
            return cValue.ToString(CultureInfo.InvariantCulture);
        }

        public string ToString(DateTime cValue)
        {
            return cValue == DateTime.MinValue ? "" : cValue.ToString("yyyy-MM-dd", CultureInfo.InvariantCulture);
        }

        public string ToString(bool cValue)
        {
            return cValue ? "1" : "0";
        }

        public decimal ToDecimal(string cText)
        {
            decimal cValue;
            // NumberStyles.Number takes '1,234.5' as 1234.5 and allows a sign, but an exponent
            // such as '1e3' fails and gives 0.
            return decimal.TryParse(cText, NumberStyles.Number, CultureInfo.InvariantCulture, out cValue) ? cValue : 0;
        }

        public DateTime ToDateTime(string cText)
        {
            DateTime cValue;
            return DateTime.TryParse(cText, CultureInfo.InvariantCulture, DateTimeStyles.None, out cValue) ? cValue : DateTime.MinValue;
        }

        public bool ToBoolean(string cText)
        {
            // "on" is what HTML submits for a checked checkbox that has no value attribute.
            return cText == "1" || string.Equals(cText, "true", StringComparison.OrdinalIgnoreCase) || string.Equals(cText, "on", StringComparison.OrdinalIgnoreCase);
        }

        public string ToDateTimeString(DateTime cValue)
        {
            // Same MinValue rule as the date-only form, with the time added to the second.
            return cValue == DateTime.MinValue ? "" : cValue.ToString("yyyy-MM-dd HH:mm:ss", CultureInfo.InvariantCulture);
        }
    }
}
