// Stands in for System.Data.OleDb's OleDbDataAdapter and OleDbCommandBuilder over the Jet 4.0 provider.
// Mono's System.Data.OleDb throws NotImplementedException, and the program's .mdb files are SQLite files
// here, so these do the work over Mono.Data.Sqlite. They are compiled into the program itself so that
// its names win over System.Data's (warning CS0436). Only the members the program calls are here.
using System.Collections.Generic;
using System.Globalization;
using System.Text;
using System.Text.RegularExpressions;
using Mono.Data.Sqlite;

namespace System.Data.OleDb
{
	// A command made by OleDbCommandBuilder: which statement the adapter writes for a changed row.
	public class OleDbCommand
	{
		internal DataRowState state;

		internal OleDbCommand(DataRowState state)
		{
			this.state = state;
		}
	}

	public class OleDbDataAdapter : IDisposable
	{
		private string selectText;
		private string path;
		internal string table;
		internal string key;
		internal OleDbCommandBuilder builder;

		public OleDbCommand UpdateCommand { get; set; }
		public OleDbCommand InsertCommand { get; set; }
		public OleDbCommand DeleteCommand { get; set; }

		// selectConnectionString is the Jet one: "Provider=...;Data Source=<path>".
		public OleDbDataAdapter(string selectCommandText, string selectConnectionString)
		{
			selectText = selectCommandText;
			Match m = Regex.Match(selectConnectionString, @"Data Source\s*=\s*(?<p>[^;]*)", RegexOptions.IgnoreCase);
			path = m.Groups["p"].Value.Trim().Trim('"').Replace('\\', '/');
		}

		private SqliteConnection Connect()
		{
			SqliteConnection db = new SqliteConnection("Data Source=" + path + ";FailIfMissing=True");
			db.Open();
			return db;
		}

		// Adds the rows of the SELECT to dataTable, with Jet's column types (REAL as Single, Long as Int32).
		public int Fill(DataTable dataTable)
		{
			int n = 0;
			using (SqliteConnection db = Connect())
			using (SqliteCommand cmd = new SqliteCommand(selectText, db))
			using (SqliteDataReader r = cmd.ExecuteReader())
			{
				DataTable schema = r.GetSchemaTable();
				Type[] types = new Type[r.FieldCount];
				for (int i = 0; i < r.FieldCount; i++)
				{
					string decl = (r.GetDataTypeName(i) ?? "").ToUpperInvariant();
					types[i] = decl.Contains("INT") || decl == "LONG" ? typeof(int)
						: decl.Contains("CHAR") || decl.Contains("TEXT") || decl == "MEMO" ? typeof(string)
						: decl.Contains("DOUB") || decl.Contains("FLOA") ? typeof(double)
						: decl.Contains("REAL") || decl == "SINGLE" ? typeof(float) : typeof(object);
					if (!dataTable.Columns.Contains(r.GetName(i)))
						dataTable.Columns.Add(r.GetName(i), types[i]);
					string bt = schema.Rows[i]["BaseTableName"] as string;
					if (!string.IsNullOrEmpty(bt))
						table = bt;
				}
				if (table != null)
					key = RowidAlias(db, table);
				while (r.Read())
				{
					DataRow row = dataTable.NewRow();
					for (int i = 0; i < r.FieldCount; i++)
						row[r.GetName(i)] = r.IsDBNull(i) ? DBNull.Value : Convert.ChangeType(r.GetValue(i), types[i] == typeof(object) ? r.GetValue(i).GetType() : types[i], CultureInfo.InvariantCulture);
					dataTable.Rows.Add(row);
					row.AcceptChanges();
					n++;
				}
			}
			return n;
		}

