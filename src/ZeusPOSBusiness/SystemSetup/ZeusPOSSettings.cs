/*
 * Reads the POS's configuration from Firebird: the system-wide settings row, and the address and
 * port recorded for each aux display. Each method opens and closes its own connection. The results
 * are plain property classes with no behaviour. GetZeusPOSSettings can point at another server,
 * while GetAuxDisplayServerSettings always uses the server that FireBirdCon names.
 */
using FirebirdSql.Data.FirebirdClient;
using ZeusPOSBusiness.Helpers;

namespace ZeusPOSBusiness.SystemSetup
{
    public class ZeusPOSSettings
    {
        public SystemWideSettings SystemWideSettings { get; set; }

        /// <summary>
        /// The POS's settings row of the database that FireBirdCon names, on that server; null when
        /// the table has no row.
        /// </summary>
        public static ZeusPOSSettings GetZeusPOSSettings(string serverName)
        {
            // Only the server is replaced; the database path and credentials stay those of
            // FireBirdCon.
            using (var connection = FireBirdHelper.OpenConnection(serverName))
            using (var command = new FbCommand("SELECT FIRST 1 VERSION, USE_AUX_DISPLAY, AUX_DISPLAY1_ALIAS, AUX_DISPLAY2_ALIAS, AUX_DISPLAY3_ALIAS, AUX_DISPLAY4_ALIAS FROM SYSTEM_WIDE_SETTINGS", connection))
            using (var reader = command.ExecuteReader())
            {
                // No row gives null, so a caller must check the result before reading
                // SystemWideSettings.
                if (!reader.Read())
                {
                    return null;
                }

                // Alias columns that are null come back as null, as the tests show for
                // AUX_DISPLAY2_ALIAS. USE_AUX_DISPLAY is read with GetBoolean, which has no null
                // check.
                return new ZeusPOSSettings
                {
                    SystemWideSettings = new SystemWideSettings
                    {
                        Version = reader["VERSION"] as string,
                        UseAuxDisplay = reader.GetBoolean(1),
                        AuxDisplay1Alias = reader["AUX_DISPLAY1_ALIAS"] as string,
                        AuxDisplay2Alias = reader["AUX_DISPLAY2_ALIAS"] as string,
                        AuxDisplay3Alias = reader["AUX_DISPLAY3_ALIAS"] as string,
                        AuxDisplay4Alias = reader["AUX_DISPLAY4_ALIAS"] as string
                    }
                };
            }
        }

        /// <summary>
        /// Where the POS sends its new-order notice for that aux display; with no row, the number
        /// with no address and port 0.
        /// </summary>
        public static AuxDisplayServerSettings GetAuxDisplayServerSettings(int displayNumber)
        {
            // DisplayNumber is set before the query, so a result without a row still says which
            // display it is for.
            var settings = new AuxDisplayServerSettings { DisplayNumber = displayNumber };

            using (var connection = FireBirdHelper.OpenConnection())
            using (var command = new FbCommand("SELECT IP_ADDRESS, PORT FROM AUX_DISPLAY_SERVERS WHERE DISPLAY_NUMBER = @displayNumber", connection))
            {
                command.Parameters.AddWithValue("@displayNumber", displayNumber);
                using (var reader = command.ExecuteReader())
                {
                    // Only the first matching row is read.
                    if (reader.Read())
                    {
                        settings.IpAddress = reader["IP_ADDRESS"] as string;
                        // A null port becomes 0, the value that Display treats as unset when it
                        // falls back to its own ServerPort.
                        settings.Port = reader.IsDBNull(1) ? 0 : reader.GetInt32(1);
                    }
                }
            }
            return settings;
        }
    }

    /// <summary>
    /// Each property holds the column of the same name from SYSTEM_WIDE_SETTINGS.
    /// </summary>
    public class SystemWideSettings
    {
        public string Version { get; set; }
        public bool UseAuxDisplay { get; set; }
        public string AuxDisplay1Alias { get; set; }
        public string AuxDisplay2Alias { get; set; }
        public string AuxDisplay3Alias { get; set; }
        public string AuxDisplay4Alias { get; set; }
    }

    /// <summary>
    /// When there is no row, IpAddress is null and Port is 0.
    /// </summary>
    public class AuxDisplayServerSettings
    {
        public int DisplayNumber { get; set; }
        public string IpAddress { get; set; }
        public int Port { get; set; }
    }
}
