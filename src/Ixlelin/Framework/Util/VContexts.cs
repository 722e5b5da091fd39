/*
 * A string dictionary with keys that ignore case and typed reads, used as the row type of queries
 * and as a bag of values that can be turned into text. A missing key reads as "", so getInteger
 * gives 0 and getBoolean false. ToString and Parse go together: each pair becomes base64 of
 * key=value, the pieces are joined by '|', and Parse hands that text to Spliter with decoding on.
 */
using System;
using System.Collections.Generic;
using Dot.StreamObject;

namespace Ixlelin.Framework.Util
{
    /// <summary>
    /// A set of named string values.
    /// </summary>
    public class VContexts
    {
        private Dictionary<string, string> _Values = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);

        public string getValue(string cKey)
        {
            string cValue;
            return _Values.TryGetValue(cKey, out cValue) ? cValue : "";
        }

        public int getInteger(string cKey)
        {
            int iValue;
            return int.TryParse(getValue(cKey), out iValue) ? iValue : 0;
        }

        public bool getBoolean(string cKey)
        {
            string cValue = getValue(cKey);
            // Only "1" is exact; "true" and "yes" match in any case. XConvert.ToBoolean takes "on"
            // instead of "yes".
            return cValue == "1" || string.Equals(cValue, "true", StringComparison.OrdinalIgnoreCase) || string.Equals(cValue, "YES", StringComparison.OrdinalIgnoreCase);
        }

        public void setValue(string cKey, string cValue)
        {
            // Null is stored as "", so a set key never reads back as null.
            _Values[cKey] = cValue ?? "";
        }

        /// <summary>
        /// Its text form: base64 pieces of key=value joined by '|', as Spliter reads them.
        /// </summary>
        public override string ToString()
        {
            List<string> lcPieces = new List<string>();
            foreach (KeyValuePair<string, string> lcValue in _Values)
            {
                // Base64 text has no '|', so a '|' inside a value cannot split the text; after
                // decoding, the first '=' ends the key.
                lcPieces.Add(ZZGeneral.Base64Encoder(lcValue.Key + "=" + lcValue.Value));
            }
            return string.Join("|", lcPieces);
        }

        /// <summary>
        /// The rows of a query, each a VContexts of its columns.
        /// </summary>
        internal static List<VContexts> Rows(StreamContext objTrans, string cSql, params object[] objValues)
        {
            List<VContexts> lcRows = new List<VContexts>();
            QueryRows objRows = new QueryRows(objTrans, cSql, objValues);
            objRows.Open();
            try
            {
                while (!objRows.EOF)
                {
                    VContexts objRow = new VContexts();
                    foreach (string lcName in objRows.Names)
                    {
                        objRow.setValue(lcName, objRows.getString(lcName));
                    }
                    lcRows.Add(objRow);
                    objRows.MoveNext();
                }
            }
            finally
            {
                // Closing in finally releases the reader even when reading a row throws partway
                // through the rows.
                objRows.Close();
            }
            return lcRows;
        }

        internal static VContexts Parse(string cText)
        {
            Spliter objSpliter = new Spliter(cText);
            objSpliter.Separator = '|';
            objSpliter.Separatorb = '=';
            objSpliter.DecodeBase64 = true;
            objSpliter.Split();
            return objSpliter.Values;
        }
    }
}
