// Stands in for ADODB (Microsoft ActiveX Data Objects over the Jet 4.0 OLE DB provider), which cannot be
// had here. The program's .mdb files are SQLite files; this does the real work over Mono.Data.Sqlite, with
// only the members the program calls: Connection/Recordset/Fields/Field, OpenSchema(adSchemaTables),
// AddNew + field sets + UpdateBatch, and the Jet SQL forms the program sends (see Jet.Translate).
using System;
using System.Collections.Generic;
using System.Data;
using System.Globalization;
using System.Text;
using System.Text.RegularExpressions;
using Mono.Data.Sqlite;

namespace ADODB
{
	public enum CursorTypeEnum { adOpenKeyset = 1, adOpenDynamic = 2, adOpenStatic = 3 }
	public enum LockTypeEnum { adLockOptimistic = 3, adLockBatchOptimistic = 4 }
	public enum AffectEnum { adAffectCurrent = 1, adAffectAll = 3, adAffectAllChapters = 4 }
	public enum SchemaEnum { adSchemaTables = 20 }

	public class Connection
	{
		internal SqliteConnection db;

		// ConnectionString is the Jet one: "Provider=...;Data Source=<path>". A missing file fails as in Jet.
		public void Open(string ConnectionString, string UserID, string Password, int Options)
		{
			db = new SqliteConnection("Data Source=" + Jet.DataSource(ConnectionString) + ";FailIfMissing=True");
			db.Open();
			Jet.NonQuery(db, "PRAGMA synchronous=OFF");
		}

		public Recordset Execute(string CommandText, out object RecordsAffected, int Options)
		{
			Recordset rs = new Recordset();
			if (Regex.IsMatch(CommandText, @"^\s*SELECT\b", RegexOptions.IgnoreCase) && !Jet.SelectInto.IsMatch(CommandText))
			{
				rs.Open(CommandText, this, CursorTypeEnum.adOpenStatic, LockTypeEnum.adLockOptimistic, 0);
				RecordsAffected = 0;
			}
			else
				RecordsAffected = Jet.Execute(db, CommandText);
			return rs;
		}

		public Recordset OpenSchema(SchemaEnum Schema, object Restrictions = null, object SchemaID = null)
		{
			Recordset rs = new Recordset();
			rs.Open("SELECT name AS TABLE_NAME, 'TABLE' AS TABLE_TYPE FROM sqlite_master WHERE type = 'table' AND name NOT LIKE 'sqlite_%' ORDER BY name", this, CursorTypeEnum.adOpenStatic, LockTypeEnum.adLockOptimistic, 0);
			return rs;
		}

		public void Close()
		{
			if (db != null)
			{
				db.Close();
				db.Dispose();
				db = null;
			}
		}
	}

	public class ConnectionClass : Connection
	{
	}

	public class Recordset
	{
		internal Connection conn;
		internal List<Column> cols = new List<Column>();
		internal List<Row> rows = new List<Row>();
		internal int pos;
		private Fields fields;

		public Recordset()
		{
			fields = new Fields(this);
		}

		// Reads the whole result at once, so that the caller may change or drop tables while it is open.
		public void Open(object Source, object ActiveConnection, CursorTypeEnum CursorType, LockTypeEnum LockType, int Options)
		{
			Close();
			conn = (Connection)ActiveConnection;
			Jet.Load(this, Jet.Translate((string)Source));
			pos = 0;
		}

		public bool EOF { get { return pos >= rows.Count; } }

		public bool BOF { get { return pos < 0 || rows.Count == 0; } }

		public void MoveFirst() { pos = 0; }

		public void MoveLast() { pos = rows.Count - 1; }

		public void MoveNext() { if (pos < rows.Count) pos++; }

		public void MovePrevious() { if (pos >= 0) pos--; }

		public Fields Fields { get { return fields; } }

