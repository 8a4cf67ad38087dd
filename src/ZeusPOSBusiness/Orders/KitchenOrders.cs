/*
 * Reads and updates one display's kitchen tickets in the Firebird database, and keeps no state
 * between calls: each method opens its own connection through FireBirdHelper.OpenConnection and
 * disposes it before returning. GetPendingTickets turns one joined, sorted result set into ticket
 * objects, grouping consecutive rows that share a TICKET_ID. SetItemVerified and BumpTicket each
 * send a single UPDATE through Execute. Nothing is cached, so their effect shows on the next
 * GetPendingTickets call.
 */
using System.Collections.Generic;
using FirebirdSql.Data.FirebirdClient;
using ZeusPOS.Core;
using ZeusPOSBusiness.Helpers;

namespace ZeusPOSBusiness.Orders
{
    public static class KitchenOrders
    {
        /// <summary>
        /// The tickets that have items for that display not yet done, oldest first, each with just
        /// those items.
        /// </summary>
        public static List<KitchenTicket> GetPendingTickets(int displayNumber)
        {
            var tickets = new List<KitchenTicket>();

            // A connection or query failure is not caught here and reaches the caller as an
            // exception.
            using (var connection = FireBirdHelper.OpenConnection())
            using (var command = new FbCommand(
                "SELECT t.TICKET_ID, t.TICKET_NUMBER, t.ORDER_NUMBER, t.CUSTOMER_NAME, t.EMPLOYEE_NAME, t.TICKET_DATE, " +
                "i.ITEM_ID, i.QUANTITY, i.DESCRIPTION, i.VERIFIED " +
                "FROM TICKETS t JOIN TICKET_ITEMS i ON i.TICKET_ID = t.TICKET_ID " +
                "WHERE i.AUX_DISPLAY = @displayNumber AND i.DISPLAY_DONE = FALSE " +
                "ORDER BY t.TICKET_DATE, t.TICKET_ID, i.ITEM_ID", connection))
            {
                command.Parameters.AddWithValue("@displayNumber", displayNumber);
                using (var reader = command.ExecuteReader())
                {
                    // Holds the ticket being filled from the current run of rows; it is null
                    // before the first row.
                    KitchenTicket ticket = null;
                    while (reader.Read())
                    {
                        // A new ticket starts whenever the id differs from the previous row's.
                        // This works only because the ORDER BY keeps each ticket's rows together,
                        // with TICKET_ID separating tickets of equal date. For example, rows for
                        // tickets 2, 1, 1 give two tickets, and the second has two items.
                        if (ticket == null || ticket.TicketId != reader.GetInt32(0))
                        {
                            // Null ticket and order numbers become 0, and null names become null
                            // through "as string". The id, the date and the item columns are read
                            // without a null check.
                            ticket = new KitchenTicket
                            {
                                TicketId = reader.GetInt32(0),
                                TicketNumber = reader.IsDBNull(1) ? 0 : reader.GetInt32(1),
                                OrderNumber = reader.IsDBNull(2) ? 0 : reader.GetInt32(2),
                                CustomerName = reader["CUSTOMER_NAME"] as string,
                                EmployeeName = reader["EMPLOYEE_NAME"] as string,
                                TicketDate = reader.GetDateTime(5)
                            };
                            // A ticket is added when it is created, so the list keeps the query's
                            // oldest-first order while later rows still add items to the same
                            // object.
                            tickets.Add(ticket);
                        }

                        // Only rows for this display that are not done get this far, so a ticket
                        // carries just those items and not all of its items.
                        ticket.Items.Add(new KitchenTicketItem
                        {
                            ItemId = reader.GetInt32(6),
                            Quantity = reader.GetInt32(7),
                            Description = reader["DESCRIPTION"] as string,
                            Verified = reader.GetBoolean(9)
                        });
                    }
                }
            }
            // Nothing pending gives an empty list, not null.
            return tickets;
        }

        /// <summary>
        /// An item id that matches no row updates nothing, and no error is raised.
        /// </summary>
        public static void SetItemVerified(int itemId, bool verified)
        {
            Execute("UPDATE TICKET_ITEMS SET VERIFIED = @verified WHERE ITEM_ID = @itemId",
                new FbParameter("@verified", verified), new FbParameter("@itemId", itemId));
        }

        /// <summary>
        /// The ticket's items for that display become done, so the ticket leaves its pending list.
        /// </summary>
        public static void BumpTicket(int ticketId, int displayNumber)
        {
            // Items of the same ticket on other displays keep DISPLAY_DONE unchanged, so the
            // ticket stays pending there.
            Execute("UPDATE TICKET_ITEMS SET DISPLAY_DONE = TRUE WHERE TICKET_ID = @ticketId AND AUX_DISPLAY = @displayNumber",
                new FbParameter("@ticketId", ticketId), new FbParameter("@displayNumber", displayNumber));
        }

        /// <summary>
        /// Runs one statement on a connection of its own and ignores the affected row count.
        /// </summary>
        private static void Execute(string sql, params FbParameter[] parameters)
        {
            using (var connection = FireBirdHelper.OpenConnection())
            using (var command = new FbCommand(sql, connection))
            {
                // Parameters are matched to the SQL by name, so the order in which they are passed
                // does not matter.
                command.Parameters.AddRange(parameters);
                command.ExecuteNonQuery();
            }
        }
    }
}
