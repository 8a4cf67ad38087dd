/*
 * Holds the display's settings and fills them from appSettings in LoadSettings. The first six keys
 * must be present and well formed: a missing key yields null, which int.Parse and bool.Parse
 * reject by throwing, as they do for malformed text. The remaining keys fall back to defaults when
 * absent.
 */
using System.Configuration;

namespace ZeusPOSDisplay.Views
{
    /// <summary>
    /// The display's own settings from the appSettings of the config file, bound to the settings
    /// screen and written back by MainWindow.SaveConfig.
    /// </summary>
    public class DisplaySettings
    {
        /// <summary>
        /// Every property keeps its type's default (0, false or null) until LoadSettings runs.
        /// </summary>
        public int fontSize { get; set; }
        public int defaultLayout { get; set; }
        public int displayNumber { get; set; }
        public int refreshInterval { get; set; }
        public string fontFamily { get; set; }
        public bool verifyItems { get; set; }
        public bool showDate { get; set; }
        public bool showEmployeeName { get; set; }
        public bool showTicketNumber { get; set; }
        public bool showOrderNumber { get; set; }
        public bool showCustomerName { get; set; }
        public bool showTimerOnKitchenDisplay { get; set; }
        public string ServerIpAddress { get; set; }
        public string ServerPort { get; set; }

        public void LoadSettings()
        {
            var appSettings = ConfigurationManager.AppSettings;

            // For example, "18" gives 18, while "18pt" or a missing key throws.
            fontSize = int.Parse(appSettings["FontSize"]);
            defaultLayout = int.Parse(appSettings["DefaultLayout"]);
            displayNumber = int.Parse(appSettings["DisplayNumber"]);
            refreshInterval = int.Parse(appSettings["RefreshInterval"]);
            fontFamily = appSettings["FontFamily"];
            verifyItems = bool.Parse(appSettings["VerifyItems"]);

            // Keys that an older config file lacks take the defaults that MainWindow.Window_Loaded gives them.
            showDate = bool.Parse(appSettings["ShowDateTime"] ?? "True");
            // bool.Parse accepts "true" or "false" in any case; "1" or "yes" throws.
            showEmployeeName = bool.Parse(appSettings["ShowEmployeeName"] ?? "True");
            showTicketNumber = bool.Parse(appSettings["ShowTicketNumber"] ?? "True");
            showOrderNumber = bool.Parse(appSettings["ShowOrderNumber"] ?? "True");
            showCustomerName = bool.Parse(appSettings["ShowCustomerName"] ?? "True");
            showTimerOnKitchenDisplay = bool.Parse(appSettings["ShowTimerOnKitchenDisplay"] ?? "True");
            // An empty address is used by Display only when the database row has no address of its
            // own.
            ServerIpAddress = appSettings["ServerIpAddress"] ?? "";
            // Kept as text and parsed only in Display, when the database gives port 0.
            ServerPort = appSettings["ServerPort"] ?? "11601";
        }
    }
}
