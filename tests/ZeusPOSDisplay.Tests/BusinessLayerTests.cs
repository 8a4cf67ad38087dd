/*
 * Tests KitchenOrders, ZeusPOSSettings and FireBirdHelper against the real Firebird database that
 * DatabaseFixture builds. Every test in the "Database" collection shares one fixture, and xUnit
 * runs a collection's tests one at a time. Rows that one test inserts remain for later tests. Each
 * test therefore uses its own ticket ids, item ids and display numbers. The settings test deletes
 * its row, since its first assertion needs that table empty.
 */
using System;
using System.Linq;
using Xunit;
using ZeusPOSBusiness.Helpers;
using ZeusPOSBusiness.Orders;
using ZeusPOSBusiness.SystemSetup;

namespace ZeusPOSDisplay.Tests
{
    [Collection("Database")]
    public class BusinessLayerTests
    {
        private readonly DatabaseFixture db;

        public BusinessLayerTests(DatabaseFixture db)
        {
            this.db = db;
        }

        /// <summary>
        /// Numbers are derived from the id: ticket 1 gets TICKET_NUMBER 101, ORDER_NUMBER 201 and
        /// customer "Customer 1". Every item has quantity 2, and VERIFIED is left to the table's
        /// default.
        /// </summary>
        private void AddTicket(int ticketId, DateTime date, params (int itemId, int display, bool done)[] items)
        {
            db.Execute("INSERT INTO TICKETS (TICKET_ID, TICKET_NUMBER, ORDER_NUMBER, CUSTOMER_NAME, EMPLOYEE_NAME, TICKET_DATE) VALUES (@p0, @p1, @p2, @p3, @p4, @p5)",
                ticketId, ticketId + 100, ticketId + 200, "Customer " + ticketId, "Employee", date);
            foreach (var item in items)
            {
                db.Execute("INSERT INTO TICKET_ITEMS (ITEM_ID, TICKET_ID, AUX_DISPLAY, QUANTITY, DESCRIPTION, DISPLAY_DONE) VALUES (@p0, @p1, @p2, 2, @p3, @p4)",
                    item.itemId, ticketId, item.display, "Item " + item.itemId, item.done);
            }
        }

        [Fact]
        public void TestFBServerOpensOnlyAnExistingDatabase()
        {
            // A missing database file makes the open fail with FbException, so the result is false
            // rather than an exception.
            Assert.True(FireBirdHelper.TestFBServer("localhost", db.DatabasePath));
            Assert.False(FireBirdHelper.TestFBServer("localhost", "/tmp/zeuspos-missing.fdb"));
        }

        [Fact]
        public void SystemWideSettingsAreReadBackAndNullWithoutARow()
        {
            // Runs before the insert and expects the table to be empty.
            Assert.Null(ZeusPOSSettings.GetZeusPOSSettings("localhost"));

            // The aliases for displays 2 and 4 are left out, so they read back as null.
            db.Execute("INSERT INTO SYSTEM_WIDE_SETTINGS (VERSION, USE_AUX_DISPLAY, AUX_DISPLAY1_ALIAS, AUX_DISPLAY3_ALIAS) VALUES ('5.1.7.0', TRUE, 'Grill', 'Bar')");
            try
            {
                var settings = ZeusPOSSettings.GetZeusPOSSettings("localhost").SystemWideSettings;
                Assert.Equal("5.1.7.0", settings.Version);
                Assert.True(settings.UseAuxDisplay);
                Assert.Equal("Grill", settings.AuxDisplay1Alias);
                Assert.Null(settings.AuxDisplay2Alias);
                Assert.Equal("Bar", settings.AuxDisplay3Alias);
            }
            finally
            {
                // Runs even after a failed assertion, so the row never outlives this test.
                db.Execute("DELETE FROM SYSTEM_WIDE_SETTINGS");
            }
        }

        [Fact]
        public void AuxDisplayServerSettingsComeFromTheirRow()
        {
            // This row is not removed and stays for the rest of the collection.
            db.Execute("INSERT INTO AUX_DISPLAY_SERVERS (DISPLAY_NUMBER, IP_ADDRESS, PORT) VALUES (2, '127.0.0.1', 11602)");

            var withRow = ZeusPOSSettings.GetAuxDisplayServerSettings(2);
            Assert.Equal(2, withRow.DisplayNumber);
            Assert.Equal("127.0.0.1", withRow.IpAddress);
            Assert.Equal(11602, withRow.Port);

            // Display 3 has no row, yet its number is still returned, with a null address and port
            // 0.
            var withoutRow = ZeusPOSSettings.GetAuxDisplayServerSettings(3);
            Assert.Equal(3, withoutRow.DisplayNumber);
            Assert.Null(withoutRow.IpAddress);
            Assert.Equal(0, withoutRow.Port);
        }

        [Fact]
        public void PendingTicketsHoldOnlyThatDisplaysOpenItemsOldestFirst()
        {
            var now = DateTime.Now;
            // Traced for display 1: the open items are 11 on ticket 1 and 21 on ticket 2. Items 13
            // and 32 are done, and 12 and 31 belong to display 2. Ticket 3 therefore has nothing
            // pending here and is left out.
            AddTicket(1, now.AddMinutes(-5), (11, 1, false), (12, 2, false), (13, 1, true));
            AddTicket(2, now.AddMinutes(-20), (21, 1, false));
            AddTicket(3, now.AddMinutes(-30), (31, 2, false), (32, 1, true));

            var tickets = KitchenOrders.GetPendingTickets(1);

            // Ticket 2, from 20 minutes ago, comes before ticket 1, from 5 minutes ago.
            Assert.Equal(new[] { 2, 1 }, tickets.Select(t => t.TicketId));
            Assert.Equal(new[] { 11 }, tickets[1].Items.Select(i => i.ItemId));
            Assert.Equal(101, tickets[1].TicketNumber);
            Assert.Equal("Customer 1", tickets[1].CustomerName);
            Assert.Equal(2, tickets[1].Items[0].Quantity);
            // MinutesWaiting truncates to whole minutes, and the range allows for the time that
            // passes and the stored date's precision.
            Assert.InRange(tickets[0].MinutesWaiting, 19, 20);
        }

        [Fact]
        public void AVerifiedItemStaysVerified()
        {
            // Display 3 is used only here and in the bump test, whose ticket 5 may also appear,
            // hence the Single by id below.
            AddTicket(4, DateTime.Now, (41, 3, false), (42, 3, false));

            KitchenOrders.SetItemVerified(41, true);

            // Also shows that setting one item leaves its neighbour unverified.
            var items = KitchenOrders.GetPendingTickets(3).Single(t => t.TicketId == 4).Items;
            Assert.True(items.Single(i => i.ItemId == 41).Verified);
            Assert.False(items.Single(i => i.ItemId == 42).Verified);
        }

        [Fact]
        public void ABumpedTicketLeavesOnlyThatDisplaysPendingList()
        {
            // Ticket 5 has one item on display 4 and one on display 3.
            AddTicket(5, DateTime.Now, (51, 4, false), (52, 3, false));

            KitchenOrders.BumpTicket(5, 4);

            // After bumping on display 4, item 52 keeps ticket 5 pending on display 3.
            Assert.DoesNotContain(KitchenOrders.GetPendingTickets(4), t => t.TicketId == 5);
            Assert.Contains(KitchenOrders.GetPendingTickets(3), t => t.TicketId == 5);
        }
    }
}
