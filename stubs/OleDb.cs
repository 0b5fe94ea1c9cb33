// Stand-in for the Jet OLE DB provider (Microsoft.Jet.OLEDB.4.0), which Mono does not have: only
// the members the forms call, handing the work to SQLite through Mono.Data.Sqlite. Geburts.mdb is
// an SQLite file made from Geburts.sql; SQLite cannot enforce the Jet database password, so it is
// ignored.
using System.Data.Common;
using System.Globalization;
using System.IO;
using System.Text;
using Mono.Data.Sqlite;

namespace System.Data.OleDb
{
    public class OleDbConnectionStringBuilder : DbConnectionStringBuilder
    {
    }

    public class OleDbConnection
    {
        internal readonly SqliteConnection Sqlite;

        static OleDbConnection()
        {
            SqliteFunction.RegisterFunction(typeof(JetMid));
        }

        /// <summary>
        /// Opens the file that "Data Source" names, backslashes read as path separators as Jet
        /// does; like Jet it creates no file that is missing.
        /// </summary>
        public OleDbConnection(string connectionString)
        {
            DbConnectionStringBuilder jet = new DbConnectionStringBuilder();
            jet.ConnectionString = connectionString;
            DbConnectionStringBuilder sqlite = new DbConnectionStringBuilder();
            sqlite["Data Source"] = jet["Data Source"].ToString().Replace('\\', Path.DirectorySeparatorChar);
            sqlite["FailIfMissing"] = true;
            this.Sqlite = new SqliteConnection(sqlite.ToString());
        }

        public void Open()
        {
            this.Sqlite.Open();
        }

        public void Close()
        {
            this.Sqlite.Close();
        }

        /// <summary>
        /// Jet writes text literals in double quotes and joins text with +; SQLite takes single
        /// quotes and ||. The forms use + on text alone.
        /// </summary>
        internal static string Sql(string jet)
        {
            StringBuilder sql = new StringBuilder();
            bool inText = false;
            foreach (char c in jet)
            {
                if (c == '"')
                {
                    inText = !inText;
                    sql.Append('\'');
                }
                else if (c == '\'' && inText)
                    sql.Append("''");
                else if (c == '+' && !inText)
                    sql.Append("||");
                else
                    sql.Append(c);
            }
            return sql.ToString();
        }
    }

    public class OleDbCommand
    {
        public OleDbConnection Connection { get; set; }

        public string CommandText { get; set; }

        public OleDbDataReader ExecuteReader()
        {
            return new OleDbDataReader(new SqliteCommand(OleDbConnection.Sql(this.CommandText), this.Connection.Sqlite).ExecuteReader());
        }
    }

    public class OleDbDataReader
    {
        private readonly SqliteDataReader reader;

        internal OleDbDataReader(SqliteDataReader reader)
        {
            this.reader = reader;
        }

        public bool HasRows
        {
            get { return this.reader.HasRows; }
        }

        public bool Read()
        {
            return this.reader.Read();
        }

        public int GetOrdinal(string name)
        {
            return this.reader.GetOrdinal(name);
        }

        public string GetString(int i)
        {
            return this.reader.GetString(i);
        }

        public void Close()
        {
            this.reader.Close();
        }
    }

    public class OleDbDataAdapter
    {
        internal readonly SqliteDataAdapter Sqlite;

        public OleDbDataAdapter(string selectCommandText, OleDbConnection selectConnection)
        {
            this.Sqlite = new SqliteDataAdapter(OleDbConnection.Sql(selectCommandText), selectConnection.Sqlite);
        }

        public int Fill(DataSet dataSet, string srcTable)
        {
            return this.Sqlite.Fill(dataSet, srcTable);
        }

        public DataTable[] FillSchema(DataSet dataSet, SchemaType schemaType, string srcTable)
        {
            return this.Sqlite.FillSchema(dataSet, schemaType, srcTable);
        }

        public int Update(DataSet dataSet, string srcTable)
        {
            return this.Sqlite.Update(dataSet, srcTable);
        }
    }

    public class OleDbCommandBuilder
    {
        private readonly SqliteCommandBuilder builder;

        public OleDbCommandBuilder(OleDbDataAdapter adapter)
        {
            this.builder = new SqliteCommandBuilder(adapter.Sqlite);
        }

        public string QuotePrefix
        {
            get { return this.builder.QuotePrefix; }
            set { this.builder.QuotePrefix = value; }
        }

        public string QuoteSuffix
        {
            get { return this.builder.QuoteSuffix; }
            set { this.builder.QuoteSuffix = value; }
        }
    }

    /// <summary>
    /// Jet's Mid(text, start, length), counted from 1. On a date it works on the date's text in the
    /// current culture, as Jet does; SQLite holds dates as ISO 8601 text.
    /// </summary>
    [SqliteFunction(Name = "Mid", Arguments = 3, FuncType = FunctionType.Scalar)]
    internal class JetMid : SqliteFunction
    {
        public override object Invoke(object[] args)
        {
            if (args[0] is DBNull)
                return DBNull.Value;
            string text = Convert.ToString(args[0], CultureInfo.InvariantCulture);
            DateTime date;
            if (DateTime.TryParseExact(text, "yyyy-MM-dd HH:mm:ss", CultureInfo.InvariantCulture, DateTimeStyles.None, out date))
                text = date.ToString("d", CultureInfo.CurrentCulture);
            int start = Math.Min(Convert.ToInt32(args[1]) - 1, text.Length);
            return text.Substring(start, Math.Min(Convert.ToInt32(args[2]), text.Length - start));
        }
    }
}
