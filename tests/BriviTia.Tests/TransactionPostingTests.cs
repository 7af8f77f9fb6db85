using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using System.Xml.Linq;
using Xunit;

namespace BriviTia.Tests
{
    public static class Posting
    {
        // A valid inward credit of Amount to account 0001/AccountId, with its own TransactionId and UTR.
        public static Dictionary<string, string> Request(string AccountId, string Amount)
        {
            // Every call gets a fresh TransactionId and UTRNo, so the service refuses a repeat
            // only where a test sends one on purpose.
            return new Dictionary<string, string>
            {
                { "Identifier", "21" },
                { "RequestUUID", "0001" + AccountId },
                { "TransactionId", ServiceClient.Unique("TXN") },
                { "RequestDatetime", "2026-12-10 10:05:00" },
                { "CorporateCode", "CORP1" },
                { "TransactionAmount", Amount },
                { "PaymentMode", "NEFT" },
                { "ChequeDate", "" },
                { "ChequeNumber", "" },
                { "MicrNumber", "" },
                { "PaymentFlag", "000" },
                { "PaymentType", "NEFT" },
                { "UTRNo", ServiceClient.Unique("UTR") },
                { "BeneficiaryName", "Asha Traders" },
                { "RemitterIFSC", "HDFC0000123" },
                { "RemitterName", "Ravi Kumar" },
                { "RemitterAcid", "50100012345" }
            };
        }

        public static Task<XElement> Send(Dictionary<string, string> Fields)
        {
            return ServiceClient.Call("TransactionPosting", "TransactionWrap", Fields);
        }

        public static decimal Balance(string AccountId)
        {
            return (decimal)ServiceClient.Scalar("select balance from accountmastertable where branchcode = '0001' and accountid = $1", AccountId);
        }

        public static void AssertAnswer(XElement objAnswer, string Successflag, string ErrorCode)
        {
            Assert.Equal(Successflag, (string)objAnswer.Element("Successflag"));
            Assert.Equal(ErrorCode, (string)objAnswer.Element("ErrorCode"));
        }
    }

    public class TransactionPostingTests
    {
        [Fact]
        public async Task ValidPostingCreditsTheAccount()
        {
            Dictionary<string, string> Fields = Posting.Request("100200300", "250.50");
            decimal Before = Posting.Balance("100200300");

            XElement objAnswer = await Posting.Send(Fields);

            // A posting succeeds with Successflag "000" and an empty ErrorCode, and a refusal
            // gives "111" with a code.
            Posting.AssertAnswer(objAnswer, "000", "");
            Assert.Equal(Fields["TransactionId"], (string)objAnswer.Element("TransactionId"));
            string ClientUniqueId = (string)objAnswer.Element("ClientUniqueID");
            Assert.Equal(Before + 250.50m, Posting.Balance("100200300"));
            // ClientUniqueID comes back as text and is parsed to int for the query. The join casts
            // transpostid to varchar to compare it with t.TransPostId.
            Assert.Equal(Fields["UTRNo"], ServiceClient.Scalar("select p.utrnumber from NEFTTRtGSTransactionPostingTbl t join neftrtgspostingtbl p on p.transpostid::varchar = t.TransPostId where t.ClientUniqueId = $1 and t.Successflag = '000'", int.Parse(ClientUniqueId)));
        }

        /// <summary>
        /// A null value leaves the element out and gets the same code 15 as an empty UTRNo.
        /// </summary>
        [Theory]
        [InlineData("PaymentFlag", "111", "05")]
        [InlineData("UTRNo", "", "15")]
        [InlineData("UTRNo", null, "15")]
        [InlineData("RequestUUID", "0001999999999", "02")]
        [InlineData("TransactionAmount", "", "10")]
        [InlineData("TransactionAmount", "-5", "10")]
        public async Task RefusedRequestsAnswer111WithTheirCode(string Field, string Value, string ErrorCode)
        {
            Dictionary<string, string> Fields = Posting.Request("100200300", "10");
            Fields[Field] = Value;

            XElement objAnswer = await Posting.Send(Fields);

            Posting.AssertAnswer(objAnswer, "111", ErrorCode);
            // A refused posting is still recorded, with its error code, under its TransactionId.
            Assert.Equal(ErrorCode, ServiceClient.Scalar("select ErrorCode from NEFTTRtGSTransactionPostingTbl where TransactionId = $1", Fields["TransactionId"]));
        }

