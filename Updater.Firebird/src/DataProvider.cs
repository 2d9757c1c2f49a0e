/*
 * Runs a Firebird query on the database file given by the provider and passes each row to a
 * callback, opening and closing the connection within one call.
 */
using System;
using System.Data.Common;
using Updater.Data;
using FirebirdSql.Data.FirebirdClient;

namespace Updater.Firebird
{
    class DataProvider : IDataProvider
    {
        public void GetData(string query, ProviderInfo provider, Action<DbDataReader> readerCallback)
        {
            var cnString = "User ID=sysdba;Password=masterkey;Database=localhost:" + provider.DataPath + "; " +
                           "DataSource=localhost;Charset=NONE;";
            var connection = new FbConnection(cnString);
            
            try {
                connection.Open();
                var command = new FbCommand(query, connection);
                var reader = command.ExecuteReader();
                while (reader.Read())
                {
                    // The callback gets the same reader each time, positioned on the current row.
                    readerCallback(reader);
                }
            }
            finally
            {
                // Runs even if the query or the callback throws.
                connection.Close();
            }
        }
    }
}
