/*
 * Marks a public property as a mapped table column. EntityObject finds these marks by reflection,
 * and StreamContext builds its SELECT, INSERT, UPDATE and DELETE text from TableName, ColumnName
 * and PrimaryKey. Name falls back to ColumnName whenever it is left empty.
 */
using System;

namespace Dot.StreamObject
{
    [AttributeUsage(AttributeTargets.Property)]
    public class AttributeMapping : Attribute
    {
        /// <summary>
        /// TableName is read from the first mapped property of a type and used as the whole
        /// entity's table.
        /// </summary>
        private string _TableName = "";
        private string _ColumnName = "";
        private string _Name = "";
        private bool _PrimaryKey = false;

        public string TableName
        {
            get { return _TableName; }
            set { _TableName = value; }
        }

        public string ColumnName
        {
            get { return _ColumnName; }
            set { _ColumnName = value; }
        }

        /// <summary>
        /// Name of the column in a result; the ColumnName when not set.
        /// </summary>
        public string Name
        {
            get { return _Name == "" ? _ColumnName : _Name; }
            set { _Name = value; }
        }

        public bool PrimaryKey
        {
            get { return _PrimaryKey; }
            set { _PrimaryKey = value; }
        }
    }
}
