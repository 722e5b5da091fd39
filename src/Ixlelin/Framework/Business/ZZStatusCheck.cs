/*
 * Tells whether an activity is allowed in a status. A ZZSTATUSCHECK row for the status type,
 * status code and activity refuses it, and that row's MESSAGE_CODE is kept in Caption.
 */
using Dot.StreamObject;

namespace Ixlelin.Framework.Business
{
    /// <summary>
    /// A ZZSTATUSCHECK row refuses an action in a status; Caption is then its message code.
    /// </summary>
    public class ZZStatusCheck
    {
        private StreamContext _Trans;
        private string _Caption = "";

        public StreamContext Trans
        {
            get { return _Trans; }
            set { _Trans = value; }
        }

        public string Caption
        {
            get { return _Caption; }
        }

        public bool Validate(string cStatusType, string cStatusCode, string cATVT_CODE)
        {
            QueryRows objRows = new QueryRows(_Trans, "SELECT MESSAGE_CODE FROM ZZSTATUSCHECK WHERE STATUS_TYPE = @p0 AND STATUS_CODE = @p1 AND ATVT_CODE = @p2", cStatusType, cStatusCode, cATVT_CODE);
            objRows.Open();
            // No row means allowed; Caption is only written on refusal, so after a passing call it
            // still holds an earlier refusal's code.
            bool bValid = objRows.EOF;
            if (!bValid)
            {
                _Caption = objRows.getString("MESSAGE_CODE");
            }
            objRows.Close();
            return bValid;
        }
    }
}
