/*
 * Base class for a screen's action. Its properties carry the transaction, database name, posted
 * event and view status. Process turns the event text into a call on one of the virtual hooks. The
 * hooks are all empty here, so a subclass overrides only the ones it needs.
 */
using System.Web;
using System.Web.UI;
using Dot.StreamObject;

namespace Ixlelin.Framework.UI
{
    /// <summary>
    /// Base of the action of a screen: Process calls the handler of the posted event (ZZEventArgs, "ACTION" or "ACTION,CODE").
    /// </summary>
    public class BaseAction
    {
        private StreamContext _Trans;
        private string _DbName = "";
        private string _ZZEventArgs = "";
        private string _ZZVIEW_STATUS_CODE = "";

        public StreamContext Trans
        {
            get { return _Trans; }
            set { _Trans = value; }
        }

        public string DbName
        {
            get { return _DbName; }
            set { _DbName = value; }
        }

        public string ZZEventArgs
        {
            get { return _ZZEventArgs; }
            set { _ZZEventArgs = value; }
        }

        public string ZZVIEW_STATUS_CODE
        {
            get { return _ZZVIEW_STATUS_CODE; }
            set { _ZZVIEW_STATUS_CODE = value; }
        }

        public virtual void OnInit(HttpContext objHttpContext)
        {
        }

        public virtual void Render(HtmlTextWriter objTextWriter)
        {
        }

        public virtual void OnRetrieve(string cDefined_Code)
        {
        }

        public virtual void OnDefault()
        {
        }

        public virtual void OnAddNew()
        {
        }

        public virtual void OnUpdate()
        {
        }

        public virtual void OnDelete()
        {
        }

        public virtual void OnUserDef(string cAction_Code, string cDefined_Code)
        {
        }

        public virtual void Process()
        {
            // A null event is treated as "", and splitting "" still gives one element, so
            // lcArgs[0] always exists.
            string[] lcArgs = (_ZZEventArgs ?? "").Split(',');
            string lcAction = lcArgs[0].Trim();
            // Parts past the second are ignored: "APPROVE,X,Y" gives action APPROVE and code X.
            string lcCode = lcArgs.Length > 1 ? lcArgs[1].Trim() : "";
            switch (lcAction)
            {
                // No event at all is handled as a retrieve with an empty code, and
                // "RETRIEVE,PICKUP" calls OnRetrieve("PICKUP").
                case "":
                case "RETRIEVE":
                    OnRetrieve(lcCode);
                    break;
                case "DEFAULT":
                    OnDefault();
                    break;
                case "ADDNEW":
                    OnAddNew();
                    break;
                case "UPDATE":
                    OnUpdate();
                    break;
                case "DELETE":
                    OnDelete();
                    break;
                // Matching is case-sensitive, so "update" or any other text lands here with its
                // action and code.
                default:
                    OnUserDef(lcAction, lcCode);
                    break;
            }
        }
    }
}
