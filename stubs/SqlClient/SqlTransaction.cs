// Stand-in for System.Data.SqlClient.SqlTransaction (a SQL Server transaction): every call
// is handed on to Npgsql's NpgsqlTransaction.
using Npgsql;

namespace System.Data.SqlClient
{
	internal class SqlTransaction
	{
		internal readonly NpgsqlTransaction Inner;

		internal SqlTransaction(NpgsqlTransaction inner) { Inner = inner; }

		public void Commit() { Inner.Commit(); }

		public void Rollback() { Inner.Rollback(); }
	}
}
