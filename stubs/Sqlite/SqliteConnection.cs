// Stand-in for Mono's SQLite binding (Mono.Data.Sqlite): the connection hands on to
// Microsoft.Data.Sqlite, turning Mono's "URI=file:<path>" connection string into Microsoft's.
namespace Mono.Data.Sqlite
{
    public class SqliteConnection : Microsoft.Data.Sqlite.SqliteConnection
    {
        public SqliteConnection(string connectionString)
            : base(connectionString.StartsWith("URI=file:") ? "Data Source=" + connectionString.Substring("URI=file:".Length) : connectionString)
        {
        }
    }
}
