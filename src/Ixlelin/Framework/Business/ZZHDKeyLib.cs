/*
 * Hands out the next document number of an order type. Process finds the ZUODTPTM row of ODTP_CODE
 * and ODTP_CLASS_CODE, adds one to its LAST_NO, saves it through Trans and builds ORD_NO from the
 * code and the new number. Trans, ODTP_CODE and ODTP_CLASS_CODE must be set before Process, and
 * ORD_NO stays "" until a call succeeds.
 */
using Dot.StreamObject;
using Ixlelin.Entity;
using Ixlelin.Framework.Util;

namespace Ixlelin.Framework.Business
{
    /// <summary>
    /// The next document number of an order type: ODTP_CODE and its last number plus one, in 6 digits.
    /// </summary>
    public class ZZHDKeyLib
    {
        private StreamContext _Trans;
        private string _COMP_CODE = "";
        private string _ODTP_CODE = "";
        private string _ODTP_CLASS_CODE = "";
        private string _ORD_NO = "";

        public StreamContext Trans
        {
            get { return _Trans; }
            set { _Trans = value; }
        }

        public string COMP_CODE
        {
            get { return _COMP_CODE; }
            set { _COMP_CODE = value; }
        }

        public string ODTP_CODE
        {
            get { return _ODTP_CODE; }
            set { _ODTP_CODE = value; }
        }

        public string ODTP_CLASS_CODE
        {
            get { return _ODTP_CLASS_CODE; }
            set { _ODTP_CLASS_CODE = value; }
        }

        public string ORD_NO
        {
            get { return _ORD_NO; }
        }

        public void Process()
        {
            CriteriaRetrieve objRetrieve = new CriteriaRetrieve(typeof(ZUODTPTMEntity));
            Condition objCondition = objRetrieve.NewCondition();
            objCondition.Equals("ODTP_CODE", _ODTP_CODE);
            objCondition.Equals("ODTP_CLASS_CODE", _ODTP_CLASS_CODE);
            ZUODTPTMEntity objZUODTPTMEntity = (ZUODTPTMEntity)_Trans.RetrieveEntity(objRetrieve);
            // With no matching row, nothing is saved and ORD_NO keeps its previous value.
            if (objZUODTPTMEntity == null)
            {
                throw new LogisticException("ODTP_CODE", "DataNotFd", _ODTP_CODE);
            }
            objZUODTPTMEntity.LAST_NO = objZUODTPTMEntity.LAST_NO + 1;
            _Trans.SaveChanges(objZUODTPTMEntity);

            // Only the first 6 characters of the code are kept: ODTP_CODE "SALESORD" with LAST_NO
            // 41 becomes 42 and gives "SALESO000042", and numbers above 999999 print with all
            // their digits.
            string lcPrefix = _ODTP_CODE.Length > 6 ? _ODTP_CODE.Substring(0, 6) : _ODTP_CODE;
            _ORD_NO = lcPrefix + objZUODTPTMEntity.LAST_NO.ToString("000000");
        }
    }
}
