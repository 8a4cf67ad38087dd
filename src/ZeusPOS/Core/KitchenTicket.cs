using System;
using System.Collections.Generic;

namespace ZeusPOS.Core
{
    /// <summary>
    /// A ticket as one aux display shows it: the ticket's own columns and its items for that display.
    /// </summary>
    public class KitchenTicket
    {
        public int TicketId { get; set; }
        public int TicketNumber { get; set; }
        public int OrderNumber { get; set; }
        public string CustomerName { get; set; }
        public string EmployeeName { get; set; }
        public DateTime TicketDate { get; set; }
        public List<KitchenTicketItem> Items { get; } = new List<KitchenTicketItem>();

        public int MinutesWaiting
        {
            get { return (int)(DateTime.Now - TicketDate).TotalMinutes; }
        }
    }
}
