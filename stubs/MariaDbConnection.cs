// Stand-in for SQL Server, which can't be had here: a DbConnection over MySqlConnector's
// MySqlConnection to MariaDB. Each command's T-SQL from LINQ to SQL is rewritten before it runs:
// [name] to `name`, SELECT TOP (n) to LIMIT n, SCOPE_IDENTITY() to LAST_INSERT_ID().
using System.Data;
using System.Data.Common;
using System.Text.RegularExpressions;
using MySqlConnector;

namespace DA_Web.Stubs
{
    public class MariaDbConnection : DbConnection
    {
        readonly MySqlConnection conn;

        public MariaDbConnection(string connectionString)
        {
            conn = new MySqlConnection(connectionString);
        }

        public override string ConnectionString { get { return conn.ConnectionString; } set { conn.ConnectionString = value; } }
        public override string Database { get { return conn.Database; } }
        public override string DataSource { get { return conn.DataSource; } }
        public override string ServerVersion { get { return conn.ServerVersion; } }
        public override ConnectionState State { get { return conn.State; } }
        public override void ChangeDatabase(string databaseName) { conn.ChangeDatabase(databaseName); }
        public override void Open() { conn.Open(); }
        public override void Close() { conn.Close(); }

        protected override DbTransaction BeginDbTransaction(IsolationLevel isolationLevel)
        {
            return new MariaDbTransaction(this, conn.BeginTransaction(isolationLevel));
        }

        protected override DbCommand CreateDbCommand()
        {
            return new MariaDbCommand(this, conn.CreateCommand());
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                conn.Dispose();
            }
            base.Dispose(disposing);
        }
    }

    class MariaDbTransaction : DbTransaction
    {
        readonly MariaDbConnection owner;
        internal readonly MySqlTransaction inner;

        public MariaDbTransaction(MariaDbConnection owner, MySqlTransaction inner)
        {
            this.owner = owner;
            this.inner = inner;
        }

        public override IsolationLevel IsolationLevel { get { return inner.IsolationLevel; } }
        protected override DbConnection DbConnection { get { return owner; } }
        public override void Commit() { inner.Commit(); }
        public override void Rollback() { inner.Rollback(); }
    }

    class MariaDbCommand : DbCommand
    {
        readonly MariaDbConnection owner;
        readonly MySqlCommand cmd;
        MariaDbTransaction transaction;

        public MariaDbCommand(MariaDbConnection owner, MySqlCommand cmd)
        {
            this.owner = owner;
            this.cmd = cmd;
        }

        public override string CommandText { get; set; }
        public override int CommandTimeout { get { return cmd.CommandTimeout; } set { cmd.CommandTimeout = value; } }
        public override CommandType CommandType { get { return cmd.CommandType; } set { cmd.CommandType = value; } }
        public override bool DesignTimeVisible { get; set; }
        public override UpdateRowSource UpdatedRowSource { get { return cmd.UpdatedRowSource; } set { cmd.UpdatedRowSource = value; } }
        /// <summary>
        /// The assigned connection is ignored here and the command stays on its owner, unlike
        /// SqlCommand, which switches.
        /// </summary>
        protected override DbConnection DbConnection { get { return owner; } set { } }
        protected override DbParameterCollection DbParameterCollection { get { return cmd.Parameters; } }

        protected override DbTransaction DbTransaction
        {
            get { return transaction; }
            set
            {
                transaction = (MariaDbTransaction)value;
                cmd.Transaction = transaction == null ? null : transaction.inner;
            }
        }

        public override void Cancel() { cmd.Cancel(); }
        /// <summary>
        /// Does nothing here. SqlCommand.Prepare builds a prepared statement on the server.
        /// </summary>
        public override void Prepare() { }
        protected override DbParameter CreateDbParameter() { return cmd.CreateParameter(); }
        public override int ExecuteNonQuery() { return Rewritten().ExecuteNonQuery(); }
        public override object ExecuteScalar() { return Rewritten().ExecuteScalar(); }
        protected override DbDataReader ExecuteDbDataReader(CommandBehavior behavior) { return Rewritten().ExecuteReader(behavior); }

        MySqlCommand Rewritten()
        {
            string sql = Regex.Replace(CommandText, @"\[([^\]]*)\]", "`$1`");
            sql = Regex.Replace(sql, @"\s*SELECT CONVERT\(Int,SCOPE_IDENTITY\(\)\)", ";SELECT LAST_INSERT_ID()");
            Match top = Regex.Match(sql, @"^SELECT TOP \((\d+)\)");
            if (top.Success)
            {
                sql = "SELECT" + sql.Substring(top.Length) + " LIMIT " + top.Groups[1].Value;
            }
            cmd.CommandText = sql;
            return cmd;
        }
    }
}
