/*
 * Drives the display's start screen and its database settings panel. Window_Loaded fills the font
 * list, applies the current culture, opens the executable's configuration, adds any missing
 * display keys in memory and binds App.settings to the settings group. With no stored server name
 * it forces the settings grid; otherwise it loads App.globalSettings, lists the aux displays and
 * gates Start on the POS version. A successful server test enables Save, and SaveConfig writes
 * connection strings and display settings back through the same config object, then reloads the
 * global settings. Start opens the chosen display as a modal dialog.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Globalization;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows;
using System.Windows.Automation.Peers;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using ZeusPOS.Helpers;
using System.Configuration;

namespace ZeusPOSDisplay
{
    /// <summary>
    /// Interaction logic for MainWindow.xaml
    /// </summary>
    public partial class MainWindow : Window
    {
        /// <summary>
        /// Opened in Window_Loaded and written through by SaveConfig, so SaveConfig depends on
        /// Window_Loaded having run first.
        /// </summary>
        Configuration config;

        #region "Declarations"
        #endregion

        /// <summary>
        /// If InitializeComponent throws, the message and any inner message are shown, and the
        /// window is still constructed, possibly with some named elements left null.
        /// </summary>
        public MainWindow()
        {
            try
            {
                InitializeComponent();

            }

            catch (Exception ex)
            {
                MessageBox.Show(ex.Message + " ; " + ex.InnerException?.Message);
            }
        }

        /// <summary>
        /// Makes the window expose the peer built by ZeusPOS.Helpers.MockAutomationPeer, with the
        /// Window control type, in place of WPF's default peer.
        /// </summary>
        protected override AutomationPeer OnCreateAutomationPeer()
        {
            return new ZeusPOS.Helpers.MockAutomationPeer(this, System.Windows.Automation.Peers.AutomationControlType.Window);
        }

        private void btnStart_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                // Without aux displays the combo has no items; with nothing or the blank first
                // entry chosen, Start only shows a message.
                if (cmbAuxDisplay.SelectedIndex > 0)
                {
                    Views.Display displayMenu = new Views.Display();

                    // SelectedIndex 1 to 4 is the display number.
                    displayMenu.kds_serverSettings = ZeusPOSBusiness.SystemSetup.ZeusPOSSettings.GetAuxDisplayServerSettings(cmbAuxDisplay.SelectedIndex);
                    // The title is the text shown in the combo: the configured alias, or the
                    // "Display #n" default.
                    displayMenu.Title = cmbAuxDisplay.SelectedValue.ToString();

                    // Blocks until the display window closes; its dialog result does not change
                    // anything here.
                    var result = displayMenu.ShowDialog();
                    if (result == true)
                    {
                    }
                }
                else
                {
                    MessageBox.Show(Properties.Resources.errorMsgNoDisplaySelected);
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ErrorHelper.ErrorMessage(ex));
            }
        }

        public static string GetVersionShort()
        {
            return String.Format("{0}.{1}.{2}.{3}",
                Assembly.GetEntryAssembly().GetName().Version.Major,
                Assembly.GetEntryAssembly().GetName().Version.Minor,
                Assembly.GetEntryAssembly().GetName().Version.Build,
                Assembly.GetEntryAssembly().GetName().Version.Revision);
        }

        private void btnSettings_Click(object sender, RoutedEventArgs e)
        {
            // Close is hidden while the settings grid shows, so the panel is left through Exit or
            // by closing the window. The last test message is cleared so an old result is not
            // shown.
            grdSettings.Visibility = Visibility.Visible;
            grdMainScreen.Visibility = Visibility.Hidden;
            btnClose.Visibility = Visibility.Hidden;
            textblockTestServerMsg.Text = "";
            
            txtServerName.Focus();
        }

        private void btnTestServer_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                // With either box empty the click does nothing, not even a message.
                if (!string.IsNullOrEmpty(txtServerName.Text) && !string.IsNullOrEmpty(txtDatabasePath.Text))
                {
                    textblockTestServerMsg.Text = "";

                    // Save is enabled only after a successful test and disabled again by a failed
                    // one, so settings can be saved only for a server that answered.
                    if (ZeusPOSBusiness.Helpers.FireBirdHelper.TestFBServer(txtServerName.Text, txtDatabasePath.Text))
                    {
                        textblockTestServerMsg.Text = Properties.Resources.testServerSuccessful;
                        btnSave.IsEnabled = true;
                    }
                    else
                    {
                        textblockTestServerMsg.Text = Properties.Resources.testServerFailed;
                        btnSave.IsEnabled = false;
                    }
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ErrorHelper.ErrorMessage(ex));
            }
        }

        private void btnExit_Click(object sender, RoutedEventArgs e)
        {
            // Returns to the main screen without saving; text typed into the boxes stays for the
            // next visit.
            grdSettings.Visibility = Visibility.Hidden;
            grdMainScreen.Visibility = Visibility.Visible;
            btnClose.Visibility = Visibility.Visible;

        }

        private void btnSave_Click(object sender, RoutedEventArgs e)
        {
            try
            {
               // Called without initialSetup, so the server and database come from the two text
               // boxes. SaveConfig catches its own errors.
               SaveConfig();
               
            }
            catch (Exception ex)
            {
                MessageBox.Show(ErrorHelper.ErrorMessage(ex));
            }

        }

        private void btnClose_Click(object sender, RoutedEventArgs e)
        {
            // Closing raises Window_Closing, which stops the shared server.
            Close();
        }

        /// <summary>
        /// Runs once the window is loaded. Any error in the steps below is shown and the remaining
        /// steps are skipped, apart from the tablet step, which swallows its own errors.
        /// </summary>
        private void Window_Loaded(object sender, RoutedEventArgs e)
        {
            try
            {

                try
                {
                    // Controlled by the -i startup flag read in App.OnStartup.
                    if (App.disableStylusInput)
                    {
                        DisableWPFTabletSupport();
                    }
                }
                catch
                {
                }


                // Keeps only families with exactly one family name. A family named in two
                // languages, for example, is dropped. The rest are sorted by their Source name.
                List<string> filtered_fonts = Fonts.SystemFontFamilies.Where(f => f.FamilyNames.Count == 1).Select(f => f.Source).ToList();
                filtered_fonts.Sort();

                cmbFonts.ItemsSource = filtered_fonts;
                grdSettings.Visibility = Visibility.Hidden;

                grdMainScreen.Visibility = Visibility.Visible;

                // The tag is kept on App and applied to the UI thread. CreateSpecificCulture turns
                // a neutral tag into a specific culture, for example "en" into "en-US".
                App.CurrentCultureTag = System.Globalization.CultureInfo.CurrentCulture.IetfLanguageTag;
                Thread.CurrentThread.CurrentCulture = System.Globalization.CultureInfo.CreateSpecificCulture(App.CurrentCultureTag);
                Thread.CurrentThread.CurrentUICulture = System.Globalization.CultureInfo.CreateSpecificCulture(App.CurrentCultureTag);

                
                #region "default settings"

                // Only a default: it is replaced below whenever a server name is stored.
                txtDatabasePath.Text = @"C:\ZeusPOS5.0\Database\ZEUSPOS5.FDB";
                
                #endregion

                // Opens the same exe config file that App.WriteSetting may have patched at
                // startup.
                config = ConfigurationManager.OpenExeConfiguration(ConfigurationUserLevel.None);
                #region "new configuration variables"

                // Missing keys are added only in memory, with "True", an empty address or port
                // 11601 as defaults; they reach the file when SaveConfig saves.
                if (config.AppSettings.Settings["ShowDateTime"] == null)
                {
                    config.AppSettings.Settings.Add("ShowDateTime", "True");
                }
                if (config.AppSettings.Settings["ShowEmployeeName"] == null)
                {
                    config.AppSettings.Settings.Add("ShowEmployeeName", "True");
                }

                if (config.AppSettings.Settings["ShowTicketNumber"] == null)
                {
                    config.AppSettings.Settings.Add("ShowTicketNumber", "True");
                }
                if (config.AppSettings.Settings["ShowOrderNumber"] == null)
                {
                    config.AppSettings.Settings.Add("ShowOrderNumber", "True");
                }
                if (config.AppSettings.Settings["ShowCustomerName"] == null)
                {
                    config.AppSettings.Settings.Add("ShowCustomerName", "True");
                }
                if (config.AppSettings.Settings["ShowTimerOnKitchenDisplay"] == null)
                {
                    config.AppSettings.Settings.Add("ShowTimerOnKitchenDisplay", "True");
                }

                if (config.AppSettings.Settings["ServerIpAddress"] == null)
                {
                    config.AppSettings.Settings.Add("ServerIpAddress", "");
                }
                if (config.AppSettings.Settings["ServerPort"] == null)
                {
                    config.AppSettings.Settings.Add("ServerPort", "11601");
                }

                #endregion

                // LoadSettings must run before binding so the settings group shows stored values,
                // and SaveConfig later reads this same object.
                App.settings = new Views.DisplaySettings();
                App.settings.LoadSettings();

                groupSettings.DataContext = App.settings;

                // if db is not set, the show login screen
                if (string.IsNullOrEmpty(config.AppSettings.Settings["serverName"].Value))
                {
                    // First-run state: the settings grid is forced open, Start stays off, Save
                    // waits for a successful test and the display settings group stays disabled
                    // until a save succeeds. A missing serverName key throws here and lands in the
                    // catch below.
                    grdSettings.Visibility = Visibility.Visible;
                    grdMainScreen.Visibility = Visibility.Hidden;
                    btnStart.IsEnabled = false;
                    btnSave.IsEnabled = false;
                    btnClose.Visibility = Visibility.Hidden;
                    groupSettings.IsEnabled = false;
                }
                else
                {
                    // Can return null, so every use below checks it first.
                    App.globalSettings = ZeusPOSBusiness.SystemSetup.ZeusPOSSettings.GetZeusPOSSettings(config.AppSettings.Settings["serverName"].Value);

                    txtServerName.Text = config.AppSettings.Settings["serverName"].Value;
                    txtDatabasePath.Text = config.AppSettings.Settings["DatabasePath"].Value;

                    // Only when aux displays are enabled are the label and combo made visible and
                    // filled; otherwise Start keeps its XAML state.
                    if (App.globalSettings != null && App.globalSettings.SystemWideSettings.UseAuxDisplay)
                    {
                        textBlockDisplay.Visibility = Visibility.Visible;
                        cmbAuxDisplay.Visibility = Visibility.Visible;

                        List<string> displayList = new List<string>();
                        var display1 = !string.IsNullOrEmpty(App.globalSettings.SystemWideSettings.AuxDisplay1Alias) ? App.globalSettings.SystemWideSettings.AuxDisplay1Alias : "Display #1";
                        var display2 = !string.IsNullOrEmpty(App.globalSettings.SystemWideSettings.AuxDisplay2Alias) ? App.globalSettings.SystemWideSettings.AuxDisplay2Alias : "Display #2";
                        var display3 = !string.IsNullOrEmpty(App.globalSettings.SystemWideSettings.AuxDisplay3Alias) ? App.globalSettings.SystemWideSettings.AuxDisplay3Alias : "Display #3";
                        var display4 = !string.IsNullOrEmpty(App.globalSettings.SystemWideSettings.AuxDisplay4Alias) ? App.globalSettings.SystemWideSettings.AuxDisplay4Alias : "Display #4";

                        // The blank first entry keeps index 0 as "no choice", so indexes 1 to 4
                        // match display numbers 1 to 4.
                        displayList.Add("");
                        displayList.Add(display1);
                        displayList.Add(display2);
                        displayList.Add(display3);
                        displayList.Add(display4);

                        cmbAuxDisplay.ItemsSource = displayList;

                        // Start is enabled only when the POS reports version 5.1.6 or later;
                        // otherwise it is disabled and the required version is named.
                        if (CheckZeusPOSVersion())
                        {
                            btnStart.IsEnabled = true;
                        }
                        else
                        {
                            btnStart.IsEnabled = false;
                            MessageBox.Show(string.Format(Properties.Resources.errorMgsVersionRequired, "5.1.6"));
                        }

                    }
                }

                this.Title = "ZeusPOS Kitchen/Bar Display - v." + MainWindow.GetVersionShort();
            }
            catch (Exception ex)
            {
                MessageBox.Show(ErrorHelper.ErrorMessage(ex));
            }
        }

        /// <summary>
        /// With initialSetup the server is this machine and the database is the Database folder
        /// under the current directory; otherwise both come from the text boxes. The method shows
        /// its own errors and never throws.
        /// </summary>
        private void SaveConfig(bool initialSetup = false)
        {
            try
            {
                // To make the value aligned in 8 columns
                if (updownLayout.Value == 7)
                {
                    // Only 7 is changed, to 8; every other layout value is saved as chosen.
                    updownLayout.Value = 8;
                }

                // Retrieves the actual ConnectionString for the EDMX.
                var entityBuilder = new System.Data.Entity.Core.EntityClient
                    .EntityConnectionStringBuilder(config.ConnectionStrings.ConnectionStrings["ZeusPOSEntities"].ConnectionString);
               
                // This string has all the database settings.
                var sqlBuilder = new FirebirdSql.Data.FirebirdClient.FbConnectionStringBuilder(entityBuilder.ProviderConnectionString);

                // In this branch the DatabasePath setting is left as it was and only the
                // connection strings change.
                if (initialSetup)
                {
                    // Intial Setup
                    config.AppSettings.Settings["serverName"].Value = System.Environment.MachineName;

                    sqlBuilder.DataSource = System.Environment.MachineName;
                    sqlBuilder.Database = System.Environment.CurrentDirectory + @"\Database\ZEUSPOS5.FDB";
                }
                else
                {
                    // If we are in Database Settings.
                    if (!string.IsNullOrEmpty(txtServerName.Text) && !string.IsNullOrEmpty(txtDatabasePath.Text))
                    {
                        // Both boxes must be filled; otherwise a message is shown and the method
                        // returns with nothing changed on disk.
                        config.AppSettings.Settings["serverName"].Value = txtServerName.Text;
                        config.AppSettings.Settings["DatabasePath"].Value = txtDatabasePath.Text;

                        sqlBuilder.DataSource = txtServerName.Text;
                        sqlBuilder.Database = txtDatabasePath.Text;
                    }
                    else
                    {
                        MessageBox.Show(Properties.Resources.noDatabaseServerMsg);
                        return;
                    }
                }

                // Setup the connection strings
                entityBuilder.ProviderConnectionString = sqlBuilder.ConnectionString;
                // The updated Firebird string goes back inside the entity string, so the EDMX
                // connection points to the new server and database.
                config.ConnectionStrings.ConnectionStrings["ZeusPOSEntities"].ConnectionString = entityBuilder.ConnectionString;
                // Built as "User=...;Password=...;" followed by the full Firebird connection
                // string.
                config.AppSettings.Settings["FireBirdCon"].Value = @"User=" + sqlBuilder.UserID + ";Password=" + sqlBuilder.Password + ";" + sqlBuilder.ConnectionString;

                // These keys are read without a null check, so each must already exist in the file
                // or the indexer's null result throws.
                config.AppSettings.Settings["FontSize"].Value = App.settings.fontSize.ToString();
                config.AppSettings.Settings["DefaultLayout"].Value = App.settings.defaultLayout.ToString();
                config.AppSettings.Settings["DisplayNumber"].Value = App.settings.displayNumber.ToString();
                config.AppSettings.Settings["RefreshInterval"].Value = App.settings.refreshInterval.ToString();
                config.AppSettings.Settings["FontFamily"].Value = App.settings.fontFamily;
                config.AppSettings.Settings["VerifyItems"].Value = App.settings.verifyItems.ToString();

                // The six show flags are written only when their keys exist; Window_Loaded adds
                // any that are missing.
                if (config.AppSettings.Settings["ShowDateTime"] != null)
                {
                    config.AppSettings.Settings["ShowDateTime"].Value = App.settings.showDate.ToString();
                }

                if (config.AppSettings.Settings["ShowEmployeeName"] != null)
                {
                    config.AppSettings.Settings["ShowEmployeeName"].Value = App.settings.showEmployeeName.ToString();
                }
                if (config.AppSettings.Settings["ShowTicketNumber"] != null)
                {
                    config.AppSettings.Settings["ShowTicketNumber"].Value = App.settings.showTicketNumber.ToString();
                }
                if (config.AppSettings.Settings["ShowOrderNumber"] != null)
                {
                    config.AppSettings.Settings["ShowOrderNumber"].Value = App.settings.showOrderNumber.ToString();
                }
                if (config.AppSettings.Settings["ShowCustomerName"] != null)
                {
                    config.AppSettings.Settings["ShowCustomerName"].Value = App.settings.showCustomerName.ToString();
                }
                if (config.AppSettings.Settings["ShowTimerOnKitchenDisplay"] != null)
                {
                    config.AppSettings.Settings["ShowTimerOnKitchenDisplay"].Value = App.settings.showTimerOnKitchenDisplay.ToString();
                }

                // These two read Value directly, so they rely on Window_Loaded having added the
                // keys when they were missing.
                if (config.AppSettings.Settings["ServerIpAddress"].Value != null)
                {
                    config.AppSettings.Settings["ServerIpAddress"].Value = App.settings.ServerIpAddress;
                }
                if (config.AppSettings.Settings["ServerPort"].Value != null)
                {
                    config.AppSettings.Settings["ServerPort"].Value = App.settings.ServerPort;
                }

                // Save changes in App.config file.
                config.Save();
                // The second save, with forceSaveAll true, writes every section even if it is
                // unchanged.
                config.Save(ConfigurationSaveMode.Modified, true);

                // Force a reload of a changed section.
                ConfigurationManager.RefreshSection("appSettings");
                // Refreshing both sections makes ConfigurationManager return the new values
                // instead of the ones it had cached.
                ConfigurationManager.RefreshSection("connectionStrings");

                MessageBox.Show(Properties.Resources.saveMsg);

                // The settings group is enabled after the first save, and the global settings are
                // reloaded in case the server name changed.
                groupSettings.IsEnabled = true;
                App.globalSettings = ZeusPOSBusiness.SystemSetup.ZeusPOSSettings.GetZeusPOSSettings(config.AppSettings.Settings["serverName"].Value);

                // Builds the same list as Window_Loaded; the two need to stay in step so the combo
                // indexes keep meaning display numbers.
                if (App.globalSettings != null && App.globalSettings.SystemWideSettings.UseAuxDisplay)
                {
                    textBlockDisplay.Visibility = Visibility.Visible;
                    cmbAuxDisplay.Visibility = Visibility.Visible;

                    List<string> displayList = new List<string>();
                    var display1 = !string.IsNullOrEmpty(App.globalSettings.SystemWideSettings.AuxDisplay1Alias) ?  App.globalSettings.SystemWideSettings.AuxDisplay1Alias : "Display #1";
                    var display2 = !string.IsNullOrEmpty(App.globalSettings.SystemWideSettings.AuxDisplay2Alias) ? App.globalSettings.SystemWideSettings.AuxDisplay2Alias : "Display #2";
                    var display3 = !string.IsNullOrEmpty(App.globalSettings.SystemWideSettings.AuxDisplay3Alias) ? App.globalSettings.SystemWideSettings.AuxDisplay3Alias : "Display #3";
                    var display4 = !string.IsNullOrEmpty(App.globalSettings.SystemWideSettings.AuxDisplay4Alias) ? App.globalSettings.SystemWideSettings.AuxDisplay4Alias : "Display #4";

                    displayList.Add("");
                    displayList.Add(display1);
                    displayList.Add(display2);
                    displayList.Add(display3);
                    displayList.Add(display4);

                    cmbAuxDisplay.ItemsSource = displayList;
                }

                // Unlike in Window_Loaded, a failed check here leaves Start in its previous state.
                // A null globalSettings makes this call throw into the catch after the config has
                // already been saved.
                if (CheckZeusPOSVersion())
                {
                    btnStart.IsEnabled = true;
                }
                else
                {
                    MessageBox.Show(string.Format(Properties.Resources.errorMgsVersionRequired, "5.1.6"));
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ErrorHelper.ErrorMessage(ex));
            }
        }

        public bool CheckZeusPOSVersion()
        {
            // The POS's version is compared with 5.1.6 part by part. If it can't be read, the
            // check returns false; a null globalSettings throws instead.
            Version posVersion;
            // Parts are compared numerically: "5.1.10" passes, because 10 is greater than 6, while
            // "5.1" parses with no build part and counts as lower than 5.1.6.
            if (Version.TryParse(App.globalSettings.SystemWideSettings.Version, out posVersion) && posVersion >= new Version(5, 1, 6))
            {
                return true;
            }
            else
            {
                return false;
            }

        }

        public static void DisableWPFTabletSupport()
        {
            // Get a collection of the tablet devices for this window.  
            try
            {
                TabletDeviceCollection devices = System.Windows.Input.Tablet.TabletDevices;

                // With no tablet devices, nothing is done.
                if (devices != null && devices.Count > 0)
                {
                    // Get the Type of InputManager.
                    Type inputManagerType = typeof(System.Windows.Input.InputManager);

                    if (inputManagerType != null)
                    {
                        // Call the StylusLogic method on the InputManager.Current instance.
                        object stylusLogic = inputManagerType.InvokeMember("StylusLogic",
                                BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.GetProperty,
                                null, System.Windows.Input.InputManager.Current, null);

                        // Each OnTabletRemoved call removes index 0, so calling it Count times
                        // with index 0 removes every device.
                        if (stylusLogic != null)
                        {
                            // Get the type of the stylusLogic returned from the call to StylusLogic.
                            Type stylusLogicType = stylusLogic.GetType();

                            // Loop until there are no more devices to remove.
                            for (int i = devices.Count; i > 0; --i)
                            {
                                // Remove the first tablet device in the devices collection.
                                stylusLogicType.InvokeMember("OnTabletRemoved",
                                    BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.InvokeMethod,
                                    null, stylusLogic, new object[] { (uint)0 });
                            }
                        }
                    }
                }
            }

            catch (Exception ex)
            {
                // If a non-public member cannot be found or invoked, the error is shown and the
                // window keeps loading.
                MessageBox.Show(ex.Message);
            }
        }

        private void groupSettings_MouseRightButtonDown(object sender, MouseButtonEventArgs e)
        {
            // Right-clicking the settings group reveals the ticket display panel; no handler in
            // this window hides it again.
            panelTicketDisplay.Visibility = Visibility.Visible;
        }

        private void Window_Closing(object sender, CancelEventArgs e)
        {
            if (App.kds_server != null)
            {
                // The server is stopped only when App.kds_server has been set.
                App.kds_server.Stop();
            }
        }
    }
}