		// Starts a new row at the end of the cursor; its AutoNumber column already holds the number it will get.
		public void AddNew(object FieldList = null, object Values = null)
		{
			Row row = new Row();
			row.values = new object[cols.Count];
			row.isNew = true;
			for (int i = 0; i < cols.Count; i++)
			{
				row.values[i] = DBNull.Value;
				Column c = cols[i];
				if (c.isAuto)
				{
					long next = Convert.ToInt64(Jet.Scalar(conn.db, "SELECT ifnull(max(rowid), 0) FROM [" + c.table + "]")) + 1;
					if (Jet.Scalar(conn.db, "SELECT name FROM sqlite_master WHERE name = 'sqlite_sequence'") != null)
						next = Math.Max(next, Convert.ToInt64(Jet.Scalar(conn.db, "SELECT ifnull(max(seq), 0) FROM sqlite_sequence WHERE name = @p0", c.table)) + 1);
					foreach (Row r in rows)
						if (r.isNew && !(r.values[i] is DBNull))
							next = Math.Max(next, Convert.ToInt64(r.values[i]) + 1);
					row.values[i] = (int)next;
				}
			}
			rows.Add(row);
			pos = rows.Count - 1;
		}

		public void UpdateBatch(AffectEnum AffectRecords = AffectEnum.adAffectAll)
		{
			if (AffectRecords == AffectEnum.adAffectCurrent)
			{
				if (pos >= 0 && pos < rows.Count)
					Jet.Write(this, rows[pos]);
			}
			else
				foreach (Row r in rows)
					Jet.Write(this, r);
		}

		public void Close()
		{
			cols.Clear();
			rows.Clear();
			pos = 0;
		}

		internal Row Current
		{
			get
			{
				if (pos < 0 || pos >= rows.Count)
					throw new InvalidOperationException("Either BOF or EOF is True, or the current record has been deleted.");
				return rows[pos];
			}
		}
	}

	public class RecordsetClass : Recordset
	{
	}

	public class Fields
	{
		private Recordset rs;

		internal Fields(Recordset rs)
		{
			this.rs = rs;
		}

		public int Count { get { return rs.cols.Count; } }

		// A field by position or by name (names without regard to case).
		public Field this[object Index]
		{
			get
			{
				if (Index is string)
				{
					string name = (string)Index;
					for (int i = 0; i < rs.cols.Count; i++)
						if (string.Equals(rs.cols[i].name, name, StringComparison.OrdinalIgnoreCase))
							return new Field(rs, i);
					throw new IndexOutOfRangeException("Item cannot be found in the collection corresponding to the requested name or ordinal: " + name);
				}
				return new Field(rs, Convert.ToInt32(Index));
			}
		}
	}

	public class Field
	{
		private Recordset rs;
		private int index;

		internal Field(Recordset rs, int index)
		{
			if (index < 0 || index >= rs.cols.Count)
				throw new IndexOutOfRangeException("Item cannot be found in the collection corresponding to the requested name or ordinal.");
			this.rs = rs;
			this.index = index;
		}

		public string Name { get { return rs.cols[index].name; } }

		public object Value
		{
			get { return rs.Current.values[index]; }
			set
			{
				Row row = rs.Current;
				row.values[index] = Jet.Coerce(value, rs.cols[index].kind);
				row.dirty.Add(index);
			}
		}

		// The declared width of a text column (Jet's Text(n)); 255 for plain text.
		public int DefinedSize { get { return rs.cols[index].size; } }
	}

	internal class Column
	{
		public string name;
		public string table;	// base table, or null for an expression
		public string baseName;
		public char kind;		// 'S' single, 'D' double, 'I' integer, 'T' text, '?' other
		public int size;
		public bool isAuto;
	}

	internal class Row
	{
		public object[] values;
		public bool isNew;
		public HashSet<int> dirty = new HashSet<int>();
		public Dictionary<string, long> rowids = new Dictionary<string, long>(StringComparer.OrdinalIgnoreCase);
	}

