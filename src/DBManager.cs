/*
 * Runs SQL through the provider named by the BWG connection string, which is read once when the
 * class is first used. Each call builds a command on a new connection and disposes both before
 * returning. GetDataTable reads rows through an adapter, ExecuteNonQuery reports whether any row
 * changed, and ExecuteDataSet and Save only forward to these two.
 */
using System.Configuration;
using System.Data;
using System.Data.Common;

namespace sybevan
{
    /// <summary>
    /// Text = 1 has the same value as System.Data.CommandType.Text, so the cast in CreateCommand
    /// maps it across.
    /// </summary>
    public enum CommandType { Text = 1 }

    public class DBManager
    {
        private static readonly ConnectionStringSettings settings = ConfigurationManager.ConnectionStrings["BWG"];
        private static readonly DbProviderFactory factory = DbProviderFactories.GetFactory(settings.ProviderName);

        private static DbCommand CreateCommand(CommandType commandType, string commandText)
        {
            DbConnection connection = factory.CreateConnection();
            connection.ConnectionString = settings.ConnectionString;
            DbCommand command = connection.CreateCommand();
            command.CommandType = (System.Data.CommandType)commandType;
            command.CommandText = commandText;
            return command;
        }

        public DataTable GetDataTable(CommandType commandType, string commandText)
        {
            // The second using disposes the connection as well, because disposing the command
            // alone does not.
            using (DbCommand command = CreateCommand(commandType, commandText))
            using (command.Connection)
            {
                DbDataAdapter adapter = factory.CreateDataAdapter();
                adapter.SelectCommand = command;
                DataTable table = new DataTable();
                adapter.Fill(table);
                return table;
            }
        }

        public DataTable ExecuteDataSet(CommandType commandType, string commandText)
        {
            return GetDataTable(commandType, commandText);
        }

        public bool ExecuteNonQuery(CommandType commandType, string commandText)
        {
            using (DbCommand command = CreateCommand(commandType, commandText))
            using (command.Connection)
            {
                command.Connection.Open();
                // Zero affected rows gives false, and so does the -1 that some statements return.
                return command.ExecuteNonQuery() > 0;
            }
        }

        public bool Save(CommandType commandType, string commandText)
        {
            return ExecuteNonQuery(commandType, commandText);
        }
    }
}
