/*
 * Fills in a column's value from ZZDEFAULT when the caller's value counts as empty. Each
 * getDefault overload tests its own value and only then calls DefaultOf. DefaultOf reads the row
 * for UID_CODE and the column through Trans, so both must be set first.
 */
using System;
using Dot.StreamObject;
using Ixlelin.Framework.Util;

namespace Ixlelin.Framework.Business
{
    /// <summary>
    /// An empty value takes the default set for (UID_CODE, column) in ZZDEFAULT, else it is kept.
    /// </summary>
    public class ZZDefault
    {
        private string _UID_CODE = "";
        private string _ZZLiveBlock = "";
        private StreamContext _Trans;
        private string _ZZLOGON_ID = "";
        private XConvert _Convert = new XConvert();

        public string UID_CODE
        {
            get { return _UID_CODE; }
            set { _UID_CODE = value; }
        }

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

        public string ZZLOGON_ID
        {
            get { return _ZZLOGON_ID; }
            set { _ZZLOGON_ID = value; }
        }

        public string getDefault(string cColumn, string cValue)
        {
            // A non-empty string is returned as it is, with no query.
            return Ixlelin.Framework.Util.Util.IsNullOrEmpty(cValue) ? DefaultOf(cColumn, cValue) : cValue;
        }

        public decimal getDefault(string cColumn, decimal cValue)
        {
            // With no ZZDEFAULT row, DefaultOf hands back the "" passed here, so the result is
            // whatever _Convert.ToDecimal makes of an empty string; the DateTime overload works
            // the same way.
            return Ixlelin.Framework.Util.Util.IsNullOrEmpty(cValue) ? _Convert.ToDecimal(DefaultOf(cColumn, "")) : cValue;
        }

        public DateTime getDefault(string cColumn, DateTime cValue)
        {
            return Ixlelin.Framework.Util.Util.IsNullOrEmpty(cValue) ? _Convert.ToDateTime(DefaultOf(cColumn, "")) : cValue;
        }

        public bool getDefault(string cColumn, bool cValue)
        {
            // A true value short-circuits the query, while a false one reads the table, so a
            // stored default can turn false into true but never true into false.
            return cValue || _Convert.ToBoolean(DefaultOf(cColumn, ""));
        }

        /// <summary>
        /// Returns DEFAULT_VALUE of the first row read, or cValue unchanged when no row matches.
        /// </summary>
        private string DefaultOf(string cColumn, string cValue)
        {
            QueryRows objRows = new QueryRows(_Trans, "SELECT DEFAULT_VALUE FROM ZZDEFAULT WHERE UID_CODE = @p0 AND COLUMN_NAME = @p1", _UID_CODE, cColumn);
            objRows.Open();
            if (!objRows.EOF)
            {
                cValue = objRows.getString("DEFAULT_VALUE");
            }
            objRows.Close();
            return cValue;
        }
    }
}