	// The Jet-to-SQLite part: SQL translation, reading, type coercion and writing rows back.
	internal static class Jet
	{
		public static readonly Regex SelectInto = new Regex(@"^\s*SELECT\s+(?<cols>.*?)\s+INTO\s+(?<t>\[[^\]]+\]|\w+)\s+(?<rest>FROM\s.*)$", RegexOptions.IgnoreCase | RegexOptions.Singleline);
		private static readonly Regex AddAuto = new Regex(@"^\s*ALTER\s+TABLE\s+(?<t>\[[^\]]+\]|\w+)\s+ADD\s+(COLUMN\s+)?(?<c>\[[^\]]+\]|\w+)\s+(AUTOINCREMENT|COUNTER)\s*$", RegexOptions.IgnoreCase);
		private static readonly Regex AddKey = new Regex(@"^\s*ALTER\s+TABLE\s+\S+\s+ADD\s+PRIMARY\s+KEY\b", RegexOptions.IgnoreCase);
		private static readonly Regex AddCol = new Regex(@"^(?<head>\s*ALTER\s+TABLE\s+(\[[^\]]+\]|\w+)\s+ADD\s+(COLUMN\s+)?(\[[^\]]+\]|\w+)\s+)(?<type>\w+(\s*\(\s*\d+\s*\))?)\s*$", RegexOptions.IgnoreCase);

		public static string DataSource(string connectionString)
		{
			Match m = Regex.Match(connectionString, @"Data Source\s*=\s*(?<p>[^;]*)", RegexOptions.IgnoreCase);
			return m.Groups["p"].Value.Trim().Trim('"').Replace('\\', '/');
		}

		// Jet SQL the program sends, in SQLite's words: Delete * From, UCASE, Jet type names.
		public static string Translate(string sql)
		{
			sql = Regex.Replace(sql, @"^\s*DELETE\s+\*\s+FROM\b", "DELETE FROM", RegexOptions.IgnoreCase);
			sql = Regex.Replace(sql, @"\bUCASE\s*\(", "UPPER(", RegexOptions.IgnoreCase);
			sql = Regex.Replace(sql, @"\bLCASE\s*\(", "LOWER(", RegexOptions.IgnoreCase);
			return sql;
		}

		// Jet type name to the SQLite one; text is compared without case, as in Jet.
		public static string MapType(string type)
		{
			Match m = Regex.Match(type, @"^(?<n>\w+)\s*(\(\s*(?<w>\d+)\s*\))?$");
			string n = m.Groups["n"].Value.ToUpperInvariant();
			switch (n)
			{
				case "SINGLE": case "REAL": return "REAL";
				case "DOUBLE": case "FLOAT": return "DOUBLE";
				case "LONG": case "INTEGER": case "INT": case "SHORT": case "BYTE": case "YESNO": case "BIT": case "COUNTER": return "INTEGER";
				case "TEXT": case "VARCHAR": case "CHAR":
					return (m.Groups["w"].Success ? "VARCHAR(" + m.Groups["w"].Value + ")" : "TEXT") + " COLLATE NOCASE";
				case "MEMO": return "TEXT COLLATE NOCASE";
				default: return type;
			}
		}

