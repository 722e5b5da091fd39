/*
 * Loads a stored SELECT by its USQL_CODE from ZZUSQL through Trans and wraps it in a new ZZQLite,
 * passing Restrict along as its row limit. Restrict must therefore be set before Process. Changing
 * it later does not touch an oZZQLite already built, and oZZQLite stays null until a Process call
 * succeeds.
 */
using Dot.StreamObject;
using Ixlelin.Framework.Util;

namespace Ixlelin.Framework.Business
{
    /// <summary>
    /// Reads a stored SELECT (ZZUSQL) into a ZZQLite.
    /// </summary>
    public class ZZSQLStatement
    {
        private StreamContext _Trans;
        private string _UID_CODE = "";
        private string _ZZLiveBlock = "";
        private int _Restrict = 0;
        private ZZQLite _oZZQLite;

        public StreamContext Trans
        {
            get { return _Trans; }
            set { _Trans = value; }
        }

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

        /// <summary>
        /// Rows at most (SQL LIMIT); 0 = all.
        /// </summary>
        public int Restrict
        {
            get { return _Restrict; }
            set { _Restrict = value; }
        }

        public ZZQLite oZZQLite
        {
            get { return _oZZQLite; }
        }

        public void Process(string cUSQL_CODE)
        {
            QueryRows objRows = new QueryRows(_Trans, "SELECT SQL_STATEMENT FROM ZZUSQL WHERE USQL_CODE = @p0", cUSQL_CODE);
            objRows.Open();
            // The finally closes the rows both when the code is missing and LogisticException is
            // thrown, and when the ZZQLite constructor throws on a statement without " FROM ".
            try
            {
                if (objRows.EOF)
                {
                    throw new LogisticException("USQL_CODE", "DataNotFd", cUSQL_CODE);
                }
                _oZZQLite = new ZZQLite(objRows.getString("SQL_STATEMENT"), _Restrict);
            }
            finally
            {
                objRows.Close();
            }
        }
    }
}
