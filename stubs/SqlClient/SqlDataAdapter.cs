// Stand-in for System.Data.SqlClient.SqlDataAdapter (fills a DataTable from SQL Server):
// hands the select on to Npgsql's NpgsqlDataAdapter, then gives each bigint (Int64) column
// to the caller as Int32, as SQL Server gives int for count(*) and sums of int.
using Npgsql;

namespace System.Data.SqlClient
{
	internal class SqlDataAdapter : IDisposable
	{
		readonly SqlCommand selectCommand;
		readonly NpgsqlDataAdapter inner;

		public SqlDataAdapter(string selectCommandText, SqlConnection selectConnection)
		{
			selectCommand = new SqlCommand(selectCommandText, selectConnection);
			inner = new NpgsqlDataAdapter(selectCommand.Inner);
		}

		public SqlCommand SelectCommand { get { return selectCommand; } }

		public int Fill(DataTable dataTable)
		{
			var raw = new DataTable();
			int count = inner.Fill(raw);
			foreach (DataColumn column in raw.Columns)
				dataTable.Columns.Add(column.ColumnName,
					column.DataType == typeof(long) ? typeof(int) : column.DataType);
			foreach (DataRow row in raw.Rows)
				dataTable.Rows.Add(row.ItemArray);
			return count;
		}

		public void Dispose()
		{
			inner.Dispose();
			selectCommand.Dispose();
		}
	}
}
