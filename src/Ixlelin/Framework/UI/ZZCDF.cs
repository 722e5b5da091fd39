/*
 * Reads the custom field definitions of one screen from ZZCDF into a list of rows ordered by
 * ORDINAL.
 */
using System.Collections.Generic;
using Dot.StreamObject;
using Ixlelin.Framework.Util;

namespace Ixlelin.Framework.UI
{
    /// <summary>
    /// The custom fields of a screen (ZZCDF).
    /// </summary>
    public class ZZCDF
    {
        private string _UID_CODE = "";
        private StreamContext _Trans;
        private List<VContexts> _ZZCDFS = new List<VContexts>();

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

        public List<VContexts> ZZCDFS
        {
            get { return _ZZCDFS; }
        }

        public void Process()
        {
            // Each call replaces the list, and the list is empty until Process runs. UID_CODE is
            // bound as a parameter, and UID_CODE and Trans must be set first.
            _ZZCDFS = VContexts.Rows(_Trans, "SELECT CDF_CODE, CDF_TP_CODE, CDF_LENGTH, DECIMAL_POINT, STATUS_CODE, COLUMN_NULLABLE, LABEL_ID, CDF_NAME01, ORDINAL FROM ZZCDF WHERE UID_CODE = @p0 ORDER BY ORDINAL", _UID_CODE);
        }
    }
}
