/*
 * Writes an HTML datalist of the distinct values of ACTIVE_FIELD, read from its table through the
 * given transaction and sorted, so a text input can offer them as suggestions.
 */
using System.Web.UI;
using Dot.StreamObject;

namespace Ixlelin.Framework.UI
{
    /// <summary>
    /// The picker of a code field: the values of ACTIVE_FIELD (TABLE.COLUMN).
    /// </summary>
    public class WebBrowser
    {
        private string _UGET_CODE = "";
        private string _Data_Viewer = "";
        private string _ACTIVE_FIELD = "";

        public string UGET_CODE
        {
            get { return _UGET_CODE; }
            set { _UGET_CODE = value; }
        }

        public string Data_Viewer
        {
            get { return _Data_Viewer; }
            set { _Data_Viewer = value; }
        }

        public string ACTIVE_FIELD
        {
            get { return _ACTIVE_FIELD; }
            set { _ACTIVE_FIELD = value; }
        }

        internal void Render(HtmlTextWriter objWriter, string cListId, StreamContext objTrans)
        {
            // The table is the text before the first dot; an ACTIVE_FIELD without a dot makes
            // Substring throw.
            string lcTable = _ACTIVE_FIELD.Substring(0, _ACTIVE_FIELD.IndexOf('.'));
            QueryRows objRows = new QueryRows(objTrans, "SELECT DISTINCT " + Condition.Column(_ACTIVE_FIELD) + " FROM " + Condition.Column(lcTable) + " ORDER BY 1");
            objRows.Open();
            // cListId becomes the id of the datalist, encoded like every other attribute.
            objWriter.Write("<datalist id=\"" + AComponent.Encode(cListId) + "\">");
            while (!objRows.EOF)
            {
                // Adding "" turns a null column value into an empty option.
                objWriter.Write("<option value=\"" + AComponent.Encode(objRows[0] + "") + "\">");
                objRows.MoveNext();
            }
            objRows.Close();
            objWriter.Write("</datalist>");
        }
    }
}
