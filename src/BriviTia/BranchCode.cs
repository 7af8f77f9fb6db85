/*
 * Looks up a branch code through spNeftRtgsSearchBranchCode and keeps the answer in BrCode, which
 * the caller reads after SerchingBranchCode returns.
 */
using System.Data;
using System.Data.SqlClient;

namespace BriviTia
{
    public class BranchCode
    {
        private string Para_BranchCode;
        public BranchCode()
        { 

        }
        public string BrCode
        {
            get { return Para_BranchCode; }
            set { Para_BranchCode = value; }
        }

        /// <summary>
        /// BrCode ends as the first column of the last returned row, or empty when no row comes
        /// back. A null argument is sent as an empty string.
        /// </summary>
        public void SerchingBranchCode(string DummyBranchCode)
        {
            DataTable tb = new DataTable();
            NEFTDataAccess obj = new NEFTDataAccess();
            string Str = "exec spNeftRtgsSearchBranchCode @BranchCode";
            SqlParameter[] Parameters = new SqlParameter[]
            {
                new SqlParameter("@BranchCode", DummyBranchCode ?? string.Empty)
            };
            tb = obj.GetData(Str, Parameters);
            if (tb.Rows.Count > 0)
            {
                foreach (DataRow row in tb.Rows)
                {
                    BrCode = row[0].ToString();
                }

            }
            else
            {
                BrCode = "";
            }

        }
    }
}
