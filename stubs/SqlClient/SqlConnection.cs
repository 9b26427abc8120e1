// Stand-in for System.Data.SqlClient.SqlConnection (the SQL Server connection): every call
// is handed on to Npgsql's NpgsqlConnection. The connection string is an Npgsql one.
using System.Data;
using Npgsql;

namespace System.Data.SqlClient
{
	internal class SqlConnection : IDisposable
	{
		internal readonly NpgsqlConnection Inner;

		public SqlConnection() { Inner = new NpgsqlConnection(); }

		public SqlConnection(string connectionString) { Inner = new NpgsqlConnection(connectionString); }

		public string ConnectionString
		{
			get { return Inner.ConnectionString; }
			set { Inner.ConnectionString = value; }
		}

		public ConnectionState State { get { return Inner.State; } }

		public void Open() { Inner.Open(); }

		public void Close() { Inner.Close(); }

		public SqlTransaction BeginTransaction() { return new SqlTransaction(Inner.BeginTransaction()); }

		public void Dispose() { Inner.Dispose(); }
	}
}
