using System;
using System.Collections.Generic;
using System.Linq;
using System.Net.Http;
using System.Text;
using System.Threading.Tasks;
using System.Xml.Linq;
using Npgsql;
using Nsl.RSA;
using Xunit;

namespace BriviTia.Tests
{
    // The client's way in: a SOAP 1.1 POST of the encrypted request to the service that start.sh runs.
    public static class ServiceClient
    {
        private const string ServiceUrl = "http://127.0.0.1:8080/WebService1.asmx";
        private const string DatabaseConnection = "Host=127.0.0.1;Port=5432;Database=brivitia;Username=brivitia;Password=brivitia";
        private static readonly HttpClient objHttp = new HttpClient { Timeout = TimeSpan.FromMinutes(2) };

        // Sends the request whose root element carries type=Method and whose children are Fields (a null value leaves its field out),
        // after Declaration; gives back the decrypted answer.
        public static async Task<XElement> Call(string Method, string Root, IDictionary<string, string> Fields, string Declaration = "<?xml version=\"1.0\"?>")
        {
            CryptoMain objCrypto = new CryptoMain();
            // A field whose value is null is left out as an element altogether, while an empty
            // string still sends an empty element.
            XElement objRequest = new XElement(Root, new XAttribute("type", Method), Fields.Where(objField => objField.Value != null).Select(objField => new XElement(objField.Key, objField.Value)));
            // The declaration goes in front of the XML text and is encrypted with it, so the
            // service sees it only after decrypting strXml.
            string Envelope = "<?xml version=\"1.0\" encoding=\"utf-8\"?><soap:Envelope xmlns:soap=\"http://schemas.xmlsoap.org/soap/envelope/\"><soap:Body>"
                + new XElement(XName.Get(Method, "http://tempuri.org/"), new XElement(XName.Get("strXml", "http://tempuri.org/"), objCrypto.Encryption(Declaration + objRequest)))
                + "</soap:Body></soap:Envelope>";
            HttpRequestMessage objMessage = new HttpRequestMessage(HttpMethod.Post, ServiceUrl) { Content = new StringContent(Envelope, Encoding.UTF8, "text/xml") };
            // SOAP 1.1 routes on this header, and its value must be in double quotes.
            objMessage.Headers.Add("SOAPAction", "\"http://tempuri.org/" + Method + "\"");
            HttpResponseMessage objResponse = await objHttp.SendAsync(objMessage);
            string Body = await objResponse.Content.ReadAsStringAsync();
            // The body is the failure message, so a SOAP fault shows its text when the call fails.
            Assert.True(objResponse.IsSuccessStatusCode, Body);
            // The answer is the text of the single MethodResult element, for example
            // TransactionPostingResult, and it is encrypted the same way as the request.
            string Result = XDocument.Parse(Body).Descendants().Single(objElement => objElement.Name.LocalName == Method + "Result").Value;
            return XDocument.Parse(objCrypto.Decryption(Result)).Root;
        }

        public static object Scalar(string Sql, params object[] Values)
        {
            using (NpgsqlConnection objConnection = new NpgsqlConnection(DatabaseConnection))
            using (NpgsqlCommand objCommand = new NpgsqlCommand(Sql, objConnection))
            {
                objConnection.Open();
                foreach (object Value in Values)
                {
                    // Parameters are positional, so Values must come in the order of $1, $2 in
                    // Sql.
                    objCommand.Parameters.Add(new NpgsqlParameter { Value = Value });
                }
                // Gives the first column of the first row, or null for an update or when no row
                // matches.
                return objCommand.ExecuteScalar();
            }
        }

        // A value that no earlier run has used, for ids that the database keeps.
        public static string Unique(string Prefix)
        {
            // The prefix plus 12 hex digits of a new GUID, for example "TXN" gives a 15-character
            // id.
            return Prefix + Guid.NewGuid().ToString("N").Substring(0, 12);
        }
    }
}
