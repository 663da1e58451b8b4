// Stands in for System.Data.OleDb with the Access (Jet/ACE) provider and its text driver, which run on
// Windows only. Only the members the address book (001_Book) calls are here. An .mdb is an SQLite file
// opened through Mono.Data.Sqlite; the Access SQL of the given statements is passed on with its positional
// ? parameters and + string joins turned into SQLite's; a text-driver connection (Extended Properties
// "text;...") takes the folder as data source and reads "SELECT * FROM [file]" as CSV into columns F1..Fn.
// Paths are mapped as MONO_IOMAP maps managed ones: backslashes and letter case.
using System.Collections.Generic;
using System.Data.Common;
using System.IO;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;
using Mono.Data.Sqlite;

namespace System.Data.OleDb
{
    public sealed class OleDbConnection : IDisposable
    {
        internal SqliteConnection Db;
        internal string Folder;
        internal Encoding TextEncoding;

        public OleDbConnection() { }

        public string ConnectionString { get; set; }

        public ConnectionState State { get; private set; }

        public void Open()
        {
            var cs = new DbConnectionStringBuilder { ConnectionString = ConnectionString };
            string path = MapPath(cs.ContainsKey("Data Source") ? cs["Data Source"].ToString().Trim() : "");
            string ext = cs.ContainsKey("Extended Properties") ? cs["Extended Properties"].ToString() : "";
            if (ext.StartsWith("text", StringComparison.OrdinalIgnoreCase))
            {
                if (!Directory.Exists(path)) throw new OleDbException("'" + path + "' is not a valid path.", -2147467259);
                Match m = Regex.Match(ext, @"CharacterSet=(\d+)", RegexOptions.IgnoreCase);
                // Without CharacterSet the driver reads the ANSI code page, Big5 on the product's systems.
                TextEncoding = Encoding.GetEncoding(m.Success ? int.Parse(m.Groups[1].Value) : 950);
                Folder = path;
            }
            else
            {
                if (!File.Exists(path)) throw new OleDbException("Could not find file '" + path + "'.", -2147467259);
                Db = new SqliteConnection("Data Source=" + path + ";FailIfMissing=True");
                try { Db.Open(); }
                catch (SqliteException e) { throw OleDbException.From(e); }
            }
            State = ConnectionState.Open;
        }

        public void Close()
        {
            if (Db != null) Db.Dispose();
            Db = null;
            Folder = null;
            State = ConnectionState.Closed;
        }

        public void Dispose() { Close(); }

        /// <summary>Backslashes become slashes and each part takes the letter case it has on disk.</summary>
        internal static string MapPath(string path)
        {
            string dir = path.StartsWith("/") || path.StartsWith("\\") ? "/" : Directory.GetCurrentDirectory();
            foreach (string part in path.Split(new[] { '/', '\\' }, StringSplitOptions.RemoveEmptyEntries))
            {
                string[] names = Directory.Exists(dir) ? Directory.GetFileSystemEntries(dir).Select(Path.GetFileName).ToArray() : new string[0];
                dir = Path.Combine(dir, names.FirstOrDefault(n => n == part)
                    ?? names.FirstOrDefault(n => string.Equals(n, part, StringComparison.OrdinalIgnoreCase)) ?? part);
            }
            return dir;
        }
    }

    public sealed class OleDbCommand : IDisposable
    {
        public OleDbCommand() { }

        public OleDbCommand(string cmdText, OleDbConnection connection)
        {
            CommandText = cmdText;
            Connection = connection;
        }

        public string CommandText { get; set; }

        public OleDbConnection Connection { get; set; }

        public OleDbParameterCollection Parameters { get; } = new OleDbParameterCollection();

        public int ExecuteNonQuery() { return Run(c => c.ExecuteNonQuery()); }

        public void Dispose() { }

