using System.Configuration;
using FirebirdSql.Data.FirebirdClient;

namespace ZeusPOSBusiness.Helpers
{
    public static class FireBirdHelper
    {
        /// <summary>
        /// True when the database on that server opens with the user and password of FireBirdCon.
        /// </summary>
        public static bool TestFBServer(string serverName, string databasePath)
        {
            try
            {
                using (OpenConnection(serverName, databasePath))
                {
                    return true;
                }
            }
            catch (FbException)
            {
                return false;
            }
        }

        /// <summary>
        /// Opens a connection from the FireBirdCon setting; a server name or database path that is
        /// given takes the place of the one in the setting.
        /// </summary>
        public static FbConnection OpenConnection(string serverName = null, string databasePath = null)
        {
            var builder = new FbConnectionStringBuilder(ConfigurationManager.AppSettings["FireBirdCon"]);
            if (serverName != null)
            {
                builder.DataSource = serverName;
            }
            if (databasePath != null)
            {
                builder.Database = databasePath;
            }

            var connection = new FbConnection(builder.ConnectionString);
            try
            {
                connection.Open();
            }
            catch
            {
                connection.Dispose();
                throw;
            }
            return connection;
        }
    }
}
