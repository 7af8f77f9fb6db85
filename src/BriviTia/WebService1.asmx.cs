/*
 * Exposes two ASMX web methods that follow one pipeline: decrypt the incoming string, deserialize
 * it, pass it to a validation or posting service, then serialize, encrypt and return that
 * service's result. One CryptoMain instance both decrypts the request and encrypts the reply.
 */
using System.Data.SqlClient;
using System.Web;
using System.Xml.Serialization;
using System.Web.Services.Protocols;
using System.Web.Services;
using Nsl.RSA;

namespace BriviTia
{
    [WebService(Namespace = "http://tempuri.org/")]
    [WebServiceBinding(ConformsTo = WsiProfiles.BasicProfile1_1)]
    [System.ComponentModel.ToolboxItem(false)]
    public class DalvatixNeftRtgsService : System.Web.Services.WebService
    {
        [WebMethod]
        [return: XmlElement(Namespace = "http://Talnovio/BriviTia/AccountValidation")]
        public string AccountValidation(string strXml)
        {
            CryptoMain CryptoObj;
            CryptoObj = new CryptoMain();
            // The parameter is overwritten with the decrypted text, so Deserialization receives
            // plaintext.
            strXml = CryptoObj.Decryption(strXml);


            var result = ObjectAdapter.Deserialization(strXml);

            // Direct cast: a non-null result of another type throws InvalidCastException. The
            // method does not catch it, so ASMX returns a SOAP fault.
            AccountWrap RequestObj = (AccountWrap)result;

            AccountValidationservice ValidateAD = new AccountValidationservice();

            var objectTest = ValidateAD.ValidateAccountID(RequestObj);
            string xml = ObjectAdapter.Serialization(objectTest);
            xml = CryptoObj.Encryption(xml);

            return xml;

        }

        [WebMethod]
        [return: XmlElement(Namespace = "http://Talnovio/BriviTia/TransactionPosting")]
        public string TransactionPosting(string strXml)
        {
            CryptoMain CryptoObj;
            CryptoObj = new CryptoMain();
            strXml = CryptoObj.Decryption(strXml);


            var result = ObjectAdapter.Deserialization(strXml);

            // This method follows the same flow, but the payload must deserialize to a
            // TransactionWrap.
            TransactionWrap RequestObj = (TransactionWrap)result;

            TransactionpostingService TransPostObj = new TransactionpostingService();

            var objectTest = TransPostObj.TransactionPosting(RequestObj);
            string xml = ObjectAdapter.Serialization(objectTest);
            xml = CryptoObj.Encryption(xml);

            return xml;

        }
    }
}
