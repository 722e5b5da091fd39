using System;
using System.Configuration;
using System.Text;
using System.Web;

namespace Ixlelin.Framework.Util
{
    public class ZZGeneral
    {
        public static string Base64Encoder(string cText)
        {
            return Convert.ToBase64String(Encoding.UTF8.GetBytes(cText));
        }

        internal static string Base64Decoder(string cText)
        {
            return Encoding.UTF8.GetString(Convert.FromBase64String(cText));
        }

        /// <summary>
        /// The current request's value of a field or query string name, or "".
        /// </summary>
        public static string XRequest(string cName)
        {
            return HttpContext.Current.Request[cName] ?? "";
        }

        /// <summary>
        /// The name of the connection string of the database (appSetting DbName).
        /// </summary>
        public static string DbName()
        {
            return ConfigurationManager.AppSettings["DbName"];
        }
    }
}
