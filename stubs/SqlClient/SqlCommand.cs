// Stand-in for System.Data.SqlClient.SqlCommand (a SQL Server command): the T-SQL text is
// rewritten by TSql.ToPostgres and every call is handed on to Npgsql's NpgsqlCommand. A bigint
// (Int64) result comes back as Int32, as SQL Server gives int for count(*) and sums of int.
using Npgsql;

namespace System.Data.SqlClient
{
	internal class SqlCommand : IDisposable
	{
		internal readonly NpgsqlCommand Inner;
		readonly SqlParameterCollection parameters;

		public SqlCommand(string cmdText, SqlConnection connection)
		{
			Inner = new NpgsqlCommand(TSql.ToPostgres(cmdText), connection.Inner);
			parameters = new SqlParameterCollection(Inner.Parameters);
		}

		public SqlParameterCollection Parameters { get { return parameters; } }

		public SqlTransaction Transaction
		{
			set { Inner.Transaction = value == null ? null : value.Inner; }
		}

		public int ExecuteNonQuery() { return Inner.ExecuteNonQuery(); }

		public object ExecuteScalar()
		{
			object result = Inner.ExecuteScalar();
			return result is long ? Convert.ToInt32((long)result) : result;
		}

		public void Dispose() { Inner.Dispose(); }
	}
}
