// Stand-in for Ixlelin's sign-in service, which is not rebuilt here: a live block (the ZZLiveBlock
// value on the address) is looked up in table ZZLIVEBLOCK for its user and language. An unknown
// block gives an empty set, so no user and no rights.
using System.Collections.Generic;
using Dot.StreamObject;
using Ixlelin.Framework.Util;

namespace Ixlelin.Framework
{
    public class XLiveManagement
    {
        private static XLiveManagement _Instance = new XLiveManagement();
        private string _DbName = "";

        public static XLiveManagement getInstance()
        {
            return _Instance;
        }

        public string DbName
        {
            get { return _DbName; }
            set { _DbName = value; }
        }

        /// <summary>
        /// LOGON_ID and LOGON_LANG of a live block.
        /// </summary>
        public VContexts this[string cLiveBlock]
        {
            get
            {
                StreamContext objTrans = new StreamContext(_DbName);
                List<VContexts> lcRows = VContexts.Rows(objTrans, "SELECT LOGON_ID, LOGON_LANG FROM ZZLIVEBLOCK WHERE LIVE_BLOCK = @p0", cLiveBlock);
                objTrans.Close();
                return lcRows.Count > 0 ? lcRows[0] : new VContexts();
            }
        }
    }
}