        [Fact]
        public async Task UnreadableIdentifierIsAnsweredWithAnError()
        {
            Dictionary<string, string> Fields = Posting.Request("100200300", "10");
            // A non-numeric Identifier gives 23 here, against 17 for account validation.
            Fields["Identifier"] = "x";

            Posting.AssertAnswer(await Posting.Send(Fields), "111", "23");
        }

        [Fact]
        public async Task PostingWithoutAChequeNumberIsPosted()
        {
            Dictionary<string, string> Fields = Posting.Request("100200301", "3");
            // With the element absent entirely, the posting must still succeed.
            Fields.Remove("ChequeNumber");

            Posting.AssertAnswer(await Posting.Send(Fields), "000", "");
            Assert.Equal("000", ServiceClient.Scalar("select Successflag from NEFTTRtGSTransactionPostingTbl where TransactionId = $1", Fields["TransactionId"]));
        }
    }

    public class RepeatedPostingTests
    {
        [Fact]
        public async Task RepeatsAndDuplicatesAreRefused()
        {
            Dictionary<string, string> Fields = Posting.Request("100200301", "75");
            Posting.AssertAnswer(await Posting.Send(Fields), "000", "");

            // Resending the same TransactionId gives 04. A new TransactionId with the same UTR
            // gives 22, and only the first posting is stored.
            Posting.AssertAnswer(await Posting.Send(Fields), "111", "04");

            Fields["TransactionId"] = ServiceClient.Unique("TXN");
            Posting.AssertAnswer(await Posting.Send(Fields), "111", "22");
            Assert.Equal(1L, ServiceClient.Scalar("select count(*) from neftrtgspostingtbl where utrnumber = $1", Fields["UTRNo"]));
        }
    }

    public class RemitterIfscTests
    {
        [Fact]
        public async Task RemitterIfscIsRequiredUnlessTransfer()
        {
            Dictionary<string, string> Fields = Posting.Request("100200301", "5");
            Fields["RemitterIFSC"] = "";
            Posting.AssertAnswer(await Posting.Send(Fields), "111", "16");

            // Fresh ids keep codes 04 and 22 from answering before the IFSC rule is reached.
            Fields["TransactionId"] = ServiceClient.Unique("TXN");
            Fields["UTRNo"] = ServiceClient.Unique("UTR");
            Fields["PaymentType"] = "TRANSFER";
            Fields["RemitterIFSC"] = null;
            Posting.AssertAnswer(await Posting.Send(Fields), "000", "");
        }
    }

    /// <summary>
    /// Tests in this collection change bankstatus for every bank, so none of them runs alongside
    /// another test.
    /// </summary>
    [CollectionDefinition("BankStatus", DisableParallelization = true)]
    public class BankStatusCollection
    {
    }

    [Collection("BankStatus")]
    public class OfflinePostingTests
    {
        [Fact]
        public async Task PostingIsQueuedOfflineWhileTheBankIsInStatusW()
        {
            Dictionary<string, string> Fields = Posting.Request("100200300", "40");
            decimal Before = Posting.Balance("100200300");
            // The finally restores status 'A' even when the assertion fails. While the status is
            // 'W', the amount goes to neftrtgsofflinetbl and the balance stays as it was.
            ServiceClient.Scalar("update bankmastertable set bankstatus = 'W'");
            try
            {
                Posting.AssertAnswer(await Posting.Send(Fields), "000", "");
            }
            finally
            {
                ServiceClient.Scalar("update bankmastertable set bankstatus = 'A'");
            }

            Assert.Equal(Before, Posting.Balance("100200300"));
            Assert.Equal(40m, ServiceClient.Scalar("select transactionamount from neftrtgsofflinetbl where utrnumber = $1", Fields["UTRNo"]));
        }
    }

    // Runs alone, so that the next request takes the connection that the posting gave back to the pool.
    [Collection("BankStatus")]
    public class ConnectionReleaseTests
    {
        [Fact]
        public async Task PostingGivesItsConnectionBackAfterItsUpdate()
        {
            Dictionary<string, string> Fields = Posting.Request("100200301", "2");
            // The start time is taken from the database clock, because state_change is compared
            // against it.
            DateTime Start = (DateTime)ServiceClient.Scalar("select clock_timestamp()");
            Posting.AssertAnswer(await Posting.Send(Fields), "000", "");

            Posting.AssertAnswer(await Posting.Send(Fields), "111", "04");

            // Expects no backend whose last statement since Start was a COMMIT.
            Assert.Equal(0L, ServiceClient.Scalar("select count(*) from pg_stat_activity where query = 'COMMIT' and state_change > $1", Start));
        }
    }
}
