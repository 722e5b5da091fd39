/*
 * Base class for mapped entities, holding only the Verified flag, plus static reflection helpers.
 * Columns gathers the public instance properties that carry AttributeMapping. ColumnList and
 * TableOf build on Columns, and StreamContext uses all three. StreamContext selects ColumnList and
 * later fills properties by walking Columns again, pairing row values with properties by position.
 */
using System;
using System.Collections.Generic;
using System.Reflection;

namespace Dot.StreamObject
{
    /// <summary>
    /// Base of every entity: its table and columns come from its properties' AttributeMapping.
    /// </summary>
    public class EntityObject
    {
        private bool _Verified = false;

        /// <summary>
        /// True once it was read from, or saved to, the database.
        /// </summary>
        public bool Verified
        {
            get { return _Verified; }
            set { _Verified = value; }
        }

        internal static string TableOf(Type objType)
        {
            // The table is the TableName of the first mapped property. A type with no mapped
            // property makes the index throw here.
            return Columns(objType)[0].Value.TableName;
        }

        internal static string ColumnList(Type objType)
        {
            List<string> lcColumns = new List<string>();
            foreach (var objColumn in Columns(objType))
            {
                lcColumns.Add(Condition.Column(objColumn.Value.ColumnName));
            }
            return string.Join(", ", lcColumns);
        }

        internal static List<KeyValuePair<PropertyInfo, AttributeMapping>> Columns(Type objType)
        {
            List<KeyValuePair<PropertyInfo, AttributeMapping>> lcColumns = new List<KeyValuePair<PropertyInfo, AttributeMapping>>();
            // Properties without the attribute are skipped. Reflection runs again on every call,
            // because nothing is cached.
            foreach (PropertyInfo objProperty in objType.GetProperties(BindingFlags.Public | BindingFlags.Instance))
            {
                AttributeMapping objMapping = (AttributeMapping)Attribute.GetCustomAttribute(objProperty, typeof(AttributeMapping));
                if (objMapping != null)
                {
                    lcColumns.Add(new KeyValuePair<PropertyInfo, AttributeMapping>(objProperty, objMapping));
                }
            }
            return lcColumns;
        }
    }
}
