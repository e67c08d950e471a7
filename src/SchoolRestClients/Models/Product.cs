/*
 * Product name, description and text id, used inside Position.
 */
namespace SchoolRestClients.Models
{
    public class Product
    {
        public string Name { get; set; }
        public string Description { get; set; }
        public string IikoId { get; set; }
    }
}
