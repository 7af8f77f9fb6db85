/*
 * Holds one account-validation record and reaches the database through NEFTDataAccess stored
 * procedures. AccountValidation asks whether a branch code and account ID exist.
 * CreateEntryInAccountValidation stores the outcome of a validation request. Both methods build a
 * fresh data-access object on each call and read none of the instance's fields or properties, so a
 * default-constructed Account is enough to call them.
 */
using System;
using System.Data;
using System.Data.SqlClient;

namespace BriviTia
{
    public class Account
    {

        private int Appl_User_ID;
        private string Req_id;
        private string Req_dtls;
        private string Req_dt_time;
        private string Corp_code;
        private string Stts_flg;
        private string Err_cd;
        private string Err_desc;


        public Account()
        {

        }
        /// <summary>
        /// Copies each argument into its backing field. The parameterless constructor instead
        /// leaves Appl_User_ID at 0 and every string null.
        /// </summary>
        public Account(int Identifier, string RequestUUID, string RequestDetails, string RequestDatetime, string CorporateCode, string StatusFlag, string ErrorCode, string ErrorDescription)
        {
            this.Appl_User_ID = Identifier;
            this.Req_id = RequestUUID;
            this.Req_dtls = RequestDetails;
            this.Req_dt_time = RequestDatetime;
            this.Corp_code = CorporateCode;
            this.Stts_flg = StatusFlag;
            this.Err_cd = ErrorCode;
            this.Err_desc = ErrorDescription;

        }
        public int Identifier
        {
            get { return Appl_User_ID; }
            set { this.Appl_User_ID = value; }
        }
        public string RequestUUID
        {
            get { return Req_id; }
            set { this.Req_id = value; }
        }
        public string RequestDetails
        {
            get { return Req_dtls; }
            set { this.Req_dtls = value; }
        }
        public string RequestDatetime
        {
            get { return Req_dt_time; }
            set { this.Req_dt_time = value; }
        }
        public string CorporateCode
        {
            get { return Corp_code; }
            set { this.Corp_code = value; }
        }
        public string StatusFlag
        {
            get { return Stts_flg; }
            set { this.Stts_flg = value; }
        }
        public string ErrorCode
        {
            get { return Err_cd; }
            set { this.Err_cd = value; }
        }
        public string ErrorDescription
        {
            get { return Err_desc; }
            set { this.Err_desc = value; }
        }
        /// <summary>
        /// Stores one validation request and its outcome through spNeftRtgsAccountValidationEntry,
        /// then reports whether the procedure answered with a zero status. Null string arguments
        /// are sent as empty strings so every parameter has a value.
        /// </summary>
        public bool CreateEntryInAccountValidation(int Identifier, string RequestUUID, string RequestDetails, string RequestDate, string CorporateCode, string BranchCode, string AccountId, string StatusFlag, string ErrorCode, string ErrorDescription)
        {
            bool Result2 = false;
            Int32 V_Id = 0;
            string V_Na;
            DataTable tb = new DataTable();
            NEFTDataAccess obj = new NEFTDataAccess();
            string Query = "";
            DataRow dr;



            Query = "exec spNeftRtgsAccountValidationEntry @Identifier,@RequestUUID,@RequestDetails,@RequestDate,@CorporateCode,@BranchCode,@AccountId,@StatusFlag,@ErrorCode,@ErrorDescription,@EntryDateTime";
            // @EntryDateTime is the local time as text, with a 12-hour clock and an AM/PM marker,
            // so 2:05 in the afternoon is written as 02:05:00 PM after the date part.
            SqlParameter[] Parameters = new SqlParameter[]
            {
                new SqlParameter("@Identifier", Identifier),
                new SqlParameter("@RequestUUID", RequestUUID ?? string.Empty),
                new SqlParameter("@RequestDetails", RequestDetails ?? string.Empty),
                new SqlParameter("@RequestDate", RequestDate ?? string.Empty),
                new SqlParameter("@CorporateCode", CorporateCode ?? string.Empty),
                new SqlParameter("@BranchCode", BranchCode ?? string.Empty),
                new SqlParameter("@AccountId", AccountId ?? string.Empty),
                new SqlParameter("@StatusFlag", StatusFlag ?? string.Empty),
                new SqlParameter("@ErrorCode", ErrorCode ?? string.Empty),
                new SqlParameter("@ErrorDescription", ErrorDescription ?? string.Empty),
                new SqlParameter("@EntryDateTime", DateTime.Now.ToString("yyyy-MM-dd hh:mm:ss tt"))
            };
            tb = obj.GetData(Query, Parameters);

            if (tb.Rows.Count > 0)
            {
                // Only the last row counts. Its first column must parse as an integer, otherwise
                // Convert throws, and the value left after the loop decides the result.
                foreach (DataRow row in tb.Rows)
                {
                    V_Id = Convert.ToInt32(row[0].ToString());
                    V_Na = row[1].ToString();

                }
                // A first column of 0 means the entry was accepted. Any other number leaves the
                // result false, and so does an empty result set.
                if (V_Id == 0)
                {
                    Result2 = true;
                }

            }
            else
            {
                Result2 = false;
            }
            return Result2;


        }

        /// <summary>
        /// Returns true when spNeftRtgsAccountValidation yields at least one row for the branch and
        /// account; the row contents are never read. Null arguments are sent as empty strings.
        /// </summary>
        public bool AccountValidation(string BranchCode, string AccountId)
        {
            DataTable tb = new DataTable();
            NEFTDataAccess obj = new NEFTDataAccess();
            string str;
            bool accountStatus = false;

            str = "exec spNeftRtgsAccountValidation @BranchCode, @AccountId";
            SqlParameter[] Parameters = new SqlParameter[]
            {
                new SqlParameter("@BranchCode", BranchCode ?? string.Empty),
                new SqlParameter("@AccountId", AccountId ?? string.Empty)
            };
            tb = obj.GetData(str, Parameters);
            if (tb.Rows.Count > 0)
            {
                accountStatus = true;
            }
            else
            {
                accountStatus = false;
            }
            return accountStatus;
        }

    }
}
