// Part of the stand-in for System.Data.SqlClient (SQL Server): rewrites the T-SQL forms that
// the plug-in's given SQL uses and PostgreSQL lacks; any other text passes unchanged.
using System.Text.RegularExpressions;

namespace System.Data.SqlClient
{
	internal static class TSql
	{
		const RegexOptions Options = RegexOptions.IgnoreCase | RegexOptions.Singleline;

		// "select top N rest" -> "select rest limit N"
		static readonly Regex Top = new Regex(@"^\s*select\s+top\s+(\d+)\s+(.*?)\s*$", Options);

		// "if not exists (q) begin insert into t (cols) values (vals) end"
		// -> "insert into t (cols) select vals where not exists (q)"
		static readonly Regex IfNotExistsInsert = new Regex(
			@"^\s*if\s+not\s+exists\s*\((.*)\)\s*begin\s+(insert\s+into\s+\w+\s*\([^)]*\))\s*values\s*\((.*)\)\s*end\s*$", Options);

		// "update a set a.c = x from t a join u b on cond"
		// -> "update t a set c = x from u b where cond"
		static readonly Regex UpdateFromJoin = new Regex(
			@"^\s*update\s+(\w+)\s+set\s+(.*?)\s+from\s+(\w+)\s+(?:as\s+)?\1\s+join\s+(\w+)\s+(?:as\s+)?(\w+)\s+on\s+(.*)$", Options);

		// "@@identity", the last identity of the session -> "lastval()"
		static readonly Regex Identity = new Regex(@"@@identity\b", RegexOptions.IgnoreCase);

		// a number glued to the next keyword, "= 5and x" -> "= 5 and x"
		static readonly Regex GluedNumber = new Regex(@"\b(\d+)(and|or)\b", RegexOptions.IgnoreCase);

		public static string ToPostgres(string sql)
		{
			Match m = Top.Match(sql);
			if (m.Success)
				sql = "select " + m.Groups[2].Value + " limit " + m.Groups[1].Value;

			m = IfNotExistsInsert.Match(sql);
			if (m.Success)
				sql = m.Groups[2].Value + " select " + m.Groups[3].Value +
					" where not exists (" + m.Groups[1].Value + ")";

			m = UpdateFromJoin.Match(sql);
			if (m.Success)
			{
				string alias = m.Groups[1].Value;
				string set = Regex.Replace(m.Groups[2].Value, @"(^|,)\s*" + alias + @"\.", "$1 ", RegexOptions.IgnoreCase);
				sql = "update " + m.Groups[3].Value + " " + alias + " set " + set +
					" from " + m.Groups[4].Value + " " + m.Groups[5].Value + " where " + m.Groups[6].Value;
			}

			sql = Identity.Replace(sql, "lastval()");
			return GluedNumber.Replace(sql, "$1 $2");
		}
	}
}