		public static int Execute(SqliteConnection db, string sql)
		{
			sql = Translate(sql);
			Match m;
			if ((m = SelectInto.Match(sql)).Success)
			{
				// Jet's SELECT ... INTO: the new table keeps each source column's declared type.
				string select = "SELECT " + m.Groups["cols"].Value + " " + m.Groups["rest"].Value;
				StringBuilder ddl = new StringBuilder();
				using (SqliteCommand cmd = new SqliteCommand(select, db))
				using (SqliteDataReader r = cmd.ExecuteReader(CommandBehavior.SchemaOnly))
					for (int i = 0; i < r.FieldCount; i++)
						ddl.Append(i == 0 ? "" : ",").Append("[" + r.GetName(i) + "] " + MapType(r.GetDataTypeName(i)));
				NonQuery(db, "CREATE TABLE " + m.Groups["t"].Value + "(" + ddl + ")");
				return NonQuery(db, "INSERT INTO " + m.Groups["t"].Value + " " + select);
			}
			if ((m = AddAuto.Match(sql)).Success)
			{
				// A new AutoNumber column: the table is rebuilt with it, numbered in row order.
				string t = m.Groups["t"].Value.Trim('[', ']');
				t = (string)Scalar(db, "SELECT name FROM sqlite_master WHERE type = 'table' AND name = @p0 COLLATE NOCASE", t);
				StringBuilder ddl = new StringBuilder(), list = new StringBuilder();
				using (SqliteCommand cmd = new SqliteCommand("PRAGMA table_info([" + t + "])", db))
				using (SqliteDataReader r = cmd.ExecuteReader())
					while (r.Read())
					{
						ddl.Append("[" + r.GetString(1) + "] " + MapType(r.GetString(2)) + ",");
						list.Append(list.Length == 0 ? "" : ",").Append("[" + r.GetString(1) + "]");
					}
				NonQuery(db, "CREATE TABLE [jet_rebuild](" + ddl + m.Groups["c"].Value + " INTEGER PRIMARY KEY AUTOINCREMENT)");
				NonQuery(db, "INSERT INTO [jet_rebuild](" + list + ") SELECT " + list + " FROM [" + t + "] ORDER BY rowid");
				NonQuery(db, "DROP TABLE [" + t + "]");
				return NonQuery(db, "ALTER TABLE [jet_rebuild] RENAME TO [" + t + "]");
			}
			if (AddKey.IsMatch(sql))
				return 0;	// the AutoNumber column added above is the key already
			if ((m = AddCol.Match(sql)).Success)
				sql = m.Groups["head"].Value + MapType(m.Groups["type"].Value);
			return NonQuery(db, sql);
		}

		public static int NonQuery(SqliteConnection db, string sql, params object[] args)
		{
			using (SqliteCommand cmd = new SqliteCommand(sql, db))
			{
				for (int i = 0; i < args.Length; i++)
					cmd.Parameters.Add(new SqliteParameter("@p" + i, args[i]));
				return cmd.ExecuteNonQuery();
			}
		}

		public static object Scalar(SqliteConnection db, string sql, params object[] args)
		{
			using (SqliteCommand cmd = new SqliteCommand(sql, db))
			{
				for (int i = 0; i < args.Length; i++)
					cmd.Parameters.Add(new SqliteParameter("@p" + i, args[i]));
				return cmd.ExecuteScalar();
			}
		}

		public static char Kind(string declType)
		{
			string t = (declType ?? "").ToUpperInvariant();
			if (t == "") return '?';
			if (t.Contains("INT") || t == "LONG" || t == "COUNTER" || t == "BIT" || t == "YESNO" || t == "BYTE" || t == "SHORT") return 'I';
			if (t.Contains("CHAR") || t.Contains("TEXT") || t.Contains("CLOB") || t == "MEMO") return 'T';
			if (t.Contains("DOUB") || t.Contains("FLOA")) return 'D';
			if (t.Contains("REAL") || t == "SINGLE" || t == "NUMERIC" || t == "DECIMAL") return 'S';
			return '?';
		}

		// A value as Jet returns it for the column's type: REAL as Single, Long as Int32, and a number
		// from an expression (min, max, sums) as Single.
		public static object Coerce(object v, char kind)
		{
			if (v == null || v is DBNull)
				return DBNull.Value;
			switch (kind)
			{
				case 'S':
					if (v is string && ((string)v).Trim() == "") return DBNull.Value;
					return Convert.ToSingle(v, CultureInfo.CurrentCulture);
				case 'D':
					if (v is string && ((string)v).Trim() == "") return DBNull.Value;
					return Convert.ToDouble(v, CultureInfo.CurrentCulture);
				case 'I':
					if (v is string && ((string)v).Trim() == "") return DBNull.Value;
					long l = (v is float || v is double) ? (long)Math.Round(Convert.ToDouble(v)) : Convert.ToInt64(v);
					if (l >= int.MinValue && l <= int.MaxValue) return (int)l;
					return l;
				case 'T':
					return Convert.ToString(v, CultureInfo.CurrentCulture);
				default:
					if (v is double) return (float)(double)v;
					if (v is long && (long)v >= int.MinValue && (long)v <= int.MaxValue) return (int)(long)v;
					return v;
			}
		}

