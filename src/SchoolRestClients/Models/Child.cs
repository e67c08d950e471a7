/*
 * Child record read from the school API; Photos starts empty, so a response lacking that property
 * still leaves a list.
 */
using System.Collections.Generic;

namespace SchoolRestClients.Models
{
    public class Child
    {
        public string CardNumber { get; set; }
        public decimal Balance { get; set; }
        public bool IsOverdraftEnabled { get; set; }
        public bool CardBlocked { get; set; }
        public List<Photo> Photos { get; set; } = new List<Photo>();
    }
}
