/*
 * Shows the pending tickets of the display numbered in kds_serverSettings. The list is refreshed
 * on a DispatcherTimer, whenever any data reaches the TCP server this window starts, and after a
 * ticket is bumped. The check boxes and Done buttons write through KitchenOrders. Failures are
 * shown in a message box rather than thrown. The server and its address live in static fields of
 * App, and closing the window stops both the timer and the server.
 */
using System;
using System.ComponentModel;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Threading;
using SuperSimpleTcp;
using ZeusPOS.Core;
using ZeusPOS.Helpers;
using ZeusPOSBusiness.Orders;
using ZeusPOSBusiness.SystemSetup;

namespace ZeusPOSDisplay.Views
{
    /// <summary>
    /// The pending tickets of one aux display, reloaded every refreshInterval seconds and whenever
    /// the POS sends its new-order notice to this display's KDS server.
    /// </summary>
    public partial class Display : Window
    {
        /// <summary>
        /// Must be set by whoever opens the window before Loaded fires, because Window_Loaded and
        /// every reload read it.
        /// </summary>
        public AuxDisplayServerSettings kds_serverSettings;

        /// <summary>
        /// Stays null if Window_Loaded fails before creating it, which is why Window_Closing uses
        /// ?. on it.
        /// </summary>
        private DispatcherTimer refreshTimer;

        public Display()
        {
            InitializeComponent();
        }

        private void Window_Loaded(object sender, RoutedEventArgs e)
        {
            try
            {
                // App.settings must already be loaded, since the font and the timer interval come
                // from it.
                FontFamily = new FontFamily(App.settings.fontFamily);
                FontSize = App.settings.fontSize;

                // Loading once before the timer starts fills the list at once, rather than after
                // the first interval.
                LoadTickets();
                refreshTimer = new DispatcherTimer { Interval = TimeSpan.FromSeconds(App.settings.refreshInterval) };
                // The tick runs on the UI thread, so LoadTickets can set controls directly.
                refreshTimer.Tick += (s, args) => LoadTickets();
                refreshTimer.Start();

                // The POS's own address and port for this display come first, this display's settings second.
                App.kds_ipaddress = !string.IsNullOrEmpty(kds_serverSettings.IpAddress) ? kds_serverSettings.IpAddress : App.settings.ServerIpAddress;
                // For example, a row with port 11602 gives 11602. With no row the port is 0, so
                // the fallback ServerPort is used, which is "11601" when the config lacks it. A
                // ServerPort that is not a number makes int.Parse throw, and the catch below
                // handles it.
                App.kds_port = kds_serverSettings.Port != 0 ? kds_serverSettings.Port : int.Parse(App.settings.ServerPort);
                App.kds_server = new SimpleTcpServer(App.kds_ipaddress, App.kds_port);
                // The server raises DataReceived off the UI thread, so the reload is queued on the
                // dispatcher. The received bytes are never read, so any message triggers a reload.
                App.kds_server.Events.DataReceived += (s, args) => Dispatcher.BeginInvoke(new Action(LoadTickets));
                App.kds_server.Start();
            }
            catch (Exception ex)
            {
                MessageBox.Show(ErrorHelper.ErrorMessage(ex));
            }
        }

        private void LoadTickets()
        {
            try
            {
                // Each reload binds a new list, so the state on screen is always the database's.
                var tickets = KitchenOrders.GetPendingTickets(kds_serverSettings.DisplayNumber);
                ticketList.ItemsSource = tickets;
                // The "no pending orders" text shows only when the list is empty.
                txtNoPendingOrders.Visibility = tickets.Count == 0 ? Visibility.Visible : Visibility.Collapsed;
            }
            catch (Exception ex)
            {
                MessageBox.Show(ErrorHelper.ErrorMessage(ex));
            }
        }

        private void chkVerified_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                var checkBox = (CheckBox)sender;
                // The check box's DataContext is its item. An unchecked or indeterminate box
                // writes false, and nothing is reloaded afterwards.
                KitchenOrders.SetItemVerified(((KitchenTicketItem)checkBox.DataContext).ItemId, checkBox.IsChecked == true);
            }
            catch (Exception ex)
            {
                MessageBox.Show(ErrorHelper.ErrorMessage(ex));
            }
        }

        private void btnDone_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                var ticket = (KitchenTicket)((FrameworkElement)sender).DataContext;
                // With verifyItems on, a ticket with any unverified item for this display cannot
                // be bumped. The check uses the Verified values held in the ticket object.
                if (App.settings.verifyItems && ticket.Items.Any(item => !item.Verified))
                {
                    MessageBox.Show(Properties.Resources.incompleteItemsMsg);
                    return;
                }

                // Marks only this display's items done, then reloads so the ticket drops off the
                // list.
                KitchenOrders.BumpTicket(ticket.TicketId, kds_serverSettings.DisplayNumber);
                LoadTickets();
            }
            catch (Exception ex)
            {
                MessageBox.Show(ErrorHelper.ErrorMessage(ex));
            }
        }

        private void Window_Closing(object sender, CancelEventArgs e)
        {
            // Either field may still be null if Window_Loaded failed early.
            refreshTimer?.Stop();
            App.kds_server?.Stop();
        }
    }
}
