/*
 * End-to-end tests of the AccountValidation SOAP method. Each test starts from the valid field map
 * built by Request and changes at most one field. It sends the request through ServiceClient.Call,
 * which encrypts it, posts it and decrypts the answer. The tests then check StatusFlag, ErrorCode
 * or the echoed fields, and some also read the validation table or the day's log file. A fresh
 * RequestDetails per test lets those database lookups find only the row that this run wrote.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Threading.Tasks;
using System.Xml.Linq;
using Xunit;

namespace BriviTia.Tests
{
    public class AccountValidationTests
    {
        /// <summary>
        /// Builds a baseline request that the service accepts; the other tests overwrite a single
        /// entry to isolate one refusal.
        /// </summary>
        private static Dictionary<string, string> Request(string RequestDetails)
        {
            return new Dictionary<string, string>
            {
                { "Identifier", "11" },
                { "RequestUUID", "0001100200300" },
                { "RequestDetails", RequestDetails },
                { "RequestDatetime", "2026-12-10 10:00:00" },
                { "CorporateCode", "CORP1" }
            };
        }

        [Fact]
        public async Task ExistingAccountIsValidAndTheRequestLogged()
        {
            string RequestDetails = ServiceClient.Unique("validate-");

            XElement objAnswer = await ServiceClient.Call("AccountValidation", "AccountWrap", Request(RequestDetails));

            Assert.Equal("Y", (string)objAnswer.Element("StatusFlag"));
            Assert.Equal("0001100200300", (string)objAnswer.Element("RequestUUID"));
            Assert.Equal("11", (string)objAnswer.Element("Identifier"));
            // The stored row splits the baseline RequestUUID "0001100200300" into branch code
            // "0001" and account id "100200300", so a success must give "0001|100200300|Y".
            Assert.Equal("0001|100200300|Y", ServiceClient.Scalar("select branchcode || '|' || accountid || '|' || statusflag from neftrtgsaccountvalidationtbl where requestdetails = $1", RequestDetails));
            string LogFolder = (string)ServiceClient.Scalar("select parametervalue from neftparameterstable where parametername = 'NEFTRTGSLogFilePath'");
            // The log folder comes from the parameter table, and the file name carries the current
            // day as yyyyMMdd.
            Assert.Contains(RequestDetails, File.ReadAllText(Path.Combine(LogFolder, "NEFTRTGS-ACVALLog-" + DateTime.Now.ToString("yyyyMMdd") + ".Dat")));
        }

        /// <summary>
        /// Each row blanks or alters one field and expects refusal with that code. For example, a
        /// four-character UUID gives 03, and a UUID whose account part differs from the baseline's
        /// gives 02.
        /// </summary>
        [Theory]
        [InlineData("RequestUUID", "", "06")]
        [InlineData("RequestDetails", "", "14")]
        [InlineData("RequestDatetime", "", "08")]
        [InlineData("CorporateCode", "", "09")]
        [InlineData("RequestUUID", "0001", "03")]
        [InlineData("RequestUUID", "0001999999999", "02")]
        [InlineData("Identifier", "x", "17")]
        public async Task RefusedRequestsAnswerFWithTheirCode(string Field, string Value, string ErrorCode)
        {
            Dictionary<string, string> Fields = Request(ServiceClient.Unique("refused-"));
            Fields[Field] = Value;

            XElement objAnswer = await ServiceClient.Call("AccountValidation", "AccountWrap", Fields);

            Assert.Equal("F", (string)objAnswer.Element("StatusFlag"));
            Assert.Equal(ErrorCode, (string)objAnswer.Element("ErrorCode"));
        }

        [Fact]
        public async Task MissingRequestUUIDIsRefusedWithItsCodeAndLogged()
        {
            string RequestDetails = ServiceClient.Unique("missing-");
            Dictionary<string, string> Fields = Request(RequestDetails);
            // A null makes Call leave the element out entirely, which differs from the empty
            // string in the theory above; both expect 06, and this test also checks that the
            // refusal is stored.
            Fields["RequestUUID"] = null;

            XElement objAnswer = await ServiceClient.Call("AccountValidation", "AccountWrap", Fields);

            Assert.Equal("06", (string)objAnswer.Element("ErrorCode"));
            Assert.Equal("F|06", ServiceClient.Scalar("select statusflag || '|' || errorcode from neftrtgsaccountvalidationtbl where requestdetails = $1", RequestDetails));
        }

        /// <summary>
        /// The first row sends no XML declaration. The second keeps the declaration but prefixes
        /// the UUID with two spaces, and both must still find the account.
        /// </summary>
        [Theory]
        [InlineData("", "0001100200300")]
        [InlineData("<?xml version=\"1.0\"?>", "  0001100200300")]
        public async Task AccountIsFoundWithoutADeclarationOrAfterLeadingSpaces(string Declaration, string RequestUUID)
        {
            Dictionary<string, string> Fields = Request(ServiceClient.Unique("validate-"));
            Fields["RequestUUID"] = RequestUUID;

            XElement objAnswer = await ServiceClient.Call("AccountValidation", "AccountWrap", Fields, Declaration);

            Assert.Equal("Y", (string)objAnswer.Element("StatusFlag"));
        }
    }
}