		// A value for SQLite: a Single goes in as the double of its shortest text, so that SQL literals
		// written from the same float compare equal.
		public static object ToDb(object v)
		{
			if (v is float)
				return double.Parse(((float)v).ToString("R", CultureInfo.InvariantCulture), CultureInfo.InvariantCulture);
			return v;
		}

		// Runs a SELECT and keeps every row, with the rowid of each base table so that rows can be written back.
		public static void Load(Recordset rs, string sql)
		{
			SqliteConnection db = rs.conn.db;
			List<Column> cols = new List<Column>();
			HashSet<string> tables = new HashSet<string>(StringComparer.OrdinalIgnoreCase);
			using (SqliteCommand cmd = new SqliteCommand(sql, db))
			using (SqliteDataReader r = cmd.ExecuteReader(CommandBehavior.SchemaOnly))
			{
				DataTable schema = r.GetSchemaTable();
				for (int i = 0; i < r.FieldCount; i++)
				{
					Column c = new Column();
					c.name = r.GetName(i);
					string bt = schema.Rows[i]["BaseTableName"] as string;
					c.table = string.IsNullOrEmpty(bt) ? null : bt;
					c.baseName = schema.Rows[i]["BaseColumnName"] as string;
					string decl = r.GetDataTypeName(i);
					c.kind = Kind(decl);
					Match w = Regex.Match(decl ?? "", @"\(\s*(\d+)\s*\)");
					c.size = w.Success ? int.Parse(w.Groups[1].Value) : 255;
					if (c.table != null)
					{
						tables.Add(c.table);
						c.isAuto = c.kind == 'I' && string.Equals(c.baseName, RowidAlias(db, c.table), StringComparison.OrdinalIgnoreCase);
					}
					cols.Add(c);
				}
			}
			// The rowid of each base table rides along in hidden columns, where the SELECT allows it.
			List<string> ridTables = new List<string>();
			string full = sql;
			int from = TopLevelFrom(sql);
			if (tables.Count > 0 && from > 0 && !Regex.IsMatch(sql, @"^\s*SELECT\s+DISTINCT\b|\bGROUP\s+BY\b|\bUNION\b", RegexOptions.IgnoreCase))
			{
				StringBuilder extra = new StringBuilder();
				foreach (string t in tables)
				{
					extra.Append(", [" + t + "].rowid AS [jet_rid" + ridTables.Count + "]");
					ridTables.Add(t);
				}
				full = sql.Substring(0, from) + extra + " " + sql.Substring(from);
				try
				{
					using (SqliteCommand cmd = new SqliteCommand(full, db))
					using (SqliteDataReader r = cmd.ExecuteReader(CommandBehavior.SchemaOnly)) { }
				}
				catch (SqliteException)
				{
					full = sql;	// a table under an alias: the rows stay read-only
					ridTables.Clear();
				}
			}
			using (SqliteCommand cmd = new SqliteCommand(full, db))
			using (SqliteDataReader r = cmd.ExecuteReader())
				while (r.Read())
				{
					Row row = new Row();
					row.values = new object[cols.Count];
					for (int i = 0; i < cols.Count; i++)
						row.values[i] = Coerce(r.GetValue(i), cols[i].kind);
					for (int k = 0; k < ridTables.Count; k++)
						if (!r.IsDBNull(cols.Count + k))
							row.rowids[ridTables[k]] = Convert.ToInt64(r.GetValue(cols.Count + k));
					rs.rows.Add(row);
				}
			rs.cols = cols;
		}

