// Small replacement for the sqlitekit library over Microsoft.Data.Sqlite: opening a database file
// and stepping through a query's rows, reading fields by column name.
using System;
using System.Linq;
using Microsoft.Data.Sqlite;

namespace sqlitekit
{
	public class SQLiteDB
	{
		internal SqliteConnection connection;

		public void Open(string path)
		{
			connection = new SqliteConnection("Data Source=" + path + ";Mode=ReadOnly");
			connection.Open();
		}

		public void Close() { connection.Close(); }
	}

	public class SQLiteQuery
	{
		public enum FieldType { SQLITE_INTEGER = 1, SQLITE_FLOAT = 2, SQLITE_TEXT = 3, SQLITE_BLOB = 4, SQLITE_NULL = 5 }

		SqliteDataReader reader;
		public string[] Names;

		public SQLiteQuery(SQLiteDB db, string query)
		{
			SqliteCommand command = db.connection.CreateCommand();
			command.CommandText = query;
			reader = command.ExecuteReader();
			Names = Enumerable.Range(0, reader.FieldCount).Select(reader.GetName).ToArray();
		}

		public bool Step() { return reader.Read(); }

		object Field(string name) { return reader.GetValue(reader.GetOrdinal(name)); }

		/// <summary>The type of this row's value, as SQLite stores it.</summary>
		public int GetFieldType(string name)
		{
			object value = Field(name);
			return (int)(value is long ? FieldType.SQLITE_INTEGER : value is double ? FieldType.SQLITE_FLOAT
				: value is string ? FieldType.SQLITE_TEXT : value is byte[] ? FieldType.SQLITE_BLOB : FieldType.SQLITE_NULL);
		}

		public int GetInteger(string name) { object v = Field(name); return v is DBNull ? 0 : Convert.ToInt32(v); }
		public double GetDouble(string name) { object v = Field(name); return v is DBNull ? 0 : Convert.ToDouble(v); }
		public string GetString(string name) { object v = Field(name); return v is DBNull ? null : Convert.ToString(v); }

		public void Release() { reader.Dispose(); }
	}
}
