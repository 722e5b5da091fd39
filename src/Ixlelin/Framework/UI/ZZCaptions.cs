/*
 * Caches every caption row from ZZCAPTION under the key "UID_CODE|LABEL_ID". Labels are resolved
 * screen-specific first, then common, then as the literal label.
 */
using System.Collections.Generic;
using Dot.StreamObject;
using Ixlelin.Framework.Util;

namespace Ixlelin.Framework.UI
{
    /// <summary>
    /// The captions of labels and message codes (ZZCAPTION): a screen's own, else the common one (UID_CODE ''), else the label itself.
    /// </summary>
    public class ZZCaptions
    {
        private string _DbName = "";
        private Dictionary<string, string> _Captions = new Dictionary<string, string>();

        public string DbName
        {
            get { return _DbName; }
            set { _DbName = value; }
        }

        public void LoadCaption()
        {
            // Reads through its own StreamContext on DbName and closes it after reading, so no
            // caller transaction is involved.
            StreamContext objTrans = new StreamContext(_DbName);
            foreach (VContexts objRow in VContexts.Rows(objTrans, "SELECT UID_CODE, LABEL_ID, CAPTION FROM ZZCAPTION"))
            {
                // Rows with the same key overwrite earlier ones, so the last row read wins.
                _Captions[objRow.getValue("UID_CODE") + "|" + objRow.getValue("LABEL_ID")] = objRow.getValue("CAPTION");
            }
            objTrans.Close();
        }

        public string Caption(string cUID_CODE, string cLabel)
        {
            string lcCaption;
            // Caption("SO", "lbl_Save") tries "SO|lbl_Save", then "|lbl_Save", then returns
            // "lbl_Save". Before LoadCaption runs, every call returns the label itself.
            return _Captions.TryGetValue(cUID_CODE + "|" + cLabel, out lcCaption) ? lcCaption : Caption(cLabel);
        }

        public string Caption(string cLabel)
        {
            string lcCaption;
            return _Captions.TryGetValue("|" + cLabel, out lcCaption) ? lcCaption : cLabel;
        }
    }
}