		// The name of the table's INTEGER PRIMARY KEY column (the rowid itself), or null.
		public static string RowidAlias(SqliteConnection db, string table)
		{
			string found = null;
			int keys = 0;
			using (SqliteCommand cmd = new SqliteCommand("PRAGMA table_info([" + table + "])", db))
			using (SqliteDataReader r = cmd.ExecuteReader())
				while (r.Read())
					if (Convert.ToInt32(r.GetValue(5)) > 0)
					{
						keys++;
						if (string.Equals(r.GetString(2), "INTEGER", StringComparison.OrdinalIgnoreCase))
							found = r.GetString(1);
					}
			return keys == 1 ? found : null;
		}

		// Where the outer FROM starts (outside brackets, quotes and parentheses), or -1.
		public static int TopLevelFrom(string sql)
		{
			int depth = 0;
			char quote = '\0';
			for (int i = 0; i < sql.Length; i++)
			{
				char ch = sql[i];
				if (quote != '\0') { if (ch == quote) quote = '\0'; continue; }
				if (ch == '\'' || ch == '"') { quote = ch; continue; }
				if (ch == '[') { quote = ']'; continue; }
				if (ch == '(') depth++;
				else if (ch == ')') depth--;
				else if (depth == 0 && (i == 0 || !char.IsLetterOrDigit(sql[i - 1]) && sql[i - 1] != '_')
					&& string.Compare(sql, i, "FROM", 0, 4, StringComparison.OrdinalIgnoreCase) == 0
					&& (i + 4 >= sql.Length || !char.IsLetterOrDigit(sql[i + 4]) && sql[i + 4] != '_'))
					return i;
			}
			return -1;
		}

		// Writes a new or changed row to its base table(s).
		public static void Write(Recordset rs, Row row)
		{
			if (!row.isNew && row.dirty.Count == 0)
				return;
			SqliteConnection db = rs.conn.db;
			Dictionary<string, List<int>> byTable = new Dictionary<string, List<int>>(StringComparer.OrdinalIgnoreCase);
			for (int i = 0; i < rs.cols.Count; i++)
			{
				Column c = rs.cols[i];
				if (c.table == null || !(row.dirty.Contains(i) || row.isNew && c.isAuto))
					continue;
				if (!byTable.ContainsKey(c.table))
					byTable[c.table] = new List<int>();
				byTable[c.table].Add(i);
			}
			if (row.isNew && byTable.Count == 0)
				foreach (Column c in rs.cols)
					if (c.table != null) { byTable[c.table] = new List<int>(); break; }
			foreach (KeyValuePair<string, List<int>> kv in byTable)
			{
				List<object> args = new List<object>();
				StringBuilder sb = new StringBuilder();
				if (row.isNew)
				{
					StringBuilder vals = new StringBuilder();
					foreach (int i in kv.Value)
					{
						sb.Append(args.Count == 0 ? "" : ",").Append("[" + rs.cols[i].baseName + "]");
						vals.Append(args.Count == 0 ? "" : ",").Append("@p" + args.Count);
						args.Add(ToDb(row.values[i]));
					}
					string ins = args.Count == 0 ? "INSERT INTO [" + kv.Key + "] DEFAULT VALUES"
						: "INSERT INTO [" + kv.Key + "](" + sb + ") VALUES (" + vals + ")";
					NonQuery(db, ins, args.ToArray());
					row.rowids[kv.Key] = Convert.ToInt64(Scalar(db, "SELECT last_insert_rowid()"));
				}
				else
				{
					long rid;
					if (!row.rowids.TryGetValue(kv.Key, out rid))
						throw new InvalidOperationException("The row of " + kv.Key + " cannot be found for updating.");
					foreach (int i in kv.Value)
					{
						sb.Append(args.Count == 0 ? "" : ",").Append("[" + rs.cols[i].baseName + "] = @p" + args.Count);
						args.Add(ToDb(row.values[i]));
					}
					args.Add(rid);
					NonQuery(db, "UPDATE [" + kv.Key + "] SET " + sb + " WHERE rowid = @p" + (args.Count - 1), args.ToArray());
				}
			}
			row.isNew = false;
			row.dirty.Clear();
		}
	}
}
