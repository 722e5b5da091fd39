/*
 * Assembles a query from a stored SELECT. The constructor reads the column list into
 * AttributeMappings, AddXWhereClause and AddCondition collect terms, and Make joins the terms with
 * AND after the SELECT and appends LIMIT. Condition values go into Values as parameters, while
 * LIKE text is written into the statement itself. SQLStatement stays "" until Make is called.
 */
using System;
using System.Collections.Generic;
using Dot.StreamObject;

namespace Ixlelin.Framework.Business
{
    /// <summary>
    /// A stored SELECT (SELECT TABLE.COLUMN, ... FROM ...) with the where clauses added to it.
    /// </summary>
    public class ZZQLite
    {
        private string _Select;
        private int _Restrict;
        private List<AttributeMapping> _AttributeMappings = new List<AttributeMapping>();
        private List<string> _Where = new List<string>();
        private List<object> _Values = new List<object>();
        private string _SQLStatement = "";

        internal ZZQLite(string cSelect, int iRestrict)
        {
            _Select = cSelect;
            _Restrict = iRestrict;
            // The column list is the text between the first 6 characters and the first " FROM " in
            // any case; without " FROM ", IndexOf gives -1 and Substring throws.
            int iFrom = cSelect.IndexOf(" FROM ", StringComparison.OrdinalIgnoreCase);
            foreach (string lcColumn in cSelect.Substring(6, iFrom - 6).Split(','))
            {
                // "SELECT A.X, B.Y, Z FROM A" gives (A, X), (B, Y) and ("", Z); with more than one
                // dot, the first part is the table and the last is the column.
                string[] lcParts = lcColumn.Trim().Split('.');
                AttributeMapping objAttribute = new AttributeMapping();
                objAttribute.TableName = lcParts.Length > 1 ? lcParts[0] : "";
                objAttribute.ColumnName = lcParts[lcParts.Length - 1];
                _AttributeMappings.Add(objAttribute);
            }
        }

        public List<AttributeMapping> AttributeMappings
        {
            get { return _AttributeMappings; }
        }

        public string SQLStatement
        {
            get { return _SQLStatement; }
        }

        /// <summary>
        /// column LIKE '%data%'; with mode ZZLOOKUP_ANY_COLUMN, the ';' list of columns ORed. Nothing when columns or data are empty.
        /// </summary>
        public void AddXWhereClause(string cMode, string cColumns, string cData)
        {
            if (string.IsNullOrEmpty(cColumns) || string.IsNullOrEmpty(cData))
            {
                return;
            }
            // Single quotes in the data are doubled so the pattern stays one SQL literal: data
            // O'Neil gives LIKE '%O''Neil%'.
            string lcLike = " LIKE '" + ("%" + cData + "%").Replace("'", "''") + "'";
            if (cMode == "ZZLOOKUP_ANY_COLUMN")
            {
                List<string> lcTerms = new List<string>();
                foreach (string lcColumn in cColumns.Split(';'))
                {
                    if (lcColumn.Trim() != "")
                    {
                        lcTerms.Add(Condition.Column(lcColumn) + lcLike);
                    }
                }
                if (lcTerms.Count > 0)
                {
                    _Where.Add("(" + string.Join(" OR ", lcTerms) + ")");
                }
            }
            else
            {
                // In any other mode, cColumns is taken as a single column name, even if it holds
                // semicolons.
                _Where.Add(Condition.Column(cColumns) + lcLike);
            }
        }

        /// <summary>
        /// The terms of a condition, its values as parameters (Values).
        /// </summary>
        internal void AddCondition(Condition objCondition)
        {
            string lcWhere = objCondition.ToSql(_Values);
            if (lcWhere != "")
            {
                _Where.Add(lcWhere);
            }
        }

        internal object[] Values
        {
            get { return _Values.ToArray(); }
        }

        public void Make()
        {
            // Starting again from _Select on each call keeps repeated calls from stacking WHERE or
            // LIMIT.
            _SQLStatement = _Select;
            if (_Where.Count > 0)
            {
                _SQLStatement += " WHERE " + string.Join(" AND ", _Where);
            }
            if (_Restrict > 0)
            {
                _SQLStatement += " LIMIT " + _Restrict;
            }
        }
    }
}
