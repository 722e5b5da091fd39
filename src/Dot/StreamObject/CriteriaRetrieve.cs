/*
 * Describes a SELECT for one entity type. The column list and table come from the type's mappings,
 * and the filter comes from a Condition, followed by ORDER BY and a LIMIT.
 * StreamContext.RetrieveEntitys calls ToSql with an empty value list and binds the filled list as
 * the @pN parameters.
 */
using System;
using System.Collections.Generic;

namespace Dot.StreamObject
{
    public class CriteriaRetrieve
    {
        private Type _EntityType;
        private int _Top = 0;
        private Condition _Condition = new Condition();
        private List<string> _OrderBy = new List<string>();

        public CriteriaRetrieve(Type objEntityType)
        {
            _EntityType = objEntityType;
        }

        internal Type EntityType
        {
            get { return _EntityType; }
        }

        /// <summary>
        /// Rows at most; 0 = all.
        /// </summary>
        public int Top
        {
            get { return _Top; }
            set { _Top = value; }
        }

        public Condition NewCondition()
        {
            // The new condition replaces the old one, so terms added to a condition from an
            // earlier call are dropped.
            _Condition = new Condition();
            return _Condition;
        }

        public void OrderBy(string cColumn, bool bAscending)
        {
            // The column is quoted when it is added and kept in call order, so the first call is
            // the primary sort.
            _OrderBy.Add(Condition.Column(cColumn) + (bAscending ? " ASC" : " DESC"));
        }

        internal string ToSql(List<object> objValues)
        {
            string lcSql = "SELECT " + EntityObject.ColumnList(_EntityType) + " FROM " + Condition.Column(EntityObject.TableOf(_EntityType));
            string lcWhere = _Condition.ToSql(objValues);
            if (lcWhere != "")
            {
                lcSql += " WHERE " + lcWhere;
            }
            if (_OrderBy.Count > 0)
            {
                lcSql += " ORDER BY " + string.Join(", ", _OrderBy);
            }
            if (_Top > 0)
            {
                // LIMIT comes last in the text. A Top of 0 or below adds no LIMIT.
                lcSql += " LIMIT " + _Top;
            }
            return lcSql;
        }
    }
}
