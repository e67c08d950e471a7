/*
 * Product and its integer amount, forming one line of an Order.
 */
namespace SchoolRestClients.Models
{
    public class Position
    {
        public int Amount { get; set; }
        public Product Product { get; set; }
    }
}
