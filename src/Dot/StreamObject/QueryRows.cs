/*
 * Runs a SQL query on a StreamContext and walks its rows as a forward-only cursor held fully in
 * memory. Open reads every row (up to Top) and the column names in one pass. Callers then test
 * EOF, read the current row by position or by name, call MoveNext, and finally Close. Values given
 * to the internal constructor are bound by StreamContext as @p0, @p1 and so on, in order.
 */
using System;
using System.Collections.Generic;

namespace Dot.StreamObject
{
    /// <summary>
    /// The rows of a SQL query, read one at a time.
    /// </summary>
    public class QueryRows
    {
        private StreamContext _Trans;
        private string _CommandText = "";
        private int _Top = 0;
        private object[] _Values;
        private List<string> _Names = new List<string>();
        private List<object[]> _Rows = new List<object[]>();
        private int _Index = 0;

        public QueryRows(StreamContext objTrans)
        {
            _Trans = objTrans;
        }

        internal QueryRows(StreamContext objTrans, string cCommandText, params object[] objValues)
        {
            _Trans = objTrans;
            _CommandText = cCommandText;
            _Values = objValues;
        }

        public string CommandText
        {
            get { return _CommandText; }
            set { _CommandText = value; }
        }

        /// <summary>
        /// Rows at most; 0 = all.
        /// </summary>
        public int Top
        {
            get { return _Top; }
            set { _Top = value; }
        }

        public void Open()
        {
            // Select appends names rather than replacing them, so the list is cleared to drop
            // names left from an earlier Open.
            _Names.Clear();
            _Rows = _Trans.Select(_CommandText, _Values, _Top, _Names);
            _Index = 0;
        }

        public bool EOF
        {
            get { return _Index >= _Rows.Count; }
        }

        public void MoveNext()
        {
            _Index++;
        }

        public void Close()
        {
            // Only the buffered rows are released; the connection stays with the StreamContext.
            _Rows.Clear();
        }

        /// <summary>
        /// The current row's value of a column by its place; null for NULL.
        /// </summary>
        public object this[int iColumn]
        {
            // Reading before Open, or once EOF is true, throws from the list index.
            get { return _Rows[_Index][iColumn] is DBNull ? null : _Rows[_Index][iColumn]; }
        }

        internal List<string> Names
        {
            get { return _Names; }
        }

        internal object this[string cColumn]
        {
            // Names match without regard to case. An unknown name gives index -1, and the row
            // indexer then throws.
            get { return this[_Names.FindIndex(lcName => string.Equals(lcName, cColumn, StringComparison.OrdinalIgnoreCase))]; }
        }

        /// <summary>
        /// The current row's value of a column as a decimal; null gives 0.
        /// </summary>
        public decimal getDecimal(string cColumn)
        {
            object cValue = this[cColumn];
            // A non-null value goes through FromDb, so an integer, bool or numeric string in the
            // column converts to decimal.
            return cValue == null ? 0 : (decimal)StreamContext.FromDb(cValue, typeof(decimal));
        }

        internal string getString(string cColumn)
        {
            object cValue = this[cColumn];
            // The invariant culture keeps number and date text the same whatever the machine's
            // locale.
            return cValue == null ? "" : Convert.ToString(cValue, System.Globalization.CultureInfo.InvariantCulture);
        }
    }
}
