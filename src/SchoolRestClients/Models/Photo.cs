/*
 * One photo reference; ChildPopapViewModel caches the first one by its Url.
 */
namespace SchoolRestClients.Models
{
    public class Photo
    {
        public string Url { get; set; }
    }
}
