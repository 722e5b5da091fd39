/*
 * Carries one event's request as plain settable values. These are code strings, an event list, a
 * sender, a Top count and a NameValueCollection of named data. Each starts as an empty string,
 * zero or an empty collection, so readers get no null until a setter assigns one.
 */
using System.Collections.Specialized;

namespace Ixlelin.Framework.Business
{
    public class XEventArgs
    {
        private string _UDEF_CODE = "";
        private string _Events = "";
        private string _STATUS_CODE = "";
        private string _Sender = "";
        private int _Top = 0;
        /// <summary>
        /// A NameValueCollection can hold several values under one name; assigning Data replaces
        /// the whole collection.
        /// </summary>
        private NameValueCollection _Data = new NameValueCollection();

        public string UDEF_CODE
        {
            get { return _UDEF_CODE; }
            set { _UDEF_CODE = value; }
        }

        public string Events
        {
            get { return _Events; }
            set { _Events = value; }
        }

        public string STATUS_CODE
        {
            get { return _STATUS_CODE; }
            set { _STATUS_CODE = value; }
        }

        public string Sender
        {
            get { return _Sender; }
            set { _Sender = value; }
        }

        public int Top
        {
            get { return _Top; }
            set { _Top = value; }
        }

        public NameValueCollection Data
        {
            get { return _Data; }
            set { _Data = value; }
        }
    }
}
