/*
 * Keeps panel values in one flat store keyed "UID_CODE.key". Window serializes this store into a
 * hidden field and parses it back on the next post. Nested VContexts are stored in their string
 * form.
 */
using System.Collections.Generic;
using Ixlelin.Framework.Util;

namespace Ixlelin.Framework.UI
{
    /// <summary>
    /// The tabs of a screen and their state, carried from post to post in one hidden field.
    /// </summary>
    public class WebPanels
    {
        private VContexts _Values = new VContexts();
        private List<VContexts> _Tabs = new List<VContexts>();

        public string this[string cUID_CODE, string cKey]
        {
            // With UID_CODE "SO" and key "TAB", the entry key is "SO.TAB".
            get { return _Values.getValue(cUID_CODE + "." + cKey); }
            set { _Values.setValue(cUID_CODE + "." + cKey, value); }
        }

        public void setValue(string cUID_CODE, string cKey, VContexts objValues)
        {
            this[cUID_CODE, cKey] = objValues.ToString();
        }

        public VContexts getVContexts(string cUID_CODE, string cKey)
        {
            return VContexts.Parse(this[cUID_CODE, cKey]);
        }

        /// <summary>
        /// Tabs are not part of Text, so they are not carried between posts and must be set on each
        /// request.
        /// </summary>
        internal List<VContexts> Tabs
        {
            get { return _Tabs; }
            set { _Tabs = value; }
        }

        internal string Text
        {
            get { return _Values.ToString(); }
            set { _Values = VContexts.Parse(value); }
        }
    }
}
