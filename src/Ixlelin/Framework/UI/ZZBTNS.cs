/*
 * Loads the toolbar buttons of one or more button sets from ZZBTNS into a WebBTNS for Window.
 * Process builds one parameterised query from the ';'-separated BTNS_CODE and filters by
 * BTN_CLASS_CODE when one is set. It orders the buttons by ORDINAL, then drops buttons that need
 * verification unless the data is verified.
 */
using System.Collections.Generic;
using Dot.StreamObject;
using Ixlelin.Framework.Util;

namespace Ixlelin.Framework.UI
{
    /// <summary>
    /// The buttons of the sets in BTNS_CODE (a ';' list) from ZZBTNS, of BTN_CLASS_CODE when it is set;
    /// a button that needs a verified memo only when DATA_STATUS_CODE is Verified. BTNS is null when there is none.
    /// </summary>
    public class ZZBTNS
    {
        private string _BTNS_CODE = "";
        private string _UID_CODE = "";
        private string _BTN_CLASS_CODE = "";
        private StreamContext _Trans;
        private string _DATA_STATUS_CODE = "";
        private string _VIEW_STAGEU_CODE = "";
        private WebBTNS _BTNS;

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

        public string BTN_CLASS_CODE
        {
            get { return _BTN_CLASS_CODE; }
            set { _BTN_CLASS_CODE = value; }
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

        public string VIEW_STAGEU_CODE
        {
            get { return _VIEW_STAGEU_CODE; }
            set { _VIEW_STAGEU_CODE = value; }
        }

        public WebBTNS BTNS
        {
            get { return _BTNS; }
        }

        public void Process()
        {
            List<object> lcValues = new List<object>();
            List<string> lcCodes = new List<string>();
            // Empty entries are skipped, so "A;;B" gives values A and B, bound as @p0 and @p1.
            foreach (string lcCode in _BTNS_CODE.Split(';'))
            {
                if (lcCode != "")
                {
                    lcValues.Add(lcCode);
                    lcCodes.Add("@p" + (lcValues.Count - 1));
                }
            }
            string lcSql = "SELECT BTN_CODE, LABEL_ID, EVENT_ARGS, EVENT_STATUS, VIEW_STATUS, NEED_VERIFIED FROM ZZBTNS WHERE BTNS_CODE IN (" + string.Join(", ", lcCodes) + ")";
            if (_BTN_CLASS_CODE != "")
            {
                lcValues.Add(_BTN_CLASS_CODE);
                // The class code takes the next parameter number; with two set codes it is @p2.
                lcSql += " AND BTN_CLASS_CODE = @p" + (lcValues.Count - 1);
            }
            // With no set codes no query runs, since an empty IN list is not valid SQL, and the
            // button list stays empty.
            List<VContexts> lcButtons = lcCodes.Count == 0 ? new List<VContexts>() : VContexts.Rows(_Trans, lcSql + " ORDER BY ORDINAL", lcValues.ToArray());
            // The check is exact: any DATA_STATUS_CODE other than "Verified", including empty,
            // removes buttons flagged NEED_VERIFIED.
            lcButtons.RemoveAll(objButton => objButton.getBoolean("NEED_VERIFIED") && _DATA_STATUS_CODE != "Verified");
            // BTNS is reset first, so a repeated Process with no surviving buttons leaves it null
            // rather than holding the previous set.
            _BTNS = null;
            if (lcButtons.Count > 0)
            {
                _BTNS = new WebBTNS();
                _BTNS.Buttons = lcButtons;
            }
        }
    }
}