		// Writes the added, changed and deleted rows of dataTable back to the table, by its key column.
		public int Update(DataTable dataTable)
		{
			int n = 0;
			using (SqliteConnection db = Connect())
				foreach (DataRow row in new List<DataRow>(dataTable.Select(null, null, DataViewRowState.Added | DataViewRowState.ModifiedCurrent | DataViewRowState.Deleted)))
				{
					DataRowState state = row.RowState;
					OleDbCommand command = state == DataRowState.Added ? InsertCommand : state == DataRowState.Modified ? UpdateCommand : DeleteCommand;
					if (command == null && builder != null)
						command = new OleDbCommand(state);
					if (command == null)
						throw new InvalidOperationException("Update requires a valid " + (state == DataRowState.Added ? "InsertCommand" : state == DataRowState.Modified ? "UpdateCommand" : "DeleteCommand") + " when passed DataRow collection with " + state.ToString().ToLower() + " rows.");
					if (state != DataRowState.Added && (key == null || !dataTable.Columns.Contains(key)))
						throw new InvalidOperationException("Dynamic SQL generation is not supported against a SelectCommand that does not return any key column information.");
					SqliteCommand cmd = new SqliteCommand("", db);
					StringBuilder sb = new StringBuilder();
					if (state == DataRowState.Added)
					{
						StringBuilder vals = new StringBuilder();
						foreach (DataColumn c in dataTable.Columns)
							if (!(row[c] is DBNull) || !string.Equals(c.ColumnName, key, StringComparison.OrdinalIgnoreCase))
							{
								sb.Append(cmd.Parameters.Count == 0 ? "" : ",").Append("[" + c.ColumnName + "]");
								vals.Append(cmd.Parameters.Count == 0 ? "" : ",").Append("@p" + cmd.Parameters.Count);
								cmd.Parameters.Add(new SqliteParameter("@p" + cmd.Parameters.Count, ToDb(row[c])));
							}
						cmd.CommandText = "INSERT INTO [" + table + "](" + sb + ") VALUES (" + vals + ")";
					}
					else if (state == DataRowState.Modified)
					{
						foreach (DataColumn c in dataTable.Columns)
							if (!string.Equals(c.ColumnName, key, StringComparison.OrdinalIgnoreCase))
							{
								sb.Append(cmd.Parameters.Count == 0 ? "" : ",").Append("[" + c.ColumnName + "] = @p" + cmd.Parameters.Count);
								cmd.Parameters.Add(new SqliteParameter("@p" + cmd.Parameters.Count, ToDb(row[c])));
							}
						cmd.CommandText = "UPDATE [" + table + "] SET " + sb + " WHERE [" + key + "] = @key";
						cmd.Parameters.Add(new SqliteParameter("@key", row[key, DataRowVersion.Original]));
					}
					else
					{
						cmd.CommandText = "DELETE FROM [" + table + "] WHERE [" + key + "] = @key";
						cmd.Parameters.Add(new SqliteParameter("@key", row[key, DataRowVersion.Original]));
					}
					using (cmd)
						if (cmd.ExecuteNonQuery() != 1)
							throw new DBConcurrencyException("Concurrency violation: the " + state.ToString() + "Command affected 0 of the expected 1 records.");
					// The new row learns its AutoNumber, so that later edits of it find it.
					if (state == DataRowState.Added && key != null && dataTable.Columns.Contains(key) && row[key] is DBNull)
						using (SqliteCommand id = new SqliteCommand("SELECT last_insert_rowid()", db))
							row[key] = Convert.ChangeType(id.ExecuteScalar(), dataTable.Columns[key].DataType);
					row.AcceptChanges();
					n++;
				}
			return n;
		}

		// A Single goes in as the double of its shortest text, so that SQL literals of the same float match.
		private static object ToDb(object v)
		{
			if (v is DBNull)
				return null;
			if (v is float)
				return double.Parse(((float)v).ToString("R", CultureInfo.InvariantCulture), CultureInfo.InvariantCulture);
			return v;
		}

		// The table's INTEGER PRIMARY KEY column, or null.
		private static string RowidAlias(SqliteConnection db, string table)
		{
			string found = null;
			using (SqliteCommand cmd = new SqliteCommand("PRAGMA table_info([" + table + "])", db))
			using (SqliteDataReader r = cmd.ExecuteReader())
				while (r.Read())
					if (Convert.ToInt32(r.GetValue(5)) > 0)
						found = r.GetString(1);
			return found;
		}

		public void Dispose()
		{
		}
	}

	public class OleDbCommandBuilder
	{
		private OleDbDataAdapter adapter;

		public OleDbCommandBuilder(OleDbDataAdapter adapter)
		{
			this.adapter = adapter;
			adapter.builder = this;
		}

		public OleDbCommand GetUpdateCommand() { return new OleDbCommand(DataRowState.Modified); }

		public OleDbCommand GetInsertCommand() { return new OleDbCommand(DataRowState.Added); }

		public OleDbCommand GetDeleteCommand() { return new OleDbCommand(DataRowState.Deleted); }
	}
}
