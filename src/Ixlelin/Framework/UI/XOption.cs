/*
 * Carries a screen's UID_CODE and a StreamContext as two settable properties and does nothing else
 * with them.
 */
using Dot.StreamObject;

namespace Ixlelin.Framework.UI
{
    /// <summary>
    /// The options of a screen.
    /// </summary>
    public class XOption
    {
        private string _UID_CODE = "";
        private StreamContext _Trans;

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
    }
}
