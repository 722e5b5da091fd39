using System;

namespace Ixlelin.Framework.Util
{
    /// <summary>
    /// A refusal of the business logic: the field (Name), the message code (Logistic) and the value it refers to (Refx).
    /// </summary>
    public class LogisticException : Exception
    {
        private string _Name = "";
        private string _Logistic = "";
        private string _Refx = "";

        public LogisticException(string cName, string cLogistic, string cRefx) : base(cName + " " + cLogistic + " " + cRefx)
        {
            _Name = cName;
            _Logistic = cLogistic;
            _Refx = cRefx;
        }

        public string Name
        {
            get { return _Name; }
        }

        public string Logistic
        {
            get { return _Logistic; }
        }

        public string Refx
        {
            get { return _Refx; }
        }
    }
}
