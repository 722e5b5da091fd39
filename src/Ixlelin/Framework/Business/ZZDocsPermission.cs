using Dot.StreamObject;

namespace Ixlelin.Framework.Business
{
    /// <summary>
    /// The rights of users on screens: a ZZDOCSPERM row grants a user a right on a screen.
    /// </summary>
    public class ZZDocsPermission
    {
        private string _ZZLiveBlock = "";
        private StreamContext _Trans;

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

        public bool AccessRight(string cUID_CODE, string cLOGON_ID, string cRightCode)
        {
            QueryRows objRows = new QueryRows(_Trans, "SELECT RIGHT_CODE FROM ZZDOCSPERM WHERE UID_CODE = @p0 AND LOGON_ID = @p1 AND RIGHT_CODE = @p2", cUID_CODE, cLOGON_ID, cRightCode);
            objRows.Open();
            bool bRight = !objRows.EOF;
            objRows.Close();
            return bRight;
        }
    }
}
