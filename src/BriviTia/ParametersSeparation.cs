/*
 * Splits a RequestUUID into a branch-code prefix of a given length and the account ID that follows
 * it, and stores both in properties. CorporateCode is always set to empty.
 */
using System;

namespace BriviTia
{
    public class ParametersSeparation
    {
        private string para_CorporateCode;
        private string para_BranchCode;
        private string para_AccountId;
        public ParametersSeparation()
        {

        }
        public string CorporateCode
        {
            get { return para_CorporateCode; }
            set { para_CorporateCode = value; }
        }
        public string BranchCode
        {
            get { return para_BranchCode; }
            set { para_BranchCode = value; }
        }
        public string AccountId
        {
            get { return para_AccountId; }
            set { para_AccountId = value; }
        }

        /// <summary>
        /// RequestUUID must not be null, and it is trimmed before splitting. Example: with length
        /// 3, the input 123456 with surrounding spaces gives branch 123 and account 456. If the
        /// trimmed text is not longer than the length, the branch stays empty and AccountId gets
        /// the untrimmed input. An all-space input clears every property.
        /// </summary>
        public void SeparationOfParameters(string RequestUUID,int BranchCodeLength)
        {
            int RequestUUIDLength,RequestUUIDlen;

            if (RequestUUID.Trim().ToString() != "")
            {
                RequestUUIDLength = RequestUUID.Trim().Length;
                if (RequestUUID.Trim().Length > BranchCodeLength)
                {
                    CorporateCode = "";
                    BranchCode = RequestUUID.Trim().Substring(0, BranchCodeLength);
                    AccountId = RequestUUID.Trim().Substring(BranchCodeLength,RequestUUID.Trim().Length-BranchCodeLength);
                }
                else
                {
                    CorporateCode = "";
                    BranchCode = "";
                    AccountId = RequestUUID;
                }
            }
            else
            {
                CorporateCode = "";
                BranchCode = "";
                AccountId = "";
            }
        }
    }


}
