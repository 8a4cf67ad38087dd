/*
 * One item of a ticket on a display, with its check box state.
 */
namespace ZeusPOS.Core
{
    public class KitchenTicketItem
    {
        public int ItemId { get; set; }
        public int Quantity { get; set; }
        public string Description { get; set; }
        public bool Verified { get; set; }
    }
}
