/*
 * Answers one account-validation request. It reads the log folder and branch-code length from the
 * parameters table, checks the request's required fields in a fixed order, splits the RequestUUID
 * into branch code and account ID with ParametersSeparation, and asks Account whether that pair
 * exists. The outcome goes into RespParamForAccountValidation as a status flag (Y or F) and a
 * two-digit error code. Code 17 stands for any exception raised inside the try block. The request
 * is logged on arrival, its outcome is stored through Account.CreateEntryInAccountValidation, and
 * the response is logged again before it is returned.
 */
using System;
using System.Linq;
using System.Data;
using System.Xml.Serialization;

namespace BriviTia
{
    public class AccountValidationservice
    {
        /// <summary>
        /// Every path through the try block, including the catch, fills the same RespObj and
        /// returns it.
        /// </summary>
        public RespParamForAccountValidation ValidateAccountID(AccountWrap obj)
        {
            int Identifier = 0;
            string RequestUUID = obj.RequestUUID;
            string RequestDetails = obj.RequestDetails;
            string RequestDatetime = obj.RequestDatetime;
            string CorporateCode = obj.CorporateCode;

            string CorporateCodeFirst = "";
            string BranchCode = "";
            string AccountId = "";
            string DummyBranchCode = "";

            // logfile

            string LogFileName = "";
            string str = "";
            string Query = "";
            DataTable ParametersData = new DataTable();
            int BranchCodeLength = 0;
            // Check for error

            bool Result1 = false;

            bool Result2 = false;

            Account objAccount = new Account();

            RespParamForAccountValidation RespObj = new RespParamForAccountValidation();

            ParametersSeparation SeparationOfBranchCodeAccountId = new ParametersSeparation();

            BranchCode Search = new BranchCode();



            NEFTDataAccess objNEFTDataAccess = new NEFTDataAccess();
            // Both settings come from one query. A missing row leaves its default:
            // BranchCodeLength stays 0, and LogFileName stays empty, so the log name then begins
            // with the directory separator.
            Query = "select ParameterValue,parametername  from neftparameterstable where parametername in ('NEFTRTGSLogFilePath','BranchCodeLength')";
            // This query and the log setup run before the try block. A failure here, including a
            // BranchCodeLength value that does not convert to an integer, reaches the caller
            // instead of producing error code 17.
            ParametersData = objNEFTDataAccess.GetData(Query);
            if (ParametersData.Rows.Count > 0)
            {
                foreach (DataRow row in ParametersData.Rows)
                {
                    if (row["parametername"].ToString() == "NEFTRTGSLogFilePath")
                        LogFileName = row["ParameterValue"].ToString();
                    if (row["parametername"].ToString() == "BranchCodeLength")
                        BranchCodeLength = Convert.ToInt32(row["ParameterValue"].ToString());

                }

            }

            // LOG DIR

            LogFileName = LogFileName + System.IO.Path.DirectorySeparatorChar + "NEFTRTGS-ACVALLog";
            ProcessOutWardTransaction objLogFile = new ProcessOutWardTransaction(LogFileName);
            try
            {
                // The conversion happens inside the try block. An identifier that does not convert
                // therefore yields code 17, with RespObj.Identifier still 0.
                Identifier = Convert.ToInt32(obj.Identifier);
                str = "----------------------------------------------------------------------------------------------------------";
                // The dashed line must match exactly the string WriteLog compares against, so that
                // it is written without a timestamp.
                objLogFile.WriteLog(objLogFile.LOGFILENAME, str);

                str = "Request For Account Validation Method" + "'" + Identifier + "','" + RequestUUID + "','" + RequestDetails + "','" + RequestDatetime + "','" + CorporateCode + "'";
                objLogFile.WriteLog(objLogFile.LOGFILENAME, str);

                //For Checking of required Parameters.
                if (RequestUUID == null || RequestUUID.Trim().ToString() == "")
                {
                    // Fields are checked in the order RequestUUID (06), RequestDetails (14),
                    // RequestDatetime (08), CorporateCode (09). Only the first null or
                    // whitespace-only field is reported. These failures leave the stored branch
                    // code and account ID empty.
                    RespObj.Identifier = Identifier;
                    RespObj.RequestUUID = RequestUUID;
                    RespObj.RequestDetails = RequestDetails;
                    RespObj.StatusFlag = "F";
                    RespObj.CorporateCode = CorporateCode;
                    RespObj.ErrorCode = "06";
                    RespObj.ErrorDescription = "RequestUUID is Invalid.";
                }
                else if (RequestDetails == null || RequestDetails.Trim().ToString() == "")
                {
                    RespObj.Identifier = Identifier;
                    RespObj.RequestUUID = RequestUUID;
                    RespObj.RequestDetails = RequestDetails;
                    RespObj.StatusFlag = "F";
                    RespObj.CorporateCode = CorporateCode;
                    RespObj.ErrorCode = "14";
                    RespObj.ErrorDescription = "RequestDetails is Invalid.";
                }
                else if (RequestDatetime == null || RequestDatetime.Trim().ToString() == "")
                {
                    RespObj.Identifier = Identifier;
                    RespObj.RequestUUID = RequestUUID;
                    RespObj.RequestDetails = RequestDetails;
                    RespObj.StatusFlag = "F";
                    RespObj.CorporateCode = CorporateCode;
                    RespObj.ErrorCode = "08";
                    RespObj.ErrorDescription = "Request DateTime is Invalid.";
                }

                else if (CorporateCode == null || CorporateCode.Trim().ToString() == "")
                {
                    RespObj.Identifier = Identifier;
                    RespObj.RequestUUID = RequestUUID;
                    RespObj.RequestDetails = RequestDetails;
                    RespObj.StatusFlag = "F";
                    RespObj.CorporateCode = CorporateCode;
                    RespObj.ErrorCode = "09";
                    RespObj.ErrorDescription = "Corporate code is Invalid.";

                }

                else
                {

                    RespObj.Identifier = Identifier;
                    RespObj.RequestUUID = RequestUUID;
                    RespObj.RequestDetails = RequestDetails;
                    RespObj.CorporateCode = CorporateCode;

                    // Example: with BranchCodeLength 4, a RequestUUID of 0012345678 gives branch
                    // 0012 and account 345678. A RequestUUID no longer than the branch length
                    // gives an empty branch and fails with 03 below.
                    SeparationOfBranchCodeAccountId.SeparationOfParameters(RequestUUID, BranchCodeLength);
                    CorporateCodeFirst = SeparationOfBranchCodeAccountId.CorporateCode;
                    BranchCode = SeparationOfBranchCodeAccountId.BranchCode;
                    AccountId = SeparationOfBranchCodeAccountId.AccountId;

                    DummyBranchCode = BranchCode.Trim().ToString();

                    // An empty branch code also results when BranchCodeLength was missing from the
                    // parameters table and stayed 0, because the split then takes a zero-length
                    // prefix.
                    if (DummyBranchCode == "")
                    {
                        RespObj.StatusFlag = "F";
                        RespObj.ErrorCode = "03";
                        RespObj.ErrorDescription = "Branch Code Not Matching";
                    }

                    else
                    {
                        // Y with empty error fields means the stored procedure returned at least
                        // one row for the pair; no row gives F with code 02.
                        Result2 = objAccount.AccountValidation(DummyBranchCode, AccountId);

                        if (Result2 == true)
                        {
                            RespObj.StatusFlag = "Y";
                            RespObj.ErrorCode = "";
                            RespObj.ErrorDescription = "";
                        }
                        else
                        {
                            RespObj.StatusFlag = "F";
                            RespObj.ErrorCode = "02";
                            RespObj.ErrorDescription = "This Account is Not Valid";
                        }
                    }
                }

                // Every outcome reached without an exception is stored, including the field-check
                // failures. The stored request time is the caller's RequestDatetime, while Account
                // adds its own entry time.
                Result1 = objAccount.CreateEntryInAccountValidation(RespObj.Identifier, RespObj.RequestUUID, RespObj.RequestDetails, obj.RequestDatetime, RespObj.CorporateCode, DummyBranchCode, AccountId, RespObj.StatusFlag, RespObj.ErrorCode, RespObj.ErrorDescription);

                str = "Response of Account Validation Method send successfully." + " '" + RespObj.Identifier + "','" + RespObj.RequestUUID + "','" + RespObj.RequestDetails + "','" + RespObj.CorporateCode + "','" + RespObj.StatusFlag + "','" + RespObj.ErrorCode + "','" + RespObj.ErrorDescription + "'";

                objLogFile.WriteLog(objLogFile.LOGFILENAME, str);

                return RespObj;
            }
            catch (Exception ex)
            {
                // A failure in the storing call also lands here. It replaces an outcome already
                // decided, such as Y, with code 17 and the exception message.
                objLogFile.WriteLog(objLogFile.LOGFILENAME, ex.Message);

                RespObj.StatusFlag = "F";
                RespObj.ErrorCode = "17";
                RespObj.ErrorDescription = ex.Message;

                str = "Response of Account Validation Method send successfully." + " '" + RespObj.Identifier + "','" + RespObj.RequestUUID + "','" + RespObj.RequestDetails + "','" + RespObj.CorporateCode + "','" + RespObj.StatusFlag + "','" + RespObj.ErrorCode + "','" + RespObj.ErrorDescription + "'";

                objLogFile.WriteLog(objLogFile.LOGFILENAME, str);

                return RespObj;
            }
        }

    }
}
