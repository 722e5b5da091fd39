/*
 * Loads a screen's tabs. Create replaces Panels with a new WebPanels whose Tabs are the TAB_CODE
 * and LABEL_ID rows of ZZTAB for UID_CODE, in ORDINAL order. Trans and UID_CODE must be set before
 * Create.
 */
using Dot.StreamObject;
using Ixlelin.Framework.Util;

namespace Ixlelin.Framework.UI
{
    /// <summary>
    /// The tabs of a screen (ZZTAB).
    /// </summary>
    public class dbTab
    {
        private string _UID_CODE = "";
        private StreamContext _Trans;
        private WebPanels _Panels = new WebPanels();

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

        public WebPanels Panels
        {
            get { return _Panels; }
        }

        public void Create()
        {
            _Panels = new WebPanels();
            // Each row becomes a VContexts read by column name, ignoring case, so TAB_CODE and
            // LABEL_ID come back by name.
            _Panels.Tabs = VContexts.Rows(_Trans, "SELECT TAB_CODE, LABEL_ID FROM ZZTAB WHERE UID_CODE = @p0 ORDER BY ORDINAL", _UID_CODE);
        }
    }
}
