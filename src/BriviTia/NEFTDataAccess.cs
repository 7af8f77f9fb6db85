/*
 * Wraps one SqlConnection built from the MyConstring connection string in the application
 * configuration. GetData fills a DataTable from a query, with or without parameters.
 * UpdateTransaction runs one non-query statement inside its own transaction. Both open the
 * connection through ConnectDatabase and close it in a finally block, so each leaves it closed
 * when it returns, whether it succeeds or throws.
 */
using System.Configuration;
using System.Data;
using System.Data.SqlClient;
using System.Text;

namespace BriviTia
{

    public class NEFTDataAccess
    {

        public SqlConnection objNEFTConn = new SqlConnection();
        DataSet objDataSet;
        public bool Result;
        public string msg;
        public bool ErrStatus;
        private string sql;
        DataTable objDataTable;
        SqlCommand objCommand;
        SqlDataReader objDataReader;
        public string UserStatus;
        SqlTransaction objTrans;
        StringBuilder sqlQuery;


        /// <summary>
        /// Closes any open connection first, because ConnectionString cannot be changed while the
        /// connection is open. Returns 0 on success and rethrows any failure.
        /// </summary>
        public int ConnectDatabase()
        {

            try
            {
                string sDsn = ConfigurationManager.ConnectionStrings["MyConstring"].ToString();
                CloseConnection();
                objNEFTConn.ConnectionString = sDsn;
                objNEFTConn.Open();
                return 0;
            }
            catch (System.Exception ex)
            {
                throw ex;
            }
        }

        public void CloseConnection()
        {
            if (objNEFTConn.State == ConnectionState.Open)
            {
                objNEFTConn.Close();
            }

        }

        public DataTable GetData(string QueryString)
        {
            try
            {
                ConnectDatabase();
                DataTable dt = new DataTable();
                SqlDataAdapter sda = new SqlDataAdapter(QueryString, objNEFTConn);

                sda.Fill(dt);
                return dt;

            }
            catch (System.Exception ex)
            {
                // objTrans is set only inside UpdateTransaction and is reset to null in that
                // method's finally block.
                if (objTrans != null) objTrans.Rollback();
                throw ex;

            }
            finally
            {
                CloseConnection();
            }

        }

        public DataTable GetData(string QueryString, SqlParameter[] Parameters)
        {
            try
            {
                ConnectDatabase();
                DataTable dt = new DataTable();
                SqlDataAdapter sda = new SqlDataAdapter(QueryString, objNEFTConn);
                // With a null array the query runs without parameters.
                if (Parameters != null) sda.SelectCommand.Parameters.AddRange(Parameters);

                sda.Fill(dt);
                return dt;

            }
            catch (System.Exception ex)
            {
                if (objTrans != null) objTrans.Rollback();
                throw ex;

            }
            finally
            {
                CloseConnection();
            }

        }

        public bool UpdateTransaction(string strQueryString)
        {
            try
            {
                ConnectDatabase();
                // The transaction covers only this one statement. It commits after ExecuteNonQuery
                // succeeds and rolls back on any exception before rethrowing.
                objTrans = objNEFTConn.BeginTransaction();
                objCommand = new SqlCommand(strQueryString, objNEFTConn);

                objCommand.Transaction = objTrans;
                objCommand.ExecuteNonQuery();
                objTrans.Commit();
                return true;

            }
            catch (System.Exception ex)
            {
                if (objTrans != null) objTrans.Rollback();

                throw ex;
            }
            finally
            {
                objTrans = null;
                CloseConnection();
            }

        }
    }


}
