/*
 * Handles one transaction-posting request from start to finish. It first reads the log folder and
 * the branch code length from neftparameterstable, then checks the request fields in a fixed
 * order, stopping at the first failure. Each failure sets Successflag "111" with an ErrorCode and
 * ErrorDescription, and most failures also write a row through
 * Transaction.CreateEntryInTransactionPostingTbl. A request that passes every check has its
 * RequestUUID split into a branch code and an account id, and then goes through account validation
 * and an existing-entry lookup. It is then inserted as a pending row, matched back to its
 * ClientUniqueId, and posted through Transaction_Posting; the pending row is then updated with the
 * outcome, and success is reported as "000". Any exception inside the main try becomes error code
 * 23, with the exception message as the description.
 */
using System;
using System.Web;
using System.Web.Services;
using System.Data;

namespace BriviTia
{
    /// <summary>
    /// Has no fields of its own. Every TransactionPosting call builds its own data-access,
    /// transaction, parsing, delay and logging objects, so requests share nothing through instances
    /// of this class.
    /// </summary>
    public class TransactionpostingService
    {

        /// <summary>
        /// Returns the response built along exactly one path of a single if/else-if chain, so only
        /// the first failing check decides the error code. The parameter lookup and logger setup
        /// run before the try. An exception raised there reaches the caller instead of becoming a
        /// code 23 response.
        /// </summary>
        public RespParamForTransPosting TransactionPosting(TransactionWrap obj)
        {
            // Stays 0 until obj.Identifier is converted inside the try, so this value also goes
            // into the log and the rows.
            int Identifier = 0;
            string RequestUUID = obj.RequestUUID;
            string TransactionId = obj.TransactionId;
            string RequestDatetime = obj.RequestDatetime;
            string CorporateCode = obj.CorporateCode;
            // TryParse uses the current culture, and a failed parse leaves the amount at 0. The
            // amount check later rejects anything at or below zero: "abc" gives 0 and "-5" gives
            // -5, so both get code 10, while "250.75" gives 250.75 and passes.
            double.TryParse(obj.TransactionAmount, out double TransactionAmount);
            string PaymentMode = obj.PaymentMode;
            string ChequeDate = obj.ChequeDate;
            // Defaults to "" because the cheque number is never validated, yet it is trimmed in
            // the posting call. A missing value therefore reaches the rows and the posting as an
            // empty string.
            string ChequeNumber = obj.ChequeNumber ?? "";
            string MicrNumber = obj.MicrNumber;
            string PaymentFlag = obj.PaymentFlag;
            string PaymentType = obj.PaymentType;
            string UTRNo = obj.UTRNo;
            // Defaults to "" so the IFSC check compares against an empty string instead of null,
            // and the later Trim() in the posting call has a value to work on.
            string RemitterIFSC = obj.RemitterIFSC ?? "";
            string BeneficiaryName = obj.BeneficiaryName;
            string RemitterName = obj.RemitterName;
            string RemitterAcid = obj.RemitterAcid;

            //Client Unique Id    
            string ClientUniqueId;
            //Branch Code
            string BranchCode = "";
            //Account Number
            string AccountId = "";

            //Query text
            string strQuery;
            // Stays "" when the parameter table has no NEFTRTGSLogFilePath row; the file name is
            // still appended below.
            string LogPath = "";
            string CorCode = "";
            // Holds the trimmed branch code once RequestUUID has been separated. Until then it is
            // "", so every field-validation failure writes its row with an empty branch code and,
            // through AccountId, an empty account id.
            string BrnCode = "";
            // Reused: it first holds the two parameter rows, and later the single-row
            // ClientUniqueId lookup.
            DataTable dtQuery = new DataTable();

            Boolean Methodstatus;
            bool AccountStatus = false;
            bool TransPosting = false;
            // Receives the existing-entry lookup; true means the same Identifier, TransactionId
            // and RequestDatetime were already recorded.
            bool Resultstatus = false;
            // Passed to the RequestUUID separation. It stays 0 if the BranchCodeLength row is
            // missing.
            int BranLength = 0;

            //Declare Object for NEFTRTGSDataAccess
            NEFTDataAccess objNEFTDataAccess = new NEFTDataAccess();
            // Serves two roles: it writes and updates the posting-table rows, and it carries the
            // request values. Its ClientUniqueID is copied into the response at the end of the
            // try.
            Transaction objTransaction = new Transaction();
            // Receives RequestUUID and the branch code length; its CorporateCode, BranchCode and
            // AccountId properties are read straight after that call.
            ParametersSeparation objPS = new ParametersSeparation();
            BranchCode objBrnCde = new BranchCode();
            // The single response object. Every path in the try and the catch sets its flag and
            // error fields, then returns this same instance.
            RespParamForTransPosting objAUTHCONFIRMPAYMENT = new RespParamForTransPosting();
            // Supplies the MyDelay pause used between inserting the pending row and reading it
            // back.
            TimePass objT = new TimePass();

            //***************Start of Log File********************//

            strQuery = "select ParameterValue,parametername  from neftparameterstable where parametername in ('NEFTRTGSLogFilePath','BranchCodeLength')";
            dtQuery = objNEFTDataAccess.GetData(strQuery);
            // With no rows, the loop is skipped and LogPath and BranLength keep their defaults of
            // "" and 0.
            if (dtQuery.Rows.Count > 0)
            {
                foreach (DataRow dr in dtQuery.Rows)
                {
                    // Both names are tested for each row, so a duplicated parameter name leaves
                    // the value from the last matching row.
                    if (dr["parametername"].ToString() == "NEFTRTGSLogFilePath")
                        LogPath = dr["ParameterValue"].ToString();

                    // Convert.ToInt32 throws on a non-numeric or empty value. This runs before the
                    // try, so such an exception goes to the caller with no response.
                    if (dr["parametername"].ToString() == "BranchCodeLength")
                        BranLength = Convert.ToInt32(dr["ParameterValue"].ToString());
                }
            }
            
            // Appends the platform separator and a fixed file name. For example, a stored value
            // "Logs" gives "Logs\NEFTRTGS-TRANPOSTLog" on Windows, while a missing value gives
            // "\NEFTRTGS-TRANPOSTLog".
            LogPath = LogPath + System.IO.Path.DirectorySeparatorChar + "NEFTRTGS-TRANPOSTLog";
            // Every later WriteLog call passes this object's LOGFILENAME, so all lines for this
            // request go to the same log.
            ProcessOutWardTransaction objLogFile = new ProcessOutWardTransaction(LogPath);

            //***************End of Log File********************//
            try
            {
                // If this conversion throws, the catch answers with code 23, and the four echo
                // fields below have not yet been copied into the response.
                Identifier = Convert.ToInt32(obj.Identifier);
                objLogFile.WriteLog(objLogFile.LOGFILENAME, "----------------------------------------------------------------------------------------------------------");
                //************Request For Transaction Posting Method***************************
                objLogFile.WriteLog(objLogFile.LOGFILENAME, "Request For Transaction Posting Method" + " " + "'" + Identifier + "'" + "," + "'" + RequestUUID + "'" + "," + "'" + TransactionId + "'" + "," +  "'" + RequestDatetime + "'" + "," + "'" + CorporateCode + "'" + "," + "'" + TransactionAmount + "'" + "," + "'" + PaymentMode + "'" + "," + "'" + ChequeDate + "'" + "," + "'" + ChequeNumber + "'" + "," + "'" + MicrNumber + "'" + "," + "'" + PaymentFlag + "'" + "," + "'" + PaymentType + "'" + "," + "'" + UTRNo + "'" + "," + "'" + RemitterIFSC + "'" + "," + "'" + BeneficiaryName + "'" + "," + "'" + RemitterName + "'" + "," + "'" + RemitterAcid + "'");

                //case1: Checking Validations  for RequestUUId
                objAUTHCONFIRMPAYMENT.Identifier = Identifier;
                objAUTHCONFIRMPAYMENT.RequestUUID = RequestUUID;
                objAUTHCONFIRMPAYMENT.TransactionId = TransactionId;
                objAUTHCONFIRMPAYMENT.CorporateCode = CorporateCode;
                objAUTHCONFIRMPAYMENT.ClientUniqueID = "";


                // The first four checks trim before comparing, so whitespace-only values fail
                // them. The checks from PaymentMode onward compare without trimming, so a value
                // made only of spaces passes.
                if ((RequestUUID == null) || (RequestUUID.Trim().ToString() == ""))
                {
                    objAUTHCONFIRMPAYMENT.Identifier = Identifier;
                    objAUTHCONFIRMPAYMENT.RequestUUID = RequestUUID;
                    objAUTHCONFIRMPAYMENT.TransactionId = TransactionId;
                    objAUTHCONFIRMPAYMENT.CorporateCode = CorporateCode;
                    objAUTHCONFIRMPAYMENT.ClientUniqueID = "";
                    // "111" marks every failure in this method; "000" is set only after
                    // Transaction_Posting returns true.
                    objAUTHCONFIRMPAYMENT.Successflag = "111";
                    objAUTHCONFIRMPAYMENT.ErrorCode = "06";
                    objAUTHCONFIRMPAYMENT.ErrorDescription = "RequestUUID is Invalid.";
                    // Log format shared by the failure branches: quoted identifier, UUID,
                    // transaction id, flag, code and description, separated by commas.
                    objLogFile.WriteLog(objLogFile.LOGFILENAME, "'" + objAUTHCONFIRMPAYMENT.Identifier + "'" + "," + "'" + objAUTHCONFIRMPAYMENT.RequestUUID + "'" + "," + "'" + objAUTHCONFIRMPAYMENT.TransactionId + "'" + "," + "'" + objAUTHCONFIRMPAYMENT.Successflag + "'" + "," + "'" + objAUTHCONFIRMPAYMENT.ErrorCode + "'" + "," + "'" + objAUTHCONFIRMPAYMENT.ErrorDescription + "'");
                    // Writes the rejected request with empty branch code and account id, since
                    // RequestUUID has not been separated yet. The position that the later update
                    // fills with Globalvar.TransPostId is passed as "" at creation.
                    Methodstatus = objTransaction.CreateEntryInTransactionPostingTbl(Identifier, RequestUUID, TransactionId, RequestDatetime, CorporateCode, BrnCode.Trim().ToString(), AccountId.Trim().ToString(), TransactionAmount, PaymentMode, ChequeDate, ChequeNumber, MicrNumber, PaymentFlag, PaymentType, objAUTHCONFIRMPAYMENT.Successflag.ToString(), objAUTHCONFIRMPAYMENT.ErrorCode.ToString(), objAUTHCONFIRMPAYMENT.ErrorDescription.ToString(), "", UTRNo, RemitterIFSC, BeneficiaryName, RemitterName, RemitterAcid);
                    // The insert result only chooses the log message; the response keeps code 06
                    // either way.
                    if (Methodstatus == true)
                    {
                        objLogFile.WriteLog(objLogFile.LOGFILENAME, "Values  are inserted into NEFTTRtGSTransactionPostingTbl successfully.:Validating RequestUUID");
                    }
                    else
                    {
                        objLogFile.WriteLog(objLogFile.LOGFILENAME, "Error While Inserting values in NEFTTRtGSTransactionPostingTbl :Validating RequestUUID");
                    }
                }

                //case2: Checking Validations  for TransactionID

                else if ((TransactionId == null) || (TransactionId.Trim().ToString() == ""))
                {
                    objAUTHCONFIRMPAYMENT.Identifier = Identifier;
                    objAUTHCONFIRMPAYMENT.RequestUUID = RequestUUID;
                    objAUTHCONFIRMPAYMENT.TransactionId = TransactionId;
                    objAUTHCONFIRMPAYMENT.CorporateCode = CorporateCode;
                    objAUTHCONFIRMPAYMENT.ClientUniqueID = "";
                    objAUTHCONFIRMPAYMENT.Successflag = "111";
                    objAUTHCONFIRMPAYMENT.ErrorCode = "07";
                    objAUTHCONFIRMPAYMENT.ErrorDescription = "TransactionId is Invalid.";
                    objLogFile.WriteLog(objLogFile.LOGFILENAME, "'" + objAUTHCONFIRMPAYMENT.Identifier + "'" + "," + "'" + objAUTHCONFIRMPAYMENT.RequestUUID + "'" + "," + "'" + objAUTHCONFIRMPAYMENT.TransactionId + "'" + "," + "'" + objAUTHCONFIRMPAYMENT.Successflag + "'" + "," + "'" + objAUTHCONFIRMPAYMENT.ErrorCode + "'" + "," + "'" + objAUTHCONFIRMPAYMENT.ErrorDescription + "'");
                    Methodstatus = objTransaction.CreateEntryInTransactionPostingTbl(Identifier, RequestUUID, TransactionId, RequestDatetime, CorporateCode, BrnCode.Trim().ToString(), AccountId.Trim().ToString(), TransactionAmount, PaymentMode, ChequeDate, ChequeNumber, MicrNumber, PaymentFlag, PaymentType, objAUTHCONFIRMPAYMENT.Successflag.ToString(), objAUTHCONFIRMPAYMENT.ErrorCode.ToString(), objAUTHCONFIRMPAYMENT.ErrorDescription.ToString(), "", UTRNo, RemitterIFSC, BeneficiaryName, RemitterName, RemitterAcid);
                    if (Methodstatus == true)
                    {
                        objLogFile.WriteLog(objLogFile.LOGFILENAME, "Values  are inserted into NEFTTRtGSTransactionPostingTbl successfully.:Validating TransactionId");
                    }
                    else
                    {
                        objLogFile.WriteLog(objLogFile.LOGFILENAME, "Error While Inserting values in NEFTTRtGSTransactionPostingTbl :Validating TransactionId");
                    }

                }

                //case3: Checking Validations  For Request Datetime

                else if ((RequestDatetime == null) || (RequestDatetime.Trim().ToString() == ""))
                {
                    objAUTHCONFIRMPAYMENT.Identifier = Identifier;
                    objAUTHCONFIRMPAYMENT.RequestUUID = RequestUUID;
                    objAUTHCONFIRMPAYMENT.TransactionId = TransactionId;
                    objAUTHCONFIRMPAYMENT.CorporateCode = CorporateCode;
                    objAUTHCONFIRMPAYMENT.ClientUniqueID = "";
                    objAUTHCONFIRMPAYMENT.Successflag = "111";
                    objAUTHCONFIRMPAYMENT.ErrorCode = "08";
                    objAUTHCONFIRMPAYMENT.ErrorDescription = "Request DateTime is Invalid.";
                    objLogFile.WriteLog(objLogFile.LOGFILENAME, "'" + objAUTHCONFIRMPAYMENT.Identifier + "'" + "," + "'" + objAUTHCONFIRMPAYMENT.RequestUUID + "'" + "," + "'" + objAUTHCONFIRMPAYMENT.TransactionId + "'" + "," + "'" + objAUTHCONFIRMPAYMENT.Successflag + "'" + "," + "'" + objAUTHCONFIRMPAYMENT.ErrorCode + "'" + "," + "'" + objAUTHCONFIRMPAYMENT.ErrorDescription + "'");

                    Methodstatus = objTransaction.CreateEntryInTransactionPostingTbl(Identifier, RequestUUID, TransactionId, RequestDatetime, CorporateCode, BrnCode.Trim().ToString(), AccountId.Trim().ToString(), TransactionAmount, PaymentMode, ChequeDate, ChequeNumber, MicrNumber, PaymentFlag, PaymentType, objAUTHCONFIRMPAYMENT.Successflag.ToString(), objAUTHCONFIRMPAYMENT.ErrorCode.ToString(), objAUTHCONFIRMPAYMENT.ErrorDescription.ToString(), "", UTRNo, RemitterIFSC, BeneficiaryName, RemitterName, RemitterAcid);
                    if (Methodstatus == true)
                    {
                        objLogFile.WriteLog(objLogFile.LOGFILENAME, "Values  are inserted into NEFTTRtGSTransactionPostingTbl successfully.:Validating TransactionId");
                    }
                    else
                    {
                        objLogFile.WriteLog(objLogFile.LOGFILENAME, "Error While Inserting values in NEFTTRtGSTransactionPostingTbl :Validating TransactionId");
                    }
                }

                //case4: Checking Validations  for CorporateCode

                else if ((CorporateCode == null) || (CorporateCode.Trim().ToString() == ""))
                {
                    objAUTHCONFIRMPAYMENT.Identifier = Identifier;
                    objAUTHCONFIRMPAYMENT.RequestUUID = RequestUUID;
                    objAUTHCONFIRMPAYMENT.TransactionId = TransactionId;
                    objAUTHCONFIRMPAYMENT.CorporateCode = CorporateCode;
                    objAUTHCONFIRMPAYMENT.ClientUniqueID = "";
                    objAUTHCONFIRMPAYMENT.Successflag = "111";
                    objAUTHCONFIRMPAYMENT.ErrorCode = "09";
                    objAUTHCONFIRMPAYMENT.ErrorDescription = "Corporate code is Invalid.";
                    objLogFile.WriteLog(objLogFile.LOGFILENAME, "'" + objAUTHCONFIRMPAYMENT.Identifier + "'" + "," + "'" + objAUTHCONFIRMPAYMENT.RequestUUID + "'" + "," + "'" + objAUTHCONFIRMPAYMENT.TransactionId + "'" + "," + "'" + objAUTHCONFIRMPAYMENT.Successflag + "'" + "," + "'" + objAUTHCONFIRMPAYMENT.ErrorCode + "'" + "," + "'" + objAUTHCONFIRMPAYMENT.ErrorDescription + "'");
                    Methodstatus = objTransaction.CreateEntryInTransactionPostingTbl(Identifier, RequestUUID, TransactionId, RequestDatetime, CorporateCode, BrnCode.Trim().ToString(), AccountId.Trim().ToString(), TransactionAmount, PaymentMode, ChequeDate, ChequeNumber, MicrNumber, PaymentFlag, PaymentType, objAUTHCONFIRMPAYMENT.Successflag.ToString(), objAUTHCONFIRMPAYMENT.ErrorCode.ToString(), objAUTHCONFIRMPAYMENT.ErrorDescription.ToString(), "", UTRNo, RemitterIFSC, BeneficiaryName, RemitterName, RemitterAcid);
                    if (Methodstatus == true)
                    {
                        objLogFile.WriteLog(objLogFile.LOGFILENAME, "Values  are inserted into NEFTTRtGSTransactionPostingTbl successfully.:Validating Corporatecode");
                    }
                    else
                    {
                        objLogFile.WriteLog(objLogFile.LOGFILENAME, "Error While Inserting values in NEFTTRtGSTransactionPostingTbl :validating Corporatecode");
                    }
                }


                //case5: Checking Validations  For TransactionAmount

                else if (TransactionAmount <= 0)
                {
                    objAUTHCONFIRMPAYMENT.Identifier = Identifier;
                    objAUTHCONFIRMPAYMENT.RequestUUID = RequestUUID;
                    objAUTHCONFIRMPAYMENT.TransactionId = TransactionId;
                    objAUTHCONFIRMPAYMENT.CorporateCode = CorporateCode;
                    objAUTHCONFIRMPAYMENT.ClientUniqueID = "";
                    objAUTHCONFIRMPAYMENT.Successflag = "111";
                    objAUTHCONFIRMPAYMENT.ErrorCode = "10";
                    objAUTHCONFIRMPAYMENT.ErrorDescription = "Transaction Amount is Invalid.";
                    objLogFile.WriteLog(objLogFile.LOGFILENAME, "'" + objAUTHCONFIRMPAYMENT.Identifier + "'" + "," + "'" + objAUTHCONFIRMPAYMENT.RequestUUID + "'" + "," + "'" + objAUTHCONFIRMPAYMENT.TransactionId + "'" + "," + "'" + objAUTHCONFIRMPAYMENT.Successflag + "'" + "," + "'" + objAUTHCONFIRMPAYMENT.ErrorCode + "'" + "," + "'" + objAUTHCONFIRMPAYMENT.ErrorDescription + "'");
                    Methodstatus = objTransaction.CreateEntryInTransactionPostingTbl(Identifier, RequestUUID, TransactionId, RequestDatetime, CorporateCode, BrnCode.Trim().ToString(), AccountId.Trim().ToString(), TransactionAmount, PaymentMode, ChequeDate, ChequeNumber, MicrNumber, PaymentFlag, PaymentType, objAUTHCONFIRMPAYMENT.Successflag.ToString(), objAUTHCONFIRMPAYMENT.ErrorCode.ToString(), objAUTHCONFIRMPAYMENT.ErrorDescription.ToString(), "", UTRNo, RemitterIFSC, BeneficiaryName, RemitterName, RemitterAcid);
                    if (Methodstatus == true)
                    {
                        objLogFile.WriteLog(objLogFile.LOGFILENAME, "Values  are inserted into NEFTTRtGSTransactionPostingTbl successfully.:validating TransactionAmount");
                    }
                    else
                    {
                        objLogFile.WriteLog(objLogFile.LOGFILENAME, "Error While Inserting values in NEFTTRtGSTransactionPostingTbl :Validating TransactionAmount");
                    }

                }

                //case6: Checking Validations  for PaymentMode

                else if ((PaymentMode == null) || (PaymentMode.ToString() == ""))
                {
                    objAUTHCONFIRMPAYMENT.Identifier = Identifier;
                    objAUTHCONFIRMPAYMENT.RequestUUID = RequestUUID;
                    objAUTHCONFIRMPAYMENT.TransactionId = TransactionId;
                    objAUTHCONFIRMPAYMENT.CorporateCode = CorporateCode;
                    objAUTHCONFIRMPAYMENT.ClientUniqueID = "";
                    objAUTHCONFIRMPAYMENT.Successflag = "111";
                    objAUTHCONFIRMPAYMENT.ErrorCode = "11";
                    objAUTHCONFIRMPAYMENT.ErrorDescription = "Payment Mode is Invalid.";
                    objLogFile.WriteLog(objLogFile.LOGFILENAME, "'" + objAUTHCONFIRMPAYMENT.Identifier + "'" + "," + "'" + objAUTHCONFIRMPAYMENT.RequestUUID + "'" + "," + "'" + objAUTHCONFIRMPAYMENT.TransactionId + "'" + "," + "'" + objAUTHCONFIRMPAYMENT.Successflag + "'" + "," + "'" + objAUTHCONFIRMPAYMENT.ErrorCode + "'" + "," + "'" + objAUTHCONFIRMPAYMENT.ErrorDescription + "'");
                    Methodstatus = objTransaction.CreateEntryInTransactionPostingTbl(Identifier, RequestUUID, TransactionId, RequestDatetime, CorporateCode, BrnCode.Trim().ToString(), AccountId.Trim().ToString(), TransactionAmount, PaymentMode, ChequeDate, ChequeNumber, MicrNumber, PaymentFlag, PaymentType, objAUTHCONFIRMPAYMENT.Successflag.ToString(), objAUTHCONFIRMPAYMENT.ErrorCode.ToString(), objAUTHCONFIRMPAYMENT.ErrorDescription.ToString(), "", UTRNo, RemitterIFSC, BeneficiaryName, RemitterName, RemitterAcid);
                    if (Methodstatus == true)
                    {
                        objLogFile.WriteLog(objLogFile.LOGFILENAME, "Values  are inserted into NEFTTRtGSTransactionPostingTbl successfully.:validating PaymentMode");
                    }
                    else
                    {
                        objLogFile.WriteLog(objLogFile.LOGFILENAME, "Error While Inserting values in NEFTTRtGSTransactionPostingTbl :Validating PaymentMode");
                    }

                }


                //case7: Checking Validations  for PaymentFlag

                else if ((PaymentFlag == null) || (PaymentFlag.ToString() == ""))
                {
                    objAUTHCONFIRMPAYMENT.Identifier = Identifier;
                    objAUTHCONFIRMPAYMENT.RequestUUID = RequestUUID;
                    objAUTHCONFIRMPAYMENT.TransactionId = TransactionId;
                    objAUTHCONFIRMPAYMENT.CorporateCode = CorporateCode;
                    objAUTHCONFIRMPAYMENT.ClientUniqueID = "";
                    objAUTHCONFIRMPAYMENT.Successflag = "111";
                    objAUTHCONFIRMPAYMENT.ErrorCode = "12";
                    objAUTHCONFIRMPAYMENT.ErrorDescription = "Payment Flag is Invalid.";
                    objLogFile.WriteLog(objLogFile.LOGFILENAME, "'" + objAUTHCONFIRMPAYMENT.Identifier + "'" + "," + "'" + objAUTHCONFIRMPAYMENT.RequestUUID + "'" + "," + "'" + objAUTHCONFIRMPAYMENT.TransactionId + "'" + "," + "'" + objAUTHCONFIRMPAYMENT.Successflag + "'" + "," + "'" + objAUTHCONFIRMPAYMENT.ErrorCode + "'" + "," + "'" + objAUTHCONFIRMPAYMENT.ErrorDescription + "'");
                    Methodstatus = objTransaction.CreateEntryInTransactionPostingTbl(Identifier, RequestUUID, TransactionId, RequestDatetime, CorporateCode, BrnCode.Trim().ToString(), AccountId.Trim().ToString(), TransactionAmount, PaymentMode, ChequeDate, ChequeNumber, MicrNumber, PaymentFlag, PaymentType, objAUTHCONFIRMPAYMENT.Successflag.ToString(), objAUTHCONFIRMPAYMENT.ErrorCode.ToString(), objAUTHCONFIRMPAYMENT.ErrorDescription.ToString(), "", UTRNo, RemitterIFSC, BeneficiaryName, RemitterName, RemitterAcid);
                    if (Methodstatus == true)
                    {
                        objLogFile.WriteLog(objLogFile.LOGFILENAME, "Values  are inserted into NEFTTRtGSTransactionPostingTbl successfully.:validating PaymentFlag");
                    }
                    else
                    {
                        objLogFile.WriteLog(objLogFile.LOGFILENAME, "Error While Inserting values in NEFTTRtGSTransactionPostingTbl :Validating PaymentFlag");
                    }
                }



                //case8: Checking Validations  for PaymentType

                else if ((PaymentType == null) || (PaymentType.ToString() == ""))
                {
                    objAUTHCONFIRMPAYMENT.Identifier = Identifier;
                    objAUTHCONFIRMPAYMENT.RequestUUID = RequestUUID;
                    objAUTHCONFIRMPAYMENT.TransactionId = TransactionId;
                    objAUTHCONFIRMPAYMENT.CorporateCode = CorporateCode;
                    objAUTHCONFIRMPAYMENT.ClientUniqueID = "";
                    objAUTHCONFIRMPAYMENT.Successflag = "111";
                    objAUTHCONFIRMPAYMENT.ErrorCode = "13";
                    objAUTHCONFIRMPAYMENT.ErrorDescription = "Payment Type is Invalid.";
                    objLogFile.WriteLog(objLogFile.LOGFILENAME, "'" + objAUTHCONFIRMPAYMENT.Identifier + "'" + "," + "'" + objAUTHCONFIRMPAYMENT.RequestUUID + "'" + "," + "'" + objAUTHCONFIRMPAYMENT.TransactionId + "'" + "," + "'" + objAUTHCONFIRMPAYMENT.Successflag + "'" + "," + "'" + objAUTHCONFIRMPAYMENT.ErrorCode + "'" + "," + "'" + objAUTHCONFIRMPAYMENT.ErrorDescription + "'");
                    Methodstatus = objTransaction.CreateEntryInTransactionPostingTbl(Identifier, RequestUUID, TransactionId, RequestDatetime, CorporateCode, BrnCode.Trim().ToString(), AccountId.Trim().ToString(), TransactionAmount, PaymentMode, ChequeDate, ChequeNumber, MicrNumber, PaymentFlag, PaymentType, objAUTHCONFIRMPAYMENT.Successflag.ToString(), objAUTHCONFIRMPAYMENT.ErrorCode.ToString(), objAUTHCONFIRMPAYMENT.ErrorDescription.ToString(), "", UTRNo, RemitterIFSC, BeneficiaryName, RemitterName, RemitterAcid);
                    if (Methodstatus == true)
                    {
                        objLogFile.WriteLog(objLogFile.LOGFILENAME, "Values  are inserted into NEFTTRtGSTransactionPostingTbl successfully.:validating PaymentType");
                    }
                    else
                    {
                        objLogFile.WriteLog(objLogFile.LOGFILENAME, "Error While Inserting values in NEFTTRtGSTransactionPostingTbl :Validating PaymentType");
                    }

                }



                //case9: Checking Validations  for UTRNumber

                else if ((UTRNo == null) || (UTRNo.ToString() == ""))
                {
                    objAUTHCONFIRMPAYMENT.Identifier = Identifier;
                    objAUTHCONFIRMPAYMENT.RequestUUID = RequestUUID;
                    objAUTHCONFIRMPAYMENT.TransactionId = TransactionId;
                    objAUTHCONFIRMPAYMENT.CorporateCode = CorporateCode;
                    objAUTHCONFIRMPAYMENT.ClientUniqueID = "";
                    objAUTHCONFIRMPAYMENT.Successflag = "111";
                    objAUTHCONFIRMPAYMENT.ErrorCode = "15";
                    objAUTHCONFIRMPAYMENT.ErrorDescription = "UTR Number  is Invalid.";
                    objLogFile.WriteLog(objLogFile.LOGFILENAME, "'" + objAUTHCONFIRMPAYMENT.Identifier + "'" + "," + "'" + objAUTHCONFIRMPAYMENT.RequestUUID + "'" + "," + "'" + objAUTHCONFIRMPAYMENT.TransactionId + "'" + "," + "'" + objAUTHCONFIRMPAYMENT.Successflag + "'" + "," + "'" + objAUTHCONFIRMPAYMENT.ErrorCode + "'" + "," + "'" + objAUTHCONFIRMPAYMENT.ErrorDescription + "'");
                    Methodstatus = objTransaction.CreateEntryInTransactionPostingTbl(Identifier, RequestUUID, TransactionId, RequestDatetime, CorporateCode, BrnCode.Trim().ToString(), AccountId.Trim().ToString(), TransactionAmount, PaymentMode, ChequeDate, ChequeNumber, MicrNumber, PaymentFlag, PaymentType, objAUTHCONFIRMPAYMENT.Successflag.ToString(), objAUTHCONFIRMPAYMENT.ErrorCode.ToString(), objAUTHCONFIRMPAYMENT.ErrorDescription.ToString(), "", UTRNo, RemitterIFSC, BeneficiaryName, RemitterName, RemitterAcid);
                    if (Methodstatus == true)
                    {
                        objLogFile.WriteLog(objLogFile.LOGFILENAME, "Values  are inserted into NEFTTRtGSTransactionPostingTbl successfully.:validating UTRNumber");
                    }
                    else
                    {
                        objLogFile.WriteLog(objLogFile.LOGFILENAME, "Error While Inserting values in NEFTTRtGSTransactionPostingTbl :Validating UTRNumber");
                    }
                }



                //case10: Checking Validations  For RemitterIFSc

                else if (((RemitterIFSC.ToString() == "") || (RemitterIFSC.ToString() == null)) && PaymentType != "TRANSFER")
                {
                    objAUTHCONFIRMPAYMENT.Identifier = Identifier;
                    objAUTHCONFIRMPAYMENT.RequestUUID = RequestUUID;
                    objAUTHCONFIRMPAYMENT.TransactionId = TransactionId;
                    objAUTHCONFIRMPAYMENT.CorporateCode = CorporateCode;
                    objAUTHCONFIRMPAYMENT.ClientUniqueID = "";
                    objAUTHCONFIRMPAYMENT.Successflag = "111";
                    objAUTHCONFIRMPAYMENT.ErrorCode = "16";
                    objAUTHCONFIRMPAYMENT.ErrorDescription = "Remitter IFSC is Invalid.";
                    objLogFile.WriteLog(objLogFile.LOGFILENAME, "'" + objAUTHCONFIRMPAYMENT.Identifier + "'" + "," + "'" + objAUTHCONFIRMPAYMENT.RequestUUID + "'" + "," + "'" + objAUTHCONFIRMPAYMENT.TransactionId + "'" + "," + "'" + objAUTHCONFIRMPAYMENT.Successflag + "'" + "," + "'" + objAUTHCONFIRMPAYMENT.ErrorCode + "'" + "," + "'" + objAUTHCONFIRMPAYMENT.ErrorDescription + "'");
                    Methodstatus = objTransaction.CreateEntryInTransactionPostingTbl(Identifier, RequestUUID, TransactionId, RequestDatetime, CorporateCode, BrnCode.Trim().ToString(), AccountId.Trim().ToString(), TransactionAmount, PaymentMode, ChequeDate, ChequeNumber, MicrNumber, PaymentFlag, PaymentType, objAUTHCONFIRMPAYMENT.Successflag.ToString(), objAUTHCONFIRMPAYMENT.ErrorCode.ToString(), objAUTHCONFIRMPAYMENT.ErrorDescription.ToString(), "", UTRNo, RemitterIFSC, BeneficiaryName, RemitterName, RemitterAcid);
                    if (Methodstatus == true)
                    {
                        objLogFile.WriteLog(objLogFile.LOGFILENAME, "Values  are inserted into NEFTTRtGSTransactionPostingTbl successfully.:validating RemitterIFSC");
                    }
                    else
                    {
                        objLogFile.WriteLog(objLogFile.LOGFILENAME, "Error While Inserting values in NEFTTRtGSTransactionPostingTbl :Validating RemitterIFSC");
                    }
                }

                //case11: Checking Validations  For BeneficiaryName

                else if ((BeneficiaryName == null) || (BeneficiaryName.ToString() == ""))
                {
                    objAUTHCONFIRMPAYMENT.Identifier = Identifier;
                    objAUTHCONFIRMPAYMENT.RequestUUID = RequestUUID;
                    objAUTHCONFIRMPAYMENT.TransactionId = TransactionId;
                    objAUTHCONFIRMPAYMENT.CorporateCode = CorporateCode;
                    objAUTHCONFIRMPAYMENT.ClientUniqueID = "";
                    objAUTHCONFIRMPAYMENT.Successflag = "111";
                    objAUTHCONFIRMPAYMENT.ErrorCode = "17";
                    objAUTHCONFIRMPAYMENT.ErrorDescription = "Beneficiary Name is Invalid.";
                    objLogFile.WriteLog(objLogFile.LOGFILENAME, "'" + objAUTHCONFIRMPAYMENT.Identifier + "'" + "," + "'" + objAUTHCONFIRMPAYMENT.RequestUUID + "'" + "," + "'" + objAUTHCONFIRMPAYMENT.TransactionId + "'" + "," + "'" + objAUTHCONFIRMPAYMENT.Successflag + "'" + "," + "'" + objAUTHCONFIRMPAYMENT.ErrorCode + "'" + "," + "'" + objAUTHCONFIRMPAYMENT.ErrorDescription + "'");
                    Methodstatus = objTransaction.CreateEntryInTransactionPostingTbl(Identifier, RequestUUID, TransactionId, RequestDatetime, CorporateCode, BrnCode.Trim().ToString(), AccountId.Trim().ToString(), TransactionAmount, PaymentMode, ChequeDate, ChequeNumber, MicrNumber, PaymentFlag, PaymentType, objAUTHCONFIRMPAYMENT.Successflag.ToString(), objAUTHCONFIRMPAYMENT.ErrorCode.ToString(), objAUTHCONFIRMPAYMENT.ErrorDescription.ToString(), "", UTRNo, RemitterIFSC, BeneficiaryName, RemitterName, RemitterAcid);
                    if (Methodstatus == true)
                    {
                        objLogFile.WriteLog(objLogFile.LOGFILENAME, "Values  are inserted into NEFTTRtGSTransactionPostingTbl successfully.:validating BeneficiaryName");
                    }
                    else
                    {
                        objLogFile.WriteLog(objLogFile.LOGFILENAME, "Error While Inserting values in NEFTTRtGSTransactionPostingTbl :Validating BeneficiaryName");
                    }
                }


                //case12: Checking Validations  For RemitterName

                else if ((RemitterName == null) || (RemitterName.ToString() == ""))
                {
                    objAUTHCONFIRMPAYMENT.Identifier = Identifier;
                    objAUTHCONFIRMPAYMENT.RequestUUID = RequestUUID;
                    objAUTHCONFIRMPAYMENT.TransactionId = TransactionId;
                    objAUTHCONFIRMPAYMENT.CorporateCode = CorporateCode;
                    objAUTHCONFIRMPAYMENT.ClientUniqueID = "";
                    objAUTHCONFIRMPAYMENT.Successflag = "111";
                    objAUTHCONFIRMPAYMENT.ErrorCode = "18";
                    objAUTHCONFIRMPAYMENT.ErrorDescription = "Remitter Name is Invalid.";
                    objLogFile.WriteLog(objLogFile.LOGFILENAME, "'" + objAUTHCONFIRMPAYMENT.Identifier + "'" + "," + "'" + objAUTHCONFIRMPAYMENT.RequestUUID + "'" + "," + "'" + objAUTHCONFIRMPAYMENT.TransactionId + "'" + "," + "'" + objAUTHCONFIRMPAYMENT.Successflag + "'" + "," + "'" + objAUTHCONFIRMPAYMENT.ErrorCode + "'" + "," + "'" + objAUTHCONFIRMPAYMENT.ErrorDescription + "'");
                    Methodstatus = objTransaction.CreateEntryInTransactionPostingTbl(Identifier, RequestUUID, TransactionId, RequestDatetime, CorporateCode, BrnCode.Trim().ToString(), AccountId.Trim().ToString(), TransactionAmount, PaymentMode, ChequeDate, ChequeNumber, MicrNumber, PaymentFlag, PaymentType, objAUTHCONFIRMPAYMENT.Successflag.ToString(), objAUTHCONFIRMPAYMENT.ErrorCode.ToString(), objAUTHCONFIRMPAYMENT.ErrorDescription.ToString(), "", UTRNo, RemitterIFSC, BeneficiaryName, RemitterName, RemitterAcid);
                    if (Methodstatus == true)
                    {
                        objLogFile.WriteLog(objLogFile.LOGFILENAME, "Values  are inserted into NEFTTRtGSTransactionPostingTbl successfully.:validating RemitterName");
                    }
                    else
                    {
                        objLogFile.WriteLog(objLogFile.LOGFILENAME, "Error While Inserting values in NEFTTRtGSTransactionPostingTbl :Validating RemitterName");
                    }
                }


                //Case13: Checking Validations  For RemitterAcid

                else if ((RemitterAcid == null) || (RemitterAcid.ToString() == ""))
                {
                    objAUTHCONFIRMPAYMENT.Identifier = Identifier;
                    objAUTHCONFIRMPAYMENT.RequestUUID = RequestUUID;
                    objAUTHCONFIRMPAYMENT.TransactionId = TransactionId;
                    objAUTHCONFIRMPAYMENT.CorporateCode = CorporateCode;
                    objAUTHCONFIRMPAYMENT.ClientUniqueID = "";
                    objAUTHCONFIRMPAYMENT.Successflag = "111";
                    objAUTHCONFIRMPAYMENT.ErrorCode = "19";
                    objAUTHCONFIRMPAYMENT.ErrorDescription = "Remitter AccountNo is Invalid.";
                    objLogFile.WriteLog(objLogFile.LOGFILENAME, "'" + objAUTHCONFIRMPAYMENT.Identifier + "'" + "," + "'" + objAUTHCONFIRMPAYMENT.RequestUUID + "'" + "," + "'" + objAUTHCONFIRMPAYMENT.TransactionId + "'" + "," + "'" + objAUTHCONFIRMPAYMENT.Successflag + "'" + "," + "'" + objAUTHCONFIRMPAYMENT.ErrorCode + "'" + "," + "'" + objAUTHCONFIRMPAYMENT.ErrorDescription + "'");
                    Methodstatus = objTransaction.CreateEntryInTransactionPostingTbl(Identifier, RequestUUID, TransactionId, RequestDatetime, CorporateCode, BrnCode.Trim().ToString(), AccountId.Trim().ToString(), TransactionAmount, PaymentMode, ChequeDate, ChequeNumber, MicrNumber, PaymentFlag, PaymentType, objAUTHCONFIRMPAYMENT.Successflag.ToString(), objAUTHCONFIRMPAYMENT.ErrorCode.ToString(), objAUTHCONFIRMPAYMENT.ErrorDescription.ToString(), "", UTRNo, RemitterIFSC, BeneficiaryName, RemitterName, RemitterAcid);
                    if (Methodstatus == true)
                    {
                        objLogFile.WriteLog(objLogFile.LOGFILENAME, "Values  are inserted into NEFTTRtGSTransactionPostingTbl successfully.:validating RemitterAccountNo");
                    }
                    else
                    {
                        objLogFile.WriteLog(objLogFile.LOGFILENAME, "Error While Inserting values in NEFTTRtGSTransactionPostingTbl :Validating RemitterAccountNo");
                    }

                }


                //Case14: Data is Correct

                else
                {
                    //**********Calling Transaction Posting Method***************
                    objTransaction.Identifier = Identifier;
                    objTransaction.RequestUUID = RequestUUID;
                    objTransaction.TransactionId = TransactionId;
                    objTransaction.RequestDatetime = RequestDatetime;
                    objTransaction.ClientUniqueID = "";
                    objTransaction.CorporateCode = CorporateCode;
                    objTransaction.TransactionAmount = TransactionAmount;
                    objTransaction.PaymentMode = PaymentMode;
                    objTransaction.ChequeDate = ChequeDate;
                    objTransaction.ChequeNumber = ChequeNumber;
                    objTransaction.MicrNumber = MicrNumber;
                    objTransaction.PaymentFlag = PaymentFlag;
                    objTransaction.PaymentType = PaymentType;
                    objTransaction.UTRNo = UTRNo;
                    objTransaction.RemitterIFSC = RemitterIFSC;
                    objTransaction.BeneficiaryName = BeneficiaryName;
                    objTransaction.RemitterName = RemitterName;
                    objTransaction.RemitterAcid = RemitterAcid;

                    //Checking for Success,Falied,Duplicate
                    if (PaymentFlag == "111")
                    {
                        objAUTHCONFIRMPAYMENT.Successflag = "111";
                        objAUTHCONFIRMPAYMENT.ErrorCode = "05";
                        objAUTHCONFIRMPAYMENT.ErrorDescription = "Payment Flag is Failed (111)";
                        objLogFile.WriteLog(objLogFile.LOGFILENAME, "'" + objAUTHCONFIRMPAYMENT.Identifier + "'" + "," + "'" + objAUTHCONFIRMPAYMENT.RequestUUID + "'" + "," + "'" + objAUTHCONFIRMPAYMENT.TransactionId + "'" + "," + "'" + objAUTHCONFIRMPAYMENT.Successflag + "'" + "," + "'" + objAUTHCONFIRMPAYMENT.ErrorCode + "'" + "," + "'" + objAUTHCONFIRMPAYMENT.ErrorDescription + "'");
                        Methodstatus = objTransaction.CreateEntryInTransactionPostingTbl(Identifier, RequestUUID, TransactionId, RequestDatetime, CorporateCode, BrnCode.Trim().ToString(), AccountId.Trim().ToString(), TransactionAmount, PaymentMode, ChequeDate, ChequeNumber, MicrNumber, PaymentFlag, PaymentType, objAUTHCONFIRMPAYMENT.Successflag.ToString(), objAUTHCONFIRMPAYMENT.ErrorCode.ToString(), objAUTHCONFIRMPAYMENT.ErrorDescription.ToString(), "", UTRNo, RemitterIFSC, BeneficiaryName, RemitterName, RemitterAcid);
                        if (Methodstatus == true)
                        {
                            objLogFile.WriteLog(objLogFile.LOGFILENAME, "Values  are inserted into NEFTTRtGSTransactionPostingTbl successfully.:falied PaymentFlag");
                        }
                        else
                        {
                            objLogFile.WriteLog(objLogFile.LOGFILENAME, "Error While Inserting values in NEFTTRtGSTransactionPostingTbl :falied PaymentFlag");
                        }

                    }

                    else
                    {
                        //Making Corporate Code, 
                        objPS.SeparationOfParameters(RequestUUID, BranLength);
                        CorCode = objPS.CorporateCode;
                        BranchCode = objPS.BranchCode;
                        AccountId = objPS.AccountId;

                        //Checking For Account Validation 
                        BrnCode = BranchCode.Trim().ToString();

                        //Matching Branch Code
                        objLogFile.WriteLog(objLogFile.LOGFILENAME, "Matching BranchCode ");
                        // An empty branch code after separation gives code 03. Unlike the earlier
                        // failures, this row carries the account id produced by the separation.
                        if (BrnCode == "")
                        {
                            objAUTHCONFIRMPAYMENT.Successflag = "111";
                            objAUTHCONFIRMPAYMENT.ErrorCode = "03";
                            objAUTHCONFIRMPAYMENT.ErrorDescription = "Branch Code Not Matching";
                            objLogFile.WriteLog(objLogFile.LOGFILENAME, "'" + objAUTHCONFIRMPAYMENT.Identifier + "'" + "," + "'" + objAUTHCONFIRMPAYMENT.RequestUUID + "'" + "," + "'" + objAUTHCONFIRMPAYMENT.TransactionId + "'" + "," + "'" + objAUTHCONFIRMPAYMENT.Successflag + "'" + "," + "'" + objAUTHCONFIRMPAYMENT.ErrorCode + "'" + "," + "'" + objAUTHCONFIRMPAYMENT.ErrorDescription + "'");
                            Methodstatus = objTransaction.CreateEntryInTransactionPostingTbl(Identifier, RequestUUID, TransactionId, RequestDatetime, CorporateCode, BrnCode.Trim().ToString(), AccountId.Trim().ToString(), TransactionAmount, PaymentMode, ChequeDate, ChequeNumber, MicrNumber, PaymentFlag, PaymentType, objAUTHCONFIRMPAYMENT.Successflag.ToString(), objAUTHCONFIRMPAYMENT.ErrorCode.ToString(), objAUTHCONFIRMPAYMENT.ErrorDescription.ToString(), "", UTRNo, RemitterIFSC, BeneficiaryName, RemitterName, RemitterAcid);
                            if (Methodstatus == true)
                            {
                                objLogFile.WriteLog(objLogFile.LOGFILENAME, "Values  are inserted into NEFTTRtGSTransactionPostingTbl successfully.:Matching BranchCode");

                            }
                            else
                            {
                                objLogFile.WriteLog(objLogFile.LOGFILENAME, "Error While Inserting values in NEFTTRtGSTransactionPostingTbl :Matching BranchCode");
                            }
                        }

                        //Validating Account Id
                        else
                        {
                            objLogFile.WriteLog(objLogFile.LOGFILENAME, "Validating Account Id");
                            Account ObjAccount = new Account();
                            // Receives the trimmed branch code and the untrimmed AccountId; a
                            // false result gives code 02.
                            AccountStatus = ObjAccount.AccountValidation(BrnCode, AccountId);
                            if (AccountStatus == false)
                            {
                                objAUTHCONFIRMPAYMENT.Successflag = "111";
                                objAUTHCONFIRMPAYMENT.ErrorCode = "02";
                                objAUTHCONFIRMPAYMENT.ErrorDescription = "This Account is Not Valid";
                                objLogFile.WriteLog(objLogFile.LOGFILENAME, "'" + objAUTHCONFIRMPAYMENT.Identifier + "'" + "," + "'" + objAUTHCONFIRMPAYMENT.RequestUUID + "'" + "," + "'" + objAUTHCONFIRMPAYMENT.TransactionId + "'" + "," + "'" + objAUTHCONFIRMPAYMENT.Successflag + "'" + "," + "'" + objAUTHCONFIRMPAYMENT.ErrorCode + "'" + "," + "'" + objAUTHCONFIRMPAYMENT.ErrorDescription + "'");

                                // This failure row is the first to carry both the separated branch
                                // code and account id.
                                Methodstatus = objTransaction.CreateEntryInTransactionPostingTbl(Identifier, RequestUUID, TransactionId, RequestDatetime, CorporateCode, BrnCode.Trim().ToString(), AccountId.Trim().ToString(), TransactionAmount, PaymentMode, ChequeDate, ChequeNumber, MicrNumber, PaymentFlag, PaymentType, objAUTHCONFIRMPAYMENT.Successflag.ToString(), objAUTHCONFIRMPAYMENT.ErrorCode.ToString(), objAUTHCONFIRMPAYMENT.ErrorDescription.ToString(), "", UTRNo, RemitterIFSC, BeneficiaryName, RemitterName, RemitterAcid);
                                if (Methodstatus == true)
                                {
                                    objLogFile.WriteLog(objLogFile.LOGFILENAME, "Values  are inserted into NEFTTRtGSTransactionPostingTbl successfully.:Validating Account Id");

                                }
                                else
                                {
                                    objLogFile.WriteLog(objLogFile.LOGFILENAME, "Error While Inserting values in NEFTTRtGSTransactionPostingTbl :Validating Account Id");
                                }
                            }
                            else
                            {
                                objLogFile.WriteLog(objLogFile.LOGFILENAME, "Checking Existing Entry");
                                //Checking is there any existing entry for the same request.


                                Resultstatus = objTransaction.CheckingAlreadyExistingEntry(Identifier, TransactionId, RequestDatetime);
                                //Existing entry checking
                                if (Resultstatus != false)//Is there any existing entry??
                                {
                                    objAUTHCONFIRMPAYMENT.Successflag = "111";
                                    objAUTHCONFIRMPAYMENT.ErrorCode = "04";
                                    objAUTHCONFIRMPAYMENT.ErrorDescription = "Transaction is Already Posted For the Request";
                                    objLogFile.WriteLog(objLogFile.LOGFILENAME, "'" + objAUTHCONFIRMPAYMENT.Identifier + "'" + "," + "'" + objAUTHCONFIRMPAYMENT.RequestUUID + "'" + "," + "'" + objAUTHCONFIRMPAYMENT.TransactionId + "'" + "," + "'" + objAUTHCONFIRMPAYMENT.Successflag + "'" + "," + "'" + objAUTHCONFIRMPAYMENT.ErrorCode + "'" + "," + "'" + objAUTHCONFIRMPAYMENT.ErrorDescription + "'");
                                }
                                else
                                {
                                    // The new row is created with empty flag, code and
                                    // description, so it stands as pending. Each branch below sets
                                    // the final response values, so these empty values never leave
                                    // the method in the response.
                                    objAUTHCONFIRMPAYMENT.Successflag = "";
                                    objAUTHCONFIRMPAYMENT.ErrorCode = "";
                                    objAUTHCONFIRMPAYMENT.ErrorDescription = "";
                                    //Creating Entry 
                                    objLogFile.WriteLog(objLogFile.LOGFILENAME, "Creating Entry in  Transaction Posting Log table ");
                                    Methodstatus = objTransaction.CreateEntryInTransactionPostingTbl(Identifier, RequestUUID, TransactionId, RequestDatetime, CorporateCode, BrnCode.Trim().ToString(), AccountId.Trim().ToString(), TransactionAmount, PaymentMode, ChequeDate, ChequeNumber, MicrNumber, PaymentFlag, PaymentType, objAUTHCONFIRMPAYMENT.Successflag.ToString(), objAUTHCONFIRMPAYMENT.ErrorCode.ToString(), objAUTHCONFIRMPAYMENT.ErrorDescription.ToString(), "", UTRNo, RemitterIFSC, BeneficiaryName, RemitterName, RemitterAcid);
                                    // If the insert fails, the answer is code 21 and nothing is
                                    // posted or looked up.
                                    if (Methodstatus == false)
                                    {
                                        objLogFile.WriteLog(objLogFile.LOGFILENAME, "Error While Inserting values in NEFTTRtGSTransactionPostingTbl :Calling Transaction Posting Method");
                                        objAUTHCONFIRMPAYMENT.Successflag = "111";
                                        objAUTHCONFIRMPAYMENT.ErrorCode = "21";
                                        objAUTHCONFIRMPAYMENT.ErrorDescription = "Error While inserting values in transaction log table";
                                        objLogFile.WriteLog(objLogFile.LOGFILENAME, objAUTHCONFIRMPAYMENT.Identifier + "','" + objAUTHCONFIRMPAYMENT.RequestUUID + "','" + objAUTHCONFIRMPAYMENT.TransactionId + "'" + "," + "'" + objAUTHCONFIRMPAYMENT.Successflag + "'" + "," + "'" + objAUTHCONFIRMPAYMENT.ErrorCode + "'" + "," + "'" + objAUTHCONFIRMPAYMENT.ErrorDescription + "'");
                                    }
                                    else
                                    {
                                        objLogFile.WriteLog(objLogFile.LOGFILENAME, "Values  are inserted into NEFTTRtGSTransactionPostingTbl successfully.:Calling Transaction Posting Method");
                                        // Pauses before reading the row back; the unit of 5 is
                                        // whatever TimePass.MyDelay defines.
                                        objT.MyDelay(5);
                                        //Fetching Client Unique ID
                                        strQuery = "select  Top 1 ClientUniqueId From NEFTTRtGSTransactionPostingTbl where branchcode='" + BranchCode.Trim().ToString().Replace("'", "''") + "' and accountid='" + AccountId.Trim().ToString().Replace("'", "''") + "' and  UTRNumber='" + UTRNo.Replace("'", "''") + "' and Paymenttype='" + PaymentType.Replace("'", "''") + "' and transactionamount='" + TransactionAmount + "' order by ClientUniqueId asc ";
                                        dtQuery = objNEFTDataAccess.GetData(strQuery);

                                        // With no matching row the answer is code 24, and the
                                        // pending row keeps the empty flags it was created with.
                                        if (dtQuery.Rows.Count > 0)
                                        {
                                            ClientUniqueId = dtQuery.Rows[0][0].ToString();

                                            //checking whether record is present or not//
                                            if (objTransaction.ClientUniqueID != ClientUniqueId)
                                            {
                                                objAUTHCONFIRMPAYMENT.Successflag = "111";
                                                objAUTHCONFIRMPAYMENT.ErrorCode = "22";
                                                objAUTHCONFIRMPAYMENT.ErrorDescription = "Error Duplicate entry found";
                                                objLogFile.WriteLog(objLogFile.LOGFILENAME, objAUTHCONFIRMPAYMENT.Identifier + "','" + objAUTHCONFIRMPAYMENT.RequestUUID + "','" + objAUTHCONFIRMPAYMENT.TransactionId + "'" + "," + "'" + objAUTHCONFIRMPAYMENT.Successflag + "'" + "," + "'" + objAUTHCONFIRMPAYMENT.ErrorCode + "'" + "," + "'" + objAUTHCONFIRMPAYMENT.ErrorDescription + "'");
                                            }
                                            else
                                            {
                                                // Posts using the fixed values "SYSAD" and "INR" and
                                                // an empty eighth argument. ChequeNumber and
                                                // RemitterIFSC cannot be null here because of the ""
                                                // defaults, and RemitterName and RemitterAcid passed
                                                // the non-empty checks.
                                                TransPosting = objTransaction.Transaction_Posting(BranchCode.Trim().ToString(), "SYSAD", TransactionAmount, "INR", AccountId.Trim().ToString(), ChequeNumber.Trim().ToString(), PaymentType.Trim().ToString(), "", RemitterName.Trim().ToString(), RemitterIFSC.Trim().ToString(), RemitterAcid.Trim().ToString(), UTRNo.ToString());

                                                // A true result gives "000" with empty error fields;
                                                // false gives code 20. Both outcomes go on to the
                                                // same row update.
                                                if (TransPosting == true)
                                                {
                                                    objAUTHCONFIRMPAYMENT.Successflag = "000";
                                                    objAUTHCONFIRMPAYMENT.ErrorCode = "";
                                                    objAUTHCONFIRMPAYMENT.ErrorDescription = "";
                                                    objLogFile.WriteLog(objLogFile.LOGFILENAME, objAUTHCONFIRMPAYMENT.Identifier + "','" + objAUTHCONFIRMPAYMENT.RequestUUID + "','" + objAUTHCONFIRMPAYMENT.TransactionId + "'" + "," + "'" + objAUTHCONFIRMPAYMENT.Successflag + "'" + "," + "'" + objAUTHCONFIRMPAYMENT.ErrorCode + "'" + "," + "'" + objAUTHCONFIRMPAYMENT.ErrorDescription + "'");

                                                }
                                                else
                                                {
                                                    objAUTHCONFIRMPAYMENT.Successflag = "111";
                                                    objAUTHCONFIRMPAYMENT.ErrorCode = "20";
                                                    objAUTHCONFIRMPAYMENT.ErrorDescription = "Error While Transaction Posting";
                                                    objLogFile.WriteLog(objLogFile.LOGFILENAME, objAUTHCONFIRMPAYMENT.Identifier + "','" + objAUTHCONFIRMPAYMENT.RequestUUID + "','" + objAUTHCONFIRMPAYMENT.TransactionId + "'" + "," + "'" + objAUTHCONFIRMPAYMENT.Successflag + "'" + "," + "'" + objAUTHCONFIRMPAYMENT.ErrorCode + "'" + "," + "'" + objAUTHCONFIRMPAYMENT.ErrorDescription + "'");
                                                }

                                                // This is the only place the pending row is updated.
                                                // It writes the final flags, Globalvar.TransPostId
                                                // as it stands after the posting call, and
                                                // ClientUniqueID converted to int. If that
                                                // conversion throws, the catch answers with code 23
                                                // even though Transaction_Posting has already run.
                                                objTransaction.UpdateEntryInTransactionPostingTbl(Identifier, RequestUUID, TransactionId, RequestDatetime, CorporateCode, BrnCode.Trim().ToString(), AccountId.Trim().ToString(), TransactionAmount, PaymentMode, ChequeDate, ChequeNumber, MicrNumber, PaymentFlag, PaymentType, objAUTHCONFIRMPAYMENT.Successflag.ToString(), objAUTHCONFIRMPAYMENT.ErrorCode.ToString(), objAUTHCONFIRMPAYMENT.ErrorDescription.ToString(), Globalvar.TransPostId.ToString(), UTRNo, RemitterIFSC, BeneficiaryName, RemitterName, RemitterAcid, Convert.ToInt32(objTransaction.ClientUniqueID));
                                            }
                                        }

                                        else
                                        {
                                            objAUTHCONFIRMPAYMENT.Successflag = "111";
                                            objAUTHCONFIRMPAYMENT.ErrorCode = "24";
                                            objAUTHCONFIRMPAYMENT.ErrorDescription = "Error While Fetching ClientUID";
                                            objLogFile.WriteLog(objLogFile.LOGFILENAME, objAUTHCONFIRMPAYMENT.Identifier + "','" + objAUTHCONFIRMPAYMENT.RequestUUID + "','" + objAUTHCONFIRMPAYMENT.TransactionId + "'" + "," + "'" + objAUTHCONFIRMPAYMENT.Successflag + "'" + "," + "'" + objAUTHCONFIRMPAYMENT.ErrorCode + "'" + "," + "'" + objAUTHCONFIRMPAYMENT.ErrorDescription + "'");
                                        }


                                    }

                                }
                            }
                        }
                    }
                }
                //Giving Record Number To Identify This records in tbl
                objAUTHCONFIRMPAYMENT.ClientUniqueID = objTransaction.ClientUniqueID;
                // Logs the final response, including the ClientUniqueID and CorporateCode that the
                // failure-branch log lines leave out.
                objLogFile.WriteLog(objLogFile.LOGFILENAME, "Response of Transaction Posting  Method send successfully." + " " + "'" + objAUTHCONFIRMPAYMENT.Identifier + "'" + "," + "'" + objAUTHCONFIRMPAYMENT.RequestUUID + "'" + "," + "'" + objAUTHCONFIRMPAYMENT.TransactionId + "'" + "," + "'" + objAUTHCONFIRMPAYMENT.ClientUniqueID + "'" + "," + "'" + objAUTHCONFIRMPAYMENT.CorporateCode + "'" + "," + "'" + objAUTHCONFIRMPAYMENT.Successflag + "'" + "," + "'" + objAUTHCONFIRMPAYMENT.ErrorCode + "'" + "," + "'" + objAUTHCONFIRMPAYMENT.ErrorDescription + "'");
                return objAUTHCONFIRMPAYMENT;


            }
            //Catch Block

            catch (Exception ex)
            {
                // Turns any exception thrown inside the try into code 23, using the exception
                // message as the description. The echo fields and ClientUniqueID are whatever had
                // been set before the throw.
                objAUTHCONFIRMPAYMENT.Successflag = "111";
                objAUTHCONFIRMPAYMENT.ErrorCode = "23";
                objAUTHCONFIRMPAYMENT.ErrorDescription = ex.Message;
                // Logs the same fields as the success log line, so both exits of the method can be
                // matched in the log by identifier and UUID.
                objLogFile.WriteLog(objLogFile.LOGFILENAME, "Failed To send Response of Transaction Posting  Method" + " " + "'" + objAUTHCONFIRMPAYMENT.Identifier + "'" + "," + "'" + objAUTHCONFIRMPAYMENT.RequestUUID + "'" + "," + "'" + objAUTHCONFIRMPAYMENT.TransactionId + "'" + "," + "'" + objAUTHCONFIRMPAYMENT.ClientUniqueID + "'" + "," + "'" + objAUTHCONFIRMPAYMENT.CorporateCode + "'" + "," + "'" + objAUTHCONFIRMPAYMENT.Successflag + "'" + "," + "'" + objAUTHCONFIRMPAYMENT.ErrorCode + "'" + "," + "'" + objAUTHCONFIRMPAYMENT.ErrorDescription + "'");
                return objAUTHCONFIRMPAYMENT;
            }
        }
    }
}
