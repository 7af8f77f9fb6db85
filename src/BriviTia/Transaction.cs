/*
 * Keeps one transaction's posting data in properties and reaches the database by building exec
 * statements for stored procedures as text, with each string argument passed through Sql and every
 * value wrapped in single quotes, then handing them to NEFTDataAccess. The duplicate check, the
 * posting call and the create call read a numeric status from the first column of the returned
 * rows, while the update call relies on the boolean from UpdateTransaction. The posting call first
 * reads BankStatus to pick a procedure and publishes its posting id through Globalvar.TransPostId.
 * Both table-entry methods call one procedure and differ by a trailing mode letter, C or M.
 */
using System;
using System.Data;
using System.Linq;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using Nsl.Security.Cryptography;

namespace BriviTia
{
    public class Transaction
    {
        #region Transaction

        /// <summary>
        /// Backing fields keep column-style names, and each is exposed by one property with a
        /// different public name, e.g. Stts_flg behind Successflag and Clt_txn_id behind
        /// ClientUniqueID.
        /// </summary>
        private int Appl_User_ID;
        private string Req_id;
        private string txn_nmbr;
        private string Req_dt_time;
        private string Corp_code;
        private double Txn_amnt;
        private string pmode;
        private string Chq_date;
        private string Chq_nmbr;
        private string Micr_nmbr;
        private string PaymentStts_flg;
        private string Payment_Type;
        private string UTR_No;
        private string Beneficiary_Name;
        private string Remitter_IFSC;
        private string Remitter_Name;
        private string Remitter_Acid;
        private string Clt_txn_id;
        private string Stts_flg;
        private string Err_cd;
        private string Err_desc;



        public Transaction()
        {
        }

        /// <summary>
        /// Doubles every single quote so a value stays inside its quoted literal, e.g. ab'c becomes
        /// ab''c; null stays null and is concatenated as an empty string.
        /// </summary>
        private static string Sql(string value)
        {
            return value == null ? null : value.Replace("'", "''");
        }

        public int Identifier
        {
            get { return this.Appl_User_ID; }
            set { this.Appl_User_ID = value; }
        }
        public string RequestUUID
        {
            get { return this.Req_id; }
            set { this.Req_id = value; }
        }
        public string TransactionId
        {
            get { return this.txn_nmbr; }
            set { this.txn_nmbr = value; }
        }
        public string RequestDatetime
        {
            get { return this.Req_dt_time; }
            set { this.Req_dt_time = value; }
        }
        public string CorporateCode
        {
            get { return this.Corp_code; }
            set { this.Corp_code = value; }
        }
        public double TransactionAmount
        {
            get { return this.Txn_amnt; }
            set { this.Txn_amnt = value; }
        }
        public string PaymentMode
        {
            get { return this.pmode; }
            set { this.pmode = value; }
        }
        public string ChequeDate
        {
            get { return this.Chq_date; }
            set { this.Chq_date = value; }
        }
        public string ChequeNumber
        {
            get { return this.Chq_nmbr; }
            set { this.Chq_nmbr = value; }
        }
        public string MicrNumber
        {
            get { return this.Micr_nmbr; }
            set { this.Micr_nmbr = value; }
        }
        public string PaymentFlag
        {
            get { return this.PaymentStts_flg; }
            set { this.PaymentStts_flg = value; }
        }
        public string PaymentType
        {
            get { return this.Payment_Type; }
            set { this.Payment_Type = value; }
        }
        public string UTRNo
        {
            get { return this.UTR_No; }
            set { this.UTR_No = value; }
        }
        public string BeneficiaryName
        {
            get { return this.Beneficiary_Name; }
            set { this.Beneficiary_Name = value; }
        }
        public string RemitterIFSC
        {
            get { return this.Remitter_IFSC; }
            set { this.Remitter_IFSC = value; }
        }
        public string RemitterName
        {
            get { return this.Remitter_Name; }
            set { this.Remitter_Name = value; }
        }
        public string RemitterAcid
        {
            get { return this.Remitter_Acid; }
            set { this.Remitter_Acid = value; }
        }
        public string ClientUniqueID
        {
            get { return this.Clt_txn_id; }
            set { this.Clt_txn_id = value; }
        }
        public string Successflag
        {
            get { return this.Stts_flg; }
            set { this.Stts_flg = value; }
        }
        public string ErrorCode
        {
            get { return this.Err_cd; }
            set { this.Err_cd = value; }
        }
        public string ErrorDescription
        {
            get { return this.Err_desc; }
            set { this.Err_desc = value; }
        }

