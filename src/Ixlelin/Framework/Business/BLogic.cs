/*
 * Carries the state shared by a screen's logic: the StreamContext for its queries, plus
 * ZZLiveBlock and ZZLOGON_ID strings.
 */
using Dot.StreamObject;

namespace Ixlelin.Framework.Business
{
    /// <summary>
    /// Base of the business logic of a screen.
    /// </summary>
    public class BLogic
    {
        /// <summary>
        /// Null until assigned; nothing here opens, commits or closes the context.
        /// </summary>
        private StreamContext _Trans;
        private string _ZZLiveBlock = "";
        private string _ZZLOGON_ID = "";

        public StreamContext Trans
        {
            get { return _Trans; }
            set { _Trans = value; }
        }

        public string ZZLiveBlock
        {
            get { return _ZZLiveBlock; }
            set { _ZZLiveBlock = value; }
        }

        public string ZZLOGON_ID
        {
            get { return _ZZLOGON_ID; }
            set { _ZZLOGON_ID = value; }
        }
    }
}
