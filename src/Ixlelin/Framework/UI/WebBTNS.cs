using System.Collections.Generic;
using Ixlelin.Framework.Util;

namespace Ixlelin.Framework.UI
{
    /// <summary>
    /// Toolbar buttons: rows of ZZBTNS (BTN_CODE, LABEL_ID, EVENT_ARGS, EVENT_STATUS, VIEW_STATUS).
    /// </summary>
    public class WebBTNS
    {
        private List<VContexts> _Buttons = new List<VContexts>();

        internal List<VContexts> Buttons
        {
            get { return _Buttons; }
            set { _Buttons = value; }
        }
    }
}
