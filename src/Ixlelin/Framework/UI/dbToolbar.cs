/*
 * Builds a screen's toolbar buttons by handing BTNS_CODE, UID_CODE, Trans and DATA_STATUS_CODE to
 * a ZZBTNS and running its Process; the button set it yields is kept in XWebBTNS. The properties
 * only hold values, so those four must be set before Process. Until Process runs, XWebBTNS is an
 * empty WebBTNS.
 */
using Dot.StreamObject;

namespace Ixlelin.Framework.UI
{
    /// <summary>
    /// The toolbar of a screen: the buttons of the sets in BTNS_CODE.
    /// </summary>
    public class dbToolbar
    {
        private string _BTNS_CODE = "";
        private string _UID_CODE = "";
        private StreamContext _Trans;
        private string _DATA_STATUS_CODE = "";
        private string _ODTP_STATUS_CODE = "";
        private WebBTNS _XWebBTNS = new WebBTNS();

        public string BTNS_CODE
        {
            get { return _BTNS_CODE; }
            set { _BTNS_CODE = value; }
        }

        public string UID_CODE
        {
            get { return _UID_CODE; }
            set { _UID_CODE = value; }
        }

        public StreamContext Trans
        {
            get { return _Trans; }
            set { _Trans = value; }
        }

        public string DATA_STATUS_CODE
        {
            get { return _DATA_STATUS_CODE; }
            set { _DATA_STATUS_CODE = value; }
        }

        public string ODTP_STATUS_CODE
        {
            get { return _ODTP_STATUS_CODE; }
            set { _ODTP_STATUS_CODE = value; }
        }

        public WebBTNS XWebBTNS
        {
            get { return _XWebBTNS; }
        }

        public void Process()
        {
            ZZBTNS objZZBTNS = new ZZBTNS();
            objZZBTNS.BTNS_CODE = _BTNS_CODE;
            objZZBTNS.UID_CODE = _UID_CODE;
            objZZBTNS.Trans = _Trans;
            objZZBTNS.DATA_STATUS_CODE = _DATA_STATUS_CODE;
            objZZBTNS.Process();
            // A null BTNS becomes an empty WebBTNS, so XWebBTNS is not null after Process.
            _XWebBTNS = objZZBTNS.BTNS ?? new WebBTNS();
        }
    }
}