        internal T Run<T>(Func<SqliteCommand, T> work)
        {
            if (Connection == null || Connection.Db == null) throw new InvalidOperationException("The connection is not open.");
            // Outside quotes and [names]: the n-th ? becomes @pn, and + joins strings as || does.
            var sql = new StringBuilder();
            char quote = '\0';
            int n = 0;
            foreach (char ch in CommandText)
            {
                if (quote != '\0') { if (ch == quote) quote = '\0'; sql.Append(ch); }
                else if (ch == '\'' || ch == '"') { quote = ch; sql.Append(ch); }
                else if (ch == '[') { quote = ']'; sql.Append(ch); }
                else if (ch == '?') sql.Append("@p" + n++);
                else if (ch == '+') sql.Append("||");
                else sql.Append(ch);
            }
            using (var cmd = new SqliteCommand(sql.ToString(), Connection.Db))
            {
                for (int i = 0; i < Parameters.Values.Count; i++) cmd.Parameters.Add(new SqliteParameter("@p" + i, Parameters.Values[i] ?? DBNull.Value));
                try { return work(cmd); }
                catch (SqliteException e) { throw OleDbException.From(e); }
            }
        }
    }

    public sealed class OleDbParameterCollection
    {
        internal readonly List<object> Values = new List<object>();

        /// <summary>OLE DB binds by position: the name is not used.</summary>
        public void AddWithValue(string parameterName, object value) { Values.Add(value); }
    }

    public sealed class OleDbDataAdapter : IDisposable
    {
        public OleDbDataAdapter() { }

        public OleDbDataAdapter(OleDbCommand selectCommand) { SelectCommand = selectCommand; }

        public OleDbCommand SelectCommand { get; set; }

        public int Fill(DataTable dataTable)
        {
            OleDbConnection conn = SelectCommand.Connection;
            if (conn != null && conn.Folder != null) return FillText(dataTable, conn);
            return SelectCommand.Run(c => new SqliteDataAdapter(c).Fill(dataTable));
        }

        public void Dispose() { }

        /// <summary>Header-less CSV: columns F1..Fn (n = the longest line), text values, an empty field is null.</summary>
        private int FillText(DataTable dataTable, OleDbConnection conn)
        {
            Match m = Regex.Match(SelectCommand.CommandText, @"FROM\s+(?:\[([^\]]+)\]|(\S+))", RegexOptions.IgnoreCase);
            string file = OleDbConnection.MapPath(Path.Combine(conn.Folder, m.Groups[1].Success ? m.Groups[1].Value : m.Groups[2].Value));
            if (!File.Exists(file)) throw new OleDbException("Could not find file '" + file + "'.", -2147467259);
            string text = File.ReadAllText(file, conn.TextEncoding);
            var rows = new List<List<string>>();
            var row = new List<string>();
            var field = new StringBuilder();
            bool inQuotes = false;
            for (int i = 0; i <= text.Length; i++)
            {
                char ch = i < text.Length ? text[i] : '\n';
                if (inQuotes)
                {
                    if (ch != '"') field.Append(ch);
                    else if (i + 1 < text.Length && text[i + 1] == '"') { field.Append('"'); i++; }
                    else inQuotes = false;
                }
                else if (ch == '"') inQuotes = true;
                else if (ch == ',' || ch == '\n')
                {
                    row.Add(field.Length == 0 ? null : field.ToString());
                    field.Clear();
                    if (ch == '\n')
                    {
                        if (row.Count > 1 || row[0] != null) rows.Add(row);
                        row = new List<string>();
                    }
                }
                else if (ch != '\r') field.Append(ch);
            }
            int columns = rows.Count == 0 ? 0 : rows.Max(r => r.Count);
            for (int c = dataTable.Columns.Count; c < columns; c++) dataTable.Columns.Add("F" + (c + 1), typeof(string));
            foreach (List<string> r in rows) dataTable.Rows.Add(r.Select(v => (object)v ?? DBNull.Value).ToArray());
            return rows.Count;
        }
    }

    public sealed class OleDbException : DbException
    {
        internal OleDbException(string message, int errorCode) : base(message, errorCode) { }

        /// <summary>A broken unique index gives E_FAIL as Jet does; other faults give DB_E_ERRORSINCOMMAND.</summary>
        internal static OleDbException From(SqliteException e)
        {
            return new OleDbException(e.Message, e.ErrorCode == SQLiteErrorCode.Constraint ? -2147467259 : -2147217900);
        }
    }
}
