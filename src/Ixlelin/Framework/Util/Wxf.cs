/*
 * Collects a grid's column declarations and rows, each row paired by index with its PK_DATA key.
 * Callers run XDeclareStart, XDeclare for each column, then XDeclareFinal; then, for each row,
 * AddNew, set the cells through the indexer, set PK_DATA, and Update. After that, Rows[i] and
 * Keys[i] belong to the same row.
 */
using System;
using System.Collections.Generic;
using Dot.StreamObject;

namespace Ixlelin.Framework.Util
{
    /// <summary>
    /// The rows of a query for a grid, each with its key (PK_DATA).
    /// </summary>
    public class Wxf
    {
        private List<AttributeMapping> _Columns = new List<AttributeMapping>();
        private List<Dictionary<string, object>> _Rows = new List<Dictionary<string, object>>();
        private List<string> _Keys = new List<string>();
        private Dictionary<string, object> _Row;
        private string _PK_DATA = "";

        public void XDeclareStart()
        {
            // Clearing all three lists lets one Wxf hold a new result.
            _Columns.Clear();
            _Rows.Clear();
            _Keys.Clear();
        }

        public void XDeclare(AttributeMapping objAttribute)
        {
            _Columns.Add(objAttribute);
        }

        public void XDeclareFinal()
        {
        }

        public void AddNew()
        {
            _Row = new Dictionary<string, object>(StringComparer.OrdinalIgnoreCase);
            _PK_DATA = "";
        }

        public object this[string cName]
        {
            // Reading a cell not set since AddNew throws KeyNotFoundException; names ignore case.
            get { return _Row[cName]; }
            set { _Row[cName] = value; }
        }

        public string PK_DATA
        {
            get { return _PK_DATA; }
            set { _PK_DATA = value; }
        }

        /// <summary>
        /// Keeps the new row.
        /// </summary>
        public void Update()
        {
            // The same dictionary is stored, so a cell set after Update still changes the stored
            // row until the next AddNew.
            _Rows.Add(_Row);
            _Keys.Add(_PK_DATA);
        }

        public List<AttributeMapping> Columns
        {
            get { return _Columns; }
        }

        public List<Dictionary<string, object>> Rows
        {
            get { return _Rows; }
        }

        public List<string> Keys
        {
            get { return _Keys; }
        }
    }
}
