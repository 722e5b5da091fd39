/*
 * Builds the WHERE part of a query. Each term is stored as a column, an operator and a value.
 * ToSql renders the terms as parameterized SQL, naming each placeholder @pN after the value's
 * index in a list that the caller passes in. Child conditions made by NewCondition render
 * recursively into one ORed group. Column quotes identifiers, and CriteriaRetrieve, EntityObject
 * and StreamContext also use it to write table and column names.
 */
using System.Collections.Generic;

namespace Dot.StreamObject
{
    /// <summary>
    /// Terms of a WHERE clause: its own terms are ANDed; its children are ORed together and that group is ANDed with them.
    /// </summary>
    public class Condition
    {
        /// <summary>
        /// Add appends to all three lists together, so index i across them always describes one
        /// term.
        /// </summary>
        private List<string> _Columns = new List<string>();
        private List<string> _Operators = new List<string>();
        private List<object> _Values = new List<object>();
        private List<Condition> _Children = new List<Condition>();

        public void Equals(string cColumn, object cValue)
        {
            Add(cColumn, "=", cValue);
        }

        public void GreaterThan(string cColumn, object cValue)
        {
            Add(cColumn, ">", cValue);
        }

        public void LessThan(string cColumn, object cValue)
        {
            Add(cColumn, "<", cValue);
        }

        /// <summary>
        /// column LIKE '%data%'; nothing when the column is empty.
        /// </summary>
        public void Expression(string cColumn, string cData)
        {
            // A null or empty column adds no term. cData is not checked; a null cData concatenates
            // as empty and gives '%%'.
            if (cColumn == null || cColumn == "")
            {
                return;
            }
            Add(cColumn, "LIKE", "%" + cData + "%");
        }

        public Condition NewCondition()
        {
            Condition objCondition = new Condition();
            // The child is kept before it is returned, so terms the caller adds to it later still
            // appear in this condition's SQL.
            _Children.Add(objCondition);
            return objCondition;
        }

        private void Add(string cColumn, string cOperator, object cValue)
        {
            _Columns.Add(cColumn);
            _Operators.Add(cOperator);
            _Values.Add(cValue);
        }

        internal string ToSql(List<object> objValues)
        {
            List<string> lcTerms = new List<string>();
            for (int i = 0; i < _Columns.Count; i++)
            {
                objValues.Add(_Values[i]);
                lcTerms.Add(Column(_Columns[i]) + " " + _Operators[i] + " @p" + (objValues.Count - 1));
            }
            List<string> lcChildren = new List<string>();
            foreach (Condition objChild in _Children)
            {
                string lcChild = objChild.ToSql(objValues);
                // Children with no terms are dropped, so no empty parentheses appear. With no
                // terms and no children the result is an empty string, and CriteriaRetrieve then
                // writes no WHERE.
                if (lcChild != "")
                {
                    lcChildren.Add("(" + lcChild + ")");
                }
            }
            if (lcChildren.Count > 0)
            {
                lcTerms.Add("(" + string.Join(" OR ", lcChildren) + ")");
            }
            return string.Join(" AND ", lcTerms);
        }

        /// <summary>
        /// A column name, such as APM_NO or APMHDTM.APM_NO, as a quoted SQL identifier.
        /// </summary>
        internal static string Column(string cName)
        {
            // The whole name is trimmed, then split on dots. Each part is wrapped in double quotes
            // with any inner quote doubled. Example: APMHDTM.APM_NO becomes "APMHDTM"."APM_NO". A
            // null name throws.
            List<string> lcParts = new List<string>();
            foreach (string lcPart in cName.Trim().Split('.'))
            {
                lcParts.Add("\"" + lcPart.Replace("\"", "\"\"") + "\"");
            }
            return string.Join(".", lcParts);
        }
    }
}
