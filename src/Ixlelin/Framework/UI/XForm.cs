/*
 * Lays out a screen's fields as caption/value table rows. The main fields come first, sorted by
 * Index, then the security block in the order its fields were added. Window.OnInit writes posted
 * text into every component through Components. Render then decides each field's editability from
 * the view status and from the dependency map: a field stays read-only while the field it depends
 * on is empty.
 */
using System.Collections.Generic;
using System.Linq;
using System.Web.UI;
using Dot.StreamObject;
using Ixlelin.Framework.Util;

namespace Ixlelin.Framework.UI
{
    /// <summary>
    /// The fields of a screen, laid out in rows by Index, and the security block.
    /// </summary>
    public class XForm
    {
        private string _UID_CODE = "";
        private string _DbName = "";
        private List<AComponent> _Objects = new List<AComponent>();
        private List<AComponent> _AuthObjects = new List<AComponent>();
        /// <summary>
        /// DependsOnEmpty treats an empty value in this map as no dependency.
        /// </summary>
        private VContexts _Depends = new VContexts();

        public string UID_CODE
        {
            get { return _UID_CODE; }
            set { _UID_CODE = value; }
        }

        public string DbName
        {
            get { return _DbName; }
            set { _DbName = value; }
        }

        public void AddObject(AComponent objComponent)
        {
            _Objects.Add(objComponent);
        }

        /// <summary>
        /// A field of the security block.
        /// </summary>
        public void AuthObject(AComponent objComponent)
        {
            _AuthObjects.Add(objComponent);
        }

        /// <summary>
        /// Field name -> the field it depends on; it is read-only while that one is empty.
        /// </summary>
        public void AddXDepend(VContexts objDepends)
        {
            // This replaces the whole map, so only the last one given applies.
            _Depends = objDepends;
        }

        internal IEnumerable<AComponent> Components
        {
            // Main fields come first, then security fields. The sequence is used both for reading
            // the post and for finding the field that another field depends on.
            get { return _Objects.Concat(_AuthObjects); }
        }

        internal void Render(HtmlTextWriter objWriter, string cViewStatus, StreamContext objTrans)
        {
            objWriter.Write("<table class=\"form\">");
            // OrderBy is stable, so fields with equal Index keep the order in which they were
            // added.
            RenderRows(objWriter, _Objects.OrderBy(objComponent => objComponent.Index), cViewStatus, objTrans);
            objWriter.Write("</table>");
            objWriter.Write("<table class=\"form security\">");
            RenderRows(objWriter, _AuthObjects, cViewStatus, objTrans);
            objWriter.Write("</table>");
        }

        /// <summary>
        /// Hidden fields are written in place without a cell. The first visible field, or one with
        /// NEW_LINE, opens a row; NEW_CELL opens a caption and value cell in the same row; a field
        /// with neither flag joins the previous value cell. For A, B, C with NEW_CELL and D with
        /// NEW_LINE, this gives a row with cells A+B and C, then a row with D.
        /// </summary>
        private void RenderRows(HtmlTextWriter objWriter, IEnumerable<AComponent> objComponents, string cViewStatus, StreamContext objTrans)
        {
            bool bRow = false;
            foreach (AComponent objComponent in objComponents)
            {
                if (objComponent.STATUS_CODE == "HIDDEN")
                {
                    objWriter.Write(AComponent.Hidden(objComponent.Name, objComponent.Text));
                    continue;
                }
                if (objComponent.NEW_LINE || !bRow)
                {
                    objWriter.Write((bRow ? "</td></tr>" : "") + "<tr" + (objComponent.LINE_REVEAL ? " class=\"reveal\"" : "") + ">");
                    // bRow is reset so that the next check also opens the caption cell of the new
                    // row.
                    bRow = false;
                }
                if (objComponent.NEW_CELL || !bRow)
                {
                    objWriter.Write((bRow ? "</td>" : "") + "<th>" + AComponent.Encode(objComponent.Caption) + (objComponent.Compulsory ? " *" : "") + "</th>");
                    objWriter.Write("<td colspan=\"" + objComponent.COLSPAN + "\" rowspan=\"" + objComponent.ROWSPAN + "\">");
                }
                bRow = true;
                objComponent.Render(objWriter, objComponent.Editable(cViewStatus) && !DependsOnEmpty(objComponent), objTrans);
            }
            if (bRow)
            {
                objWriter.Write("</td></tr>");
            }
        }

        private bool DependsOnEmpty(AComponent objComponent)
        {
            string lcOther = _Depends.getValue(objComponent.Name);
            // A field is read-only when a dependency name is set and some field in either block
            // has that name and empty Text. A name that matches no field leaves the field
            // editable.
            return lcOther != "" && Components.Any(objOther => objOther.Name == lcOther && objOther.Text == "");
        }
    }
}
