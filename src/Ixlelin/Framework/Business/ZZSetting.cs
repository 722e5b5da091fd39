/*
 * Reads a yes/no setting by SETTING_CODE from ZZSETTING through Trans, falling back to the
 * caller's default when no row exists.
 */
using Dot.StreamObject;

namespace Ixlelin.Framework.Business
{
    /// <summary>
    /// The settings of ZZSETTING.
    /// </summary>
    public class ZZSetting
    {
        private string _ZZLOGON_ID = "";
        private StreamContext _Trans;

        public string ZZLOGON_ID
        {
            get { return _ZZLOGON_ID; }
            set { _ZZLOGON_ID = value; }
        }

        public StreamContext Trans
        {
            get { return _Trans; }
            set { _Trans = value; }
        }

        /// <summary>
        /// True when the setting's value, else the default, is YES.
        /// </summary>
        public bool getBoolean(string cSettingCode, string cDefault)
        {
            string cValue = cDefault;
            QueryRows objRows = new QueryRows(_Trans, "SELECT SETTING_VALUE FROM ZZSETTING WHERE SETTING_CODE = @p0", cSettingCode);
            objRows.Open();
            if (!objRows.EOF)
            {
                cValue = objRows.getString("SETTING_VALUE");
            }
            objRows.Close();
            // Any case of YES counts, so "yes" and "Yes" give true and every other text gives
            // false; with no row, a null cDefault throws here.
            return cValue.ToUpperInvariant() == "YES";
        }
    }
}
