using Dot.StreamObject;
using Ixlelin.Framework.Util;

namespace Ixlelin.Framework.UI
{
    /// <summary>
    /// The fields of a screen that depend on another field (ZZDEPEND).
    /// </summary>
    public class XDepend
    {
        private string _UID_CODE = "";
        private StreamContext _Trans;
        private VContexts _Depends = new VContexts();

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

        /// <summary>
        /// Field name -> the field it depends on.
        /// </summary>
        public VContexts Depends
        {
            get { return _Depends; }
        }

        public void Process()
        {
            foreach (VContexts objRow in VContexts.Rows(_Trans, "SELECT FIELD_NAME, DEPEND_FIELD FROM ZZDEPEND WHERE UID_CODE = @p0", _UID_CODE))
            {
                _Depends.setValue(objRow.getValue("FIELD_NAME"), objRow.getValue("DEPEND_FIELD"));
            }
        }
    }
}
