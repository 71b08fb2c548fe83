/*
 * The records of a collection run: a seller's listing found on a search page (LeadTarget), the
 * lead stored for that seller (Lead) and one line of the run's log (Log).
 */
using System;

namespace Obsalin.Shared.Model
{
    public class Lead
    {
        public string Id { get; set; }
        public string Name { get; set; }
        public string Phone { get; set; }
        public string Address { get; set; }
        public string Url { get; set; }
    }

    public class LeadTarget
    {
        public string Id { get; set; }
        public string UserId { get; set; }
        public string Url { get; set; }
    }

    public class Log
    {
        public DateTime Time { get; set; }
        public string Message { get; set; }
    }
}
