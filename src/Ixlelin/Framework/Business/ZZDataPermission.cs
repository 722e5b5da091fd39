/*
 * Reads a user's ZZDATAPERM row for one table through VContexts on the assigned Trans, matched by
 * ZZLOGON_ID and TABLE_NAME, so all three must be set first. DataAccessRight stores that row in
 * ACCESS_AUTH. The access, update and delete condition methods query the row again on each call
 * and add equality terms to the caller's Condition, which then filters ZSECURITY_CODE columns of
 * that table.
 */
using System.Collections.Generic;
using Dot.StreamObject;
using Ixlelin.Framework.Util;

namespace Ixlelin.Framework.Business
{
    /// <summary>
    /// The security codes of a user for a table (ZZDATAPERM): rows of that table are the user's when their
    /// ZSECURITY_CODEn match each code the user has.
    /// </summary>
    public class ZZDataPermission
    {
        private string _ZZLiveBlock = "";
        private StreamContext _Trans;
        private string _TABLE_NAME = "";
        private string _ZZLOGON_ID = "";
        /// <summary>
        /// Starts as a new VContexts, so ACCESS_AUTH is not null before DataAccessRight runs.
        /// </summary>
        private VContexts _ACCESS_AUTH = new VContexts();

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

        public string TABLE_NAME
        {
            get { return _TABLE_NAME; }
            set { _TABLE_NAME = value; }
        }

        public string ZZLOGON_ID
        {
            get { return _ZZLOGON_ID; }
            set { _ZZLOGON_ID = value; }
        }

        /// <summary>
        /// SECURITY_CODE1..6 and SECURITY_RIGHT of the user for TABLE_NAME, as DataAccessRight loaded them.
        /// </summary>
        public VContexts ACCESS_AUTH
        {
            get { return _ACCESS_AUTH; }
        }

        public void DataAccessRight()
        {
            // Each call runs the query again and replaces the stored row.
            _ACCESS_AUTH = UserRow();
        }

        public void AccessCondition(Condition objCondition)
        {
            // Access, update and delete all add the same terms; only their names differ.
            AddCondition(objCondition);
        }

        public void UpdateCondition(Condition objCondition)
        {
            AddCondition(objCondition);
        }

        public void DeleteCondition(Condition objCondition)
        {
            AddCondition(objCondition);
        }

        private void AddCondition(Condition objCondition)
        {
            VContexts objRow = UserRow();
            // Codes 1 to 6 are checked in turn. Each non-empty SECURITY_CODEi adds ZSECURITY_CODEi
            // = value to the condition's own ANDed terms, and an empty code puts no limit on that
            // column. Example: codes X, empty and Y give ZSECURITY_CODE1 = X AND ZSECURITY_CODE3 =
            // Y.
            for (int i = 1; i <= 6; i++)
            {
                if (objRow.getValue("SECURITY_CODE" + i) != "")
                {
                    objCondition.Equals("ZSECURITY_CODE" + i, objRow.getValue("SECURITY_CODE" + i));
                }
            }
        }

        private VContexts UserRow()
        {
            List<VContexts> lcRows = VContexts.Rows(_Trans, "SELECT SECURITY_CODE1, SECURITY_CODE2, SECURITY_CODE3, SECURITY_CODE4, SECURITY_CODE5, SECURITY_CODE6, SECURITY_RIGHT FROM ZZDATAPERM WHERE LOGON_ID = @p0 AND TABLE_NAME = @p1", _ZZLOGON_ID, _TABLE_NAME);
            // Only the first returned row is used; with no row, a new VContexts is returned
            // instead of null.
            return lcRows.Count > 0 ? lcRows[0] : new VContexts();
        }
    }
}
