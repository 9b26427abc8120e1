// Stand-in for System.Data.SqlClient.SqlParameterCollection (a SQL Server command's
// parameters): hands each parameter on to Npgsql's NpgsqlParameterCollection. An enum value
// is bound by its underlying integer, as SqlClient binds it.
using Npgsql;

namespace System.Data.SqlClient
{
	internal class SqlParameterCollection
	{
		readonly NpgsqlParameterCollection inner;

		internal SqlParameterCollection(NpgsqlParameterCollection inner) { this.inner = inner; }

		public void AddWithValue(string parameterName, object value)
		{
			if (value is Enum)
				value = Convert.ChangeType(value, Enum.GetUnderlyingType(value.GetType()));
			inner.AddWithValue(parameterName, value);
		}
	}
}
