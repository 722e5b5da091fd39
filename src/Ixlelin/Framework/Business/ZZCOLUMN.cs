/*
 * Looks up PK_COLUMN_BIT in table ZZCOLUMN for one table and column pair. It runs a parameterized
 * QueryRows on the assigned Trans and keeps the answer for PK_COLUMN_BIT to return.
 */
using Dot.StreamObject;

namespace Ixlelin.Framework.Business
{
    /// <summary>
    /// A column's row of ZZCOLUMN: whether it is a key column of its table.
    /// </summary>
    public class ZZCOLUMN
    {
        private StreamContext _Trans;
        private bool _PK_COLUMN_BIT = false;

        public StreamContext Trans
        {
            get { return _Trans; }
            set { _Trans = value; }
        }

        public bool PK_COLUMN_BIT
        {
            get { return _PK_COLUMN_BIT; }
        }

        public void getDefault(string cTableName, string cColumnName)
        {
            QueryRows objRows = new QueryRows(_Trans, "SELECT PK_COLUMN_BIT FROM ZZCOLUMN WHERE TABLE_NAME = @p0 AND COLUMN_NAME = @p1", cTableName, cColumnName);
            objRows.Open();
            // No matching row, or NULL, gives false. Otherwise the value is read as a decimal, so
            // any nonzero number or a true bool gives true.
            _PK_COLUMN_BIT = !objRows.EOF && objRows.getDecimal("PK_COLUMN_BIT") != 0;
            objRows.Close();
        }
    }
}