        /// <summary>
        /// Asks the check procedure whether a posting already exists for this identifier,
        /// transaction number and request date; returns true when the status column is non-zero and
        /// false when it is zero or no row comes back.
        /// </summary>
        public bool CheckingAlreadyExistingEntry(int Identifier, string TransactionNo, string RequestDate)
        {
            bool _result = false;
            int result = 0;
            string result1 = "";
            DataTable dt = new DataTable();

            NEFTDataAccess da = new NEFTDataAccess();
            // Identifier is an int and goes in quoted but not escaped; the two strings are escaped
            // through Sql.
            string req = "exec spNeftRtgsCheckingAlreadyPostedEntry '" + Identifier + "','" + Sql(TransactionNo) + "','" + Sql(RequestDate) + "'";
            dt = da.GetData(req);

            if (dt.Rows.Count > 0)
            {
                // When several rows come back, the last row's first column decides; a DBNull there
                // turns into an empty string, which Convert.ToInt32 rejects with a
                // FormatException.
                foreach (DataRow row in dt.Rows)
                {
                    result = Convert.ToInt32(row[0].ToString());
                    result1 = row[1].ToString();
                }
                if (result == 0)
                {
                    _result = false;
                }
                else
                {
                    _result = true;
                }
            }


            return _result;
        }
        /// <summary>
        /// Transactions Posting 
        /// </summary>
        /// 
        public bool Transaction_Posting(string br , string UserId, double TransactionAmount,string Crcurr,string ReqUUIDAccountId,string ChequeNumber,
            string PaymentType,string TransId,string RemitterName,string RemitterIFSC,string RemitterAccountNo,string UTR)
        {
            // Posts a transaction and returns true only when the procedure reports status 0, the
            // reverse of the check method, where non-zero gives true.
            bool _result = false;
            int result = 0;
            string result1 = "";
            DataTable dt = new DataTable();
            DataTable dt1 = new DataTable();
            BranchCode bronly = new BranchCode();

            NEFTDataAccess dae = new NEFTDataAccess();
            // BankStatus is read from every row of bankmastertable and the last row wins; with no
            // rows status stays empty, which selects the normal posting procedure.
            string query1 = "select BankStatus from bankmastertable";
            dt1 = dae.GetData(query1);
            string status = "";

            if (dt1.Rows.Count > 0)
            {
                foreach (DataRow row in dt1.Rows)
                {
                    status = row[0].ToString();

                }
            }

            string query = "";

            // Only an exact, case-sensitive W routes the same thirteen arguments to the
            // offline-table procedure instead; both statements pass br twice, as the first and
            // fourth argument.
            if (status == "W")
            {
                 query = "exec spNeftRtgsOfflineTableEntry '" + Sql(br) + "','" + Sql(UserId) + "','" + TransactionAmount + "','" + Sql(br) + "','" +
           Sql(Crcurr) + "','" + Sql(ReqUUIDAccountId) + "','" + Sql(ChequeNumber) + "','"
           + Sql(PaymentType) + "','" + Sql(TransId) + "','"
           + Sql(RemitterName) + "','" + Sql(RemitterIFSC) + "','" + Sql(RemitterAccountNo) + "','" + Sql(UTR) + "'";
            }
            else
            {

             query = "exec spNeftRtgsTransactionPosting '" + Sql(br) + "','" + Sql(UserId) + "','" + TransactionAmount + "','" + Sql(br) + "','" +
            Sql(Crcurr) + "','" + Sql(ReqUUIDAccountId) + "','" + Sql(ChequeNumber) + "','"
            + Sql(PaymentType) + "','" + Sql(TransId) + "','"
            + Sql(RemitterName) + "','" + Sql(RemitterIFSC) + "','" + Sql(RemitterAccountNo) + "','" + Sql(UTR) + "'";
            

            }

            dt = dae.GetData(query);
            if (dt.Rows.Count > 0)
            {

                // Each row overwrites result and the shared Globalvar.TransPostId, so the global
                // ends up with the last row's third column whether or not the status is success;
                // with no rows it keeps its earlier value and the method returns false.
                foreach (DataRow row in dt.Rows)
                {
                    result = Convert.ToInt32(row[0].ToString());
                    result1 = row[1].ToString();
                    Globalvar.TransPostId = row[2].ToString();

                }
                if (result == 0)
                {
                    _result = true;
                }
                else
                {
                    _result = false;
                }
            }
            return _result;

        }
        /// <summary>
        /// Writes the posting-table entry in mode M with CID appended as the final argument; the
        /// result is whatever UpdateTransaction returns and no rows are read.
        /// </summary>
        public bool UpdateEntryInTransactionPostingTbl(int Identifier, string RequestUUID, string TransactionNo, string RequestDate, string CorporateCode, string BranchCode,
            string AccountId, double TransactionAmount, string PaymentMode, string CheckDate, string CheckNumber, string MicrNumber, string PaymentFalg,
            string PaymentType, string SucessFlag, string ErrorCode, string ErrorDescription, string TRNID,
            string UTRNumber, string RemitterIFSC, string BeneficiaryName, string RemitterName, string RemitterAccountNo,int CID)
        {
            bool _result = false;

            NEFTDataAccess dae = new NEFTDataAccess();
            // Argument order must match the procedure: the 18 caller values up to TRNID, then the
            // current local time, then the remaining five, then the mode letter. The time uses the
            // 12-hour yyyy-MM-dd hh:mm:ss tt pattern, so 14:05:09 is sent as 02:05:09 PM.
            string req = "exec spNeftRtgsTransactionPostingTblEntry '" + Identifier + "','" + Sql(RequestUUID) + "','" + Sql(TransactionNo) + "','" + Sql(RequestDate) + "','" + Sql(CorporateCode) + "','" + Sql(BranchCode) +
                "','" + Sql(AccountId) + "','" + TransactionAmount + "','" + Sql(PaymentMode) + "','" + Sql(CheckDate) + "','" + Sql(CheckNumber) + "','" + Sql(MicrNumber) + "','" + Sql(PaymentFalg) + "','" + Sql(PaymentType) + "','" +
                Sql(SucessFlag) + "','" + Sql(ErrorCode) + "','" + Sql(ErrorDescription) + "','" + Sql(TRNID) + "','" + System.DateTime.Now.ToString("yyyy-MM-dd hh:mm:ss tt") + "','" + Sql(UTRNumber) + "','" +
                Sql(RemitterIFSC) + "','" + Sql(BeneficiaryName) + "','" + Sql(RemitterName) + "','" + Sql(RemitterAccountNo) + "','M','"+CID+"'";
            _result = dae.UpdateTransaction(req);


            return _result;
        }
        /// <summary>
        /// Creates the posting-table entry through the same procedure and argument list as the
        /// update, ending with mode C and no CID; on success it also stores the returned client id
        /// in ClientUniqueID.
        /// </summary>
        public bool CreateEntryInTransactionPostingTbl(int Identifier, string RequestUUID, string TransactionNo, string RequestDate, string CorporateCode, string BranchCode,
            string AccountId, double TransactionAmount, string PaymentMode, string CheckDate, string CheckNumber, string MicrNumber, string PaymentFalg,
            string PaymentType, string SucessFlag, string ErrorCode, string ErrorDescription, string TRNID,
            string UTRNumber, string RemitterIFSC, string BeneficiaryName, string RemitterName, string RemitterAccountNo)
        {
            bool _result = false;
            int result = 0;
            string result1 = "";
            DataTable dt = new DataTable();

            NEFTDataAccess da = new NEFTDataAccess();
            // Apart from the final C, this statement must stay in step with the one in
            // UpdateEntryInTransactionPostingTbl, since both feed the same procedure.
            string req = "exec spNeftRtgsTransactionPostingTblEntry '" + Identifier + "','" + Sql(RequestUUID) + "','" + Sql(TransactionNo) + "','" + Sql(RequestDate) + "','" + Sql(CorporateCode) + "','" + Sql(BranchCode) +
                "','" + Sql(AccountId) + "','" + TransactionAmount + "','" + Sql(PaymentMode) + "','" + Sql(CheckDate) + "','" + Sql(CheckNumber) + "','" + Sql(MicrNumber) + "','" + Sql(PaymentFalg) + "','" + Sql(PaymentType) + "','" +
                Sql(SucessFlag) + "','" + Sql(ErrorCode) + "','" + Sql(ErrorDescription) + "','" + Sql(TRNID) + "','" + System.DateTime.Now.ToString("yyyy-MM-dd hh:mm:ss tt") + "','" + Sql(UTRNumber) + "','" +
                Sql(RemitterIFSC) + "','" + Sql(BeneficiaryName) + "','" + Sql(RemitterName) + "','" + Sql(RemitterAccountNo) + "','C'";
            dt = da.GetData(req);
            if (dt.Rows.Count > 0)
            {
                // Every row sets both ClientUniqueID and the result, so the last row decides:
                // status 0 takes the third column as ClientUniqueID, and any other status clears
                // it to empty. With no rows the property keeps its previous value and the method
                // returns false.
                foreach (DataRow row in dt.Rows)
                {
                  result =  Convert.ToInt32(row[0].ToString());
                  result1 = row[1].ToString();

                  if (result == 0)
                  {
                      ClientUniqueID = row[2].ToString();
                      _result = true;
                  }
                  else
                  {
                      ClientUniqueID = "";
                      _result = false;
                  }
                }
            }


            return _result;
        }
        #endregion
    }
}
