/*
 * Plain settings object with defaults: login credentials, phone format and phone filter codes
 * stored as strings, a save flag, three Min/Max integer pairs and a URL filter string.
 */
namespace Obsalin
{
    public class AppSettings
    {
        public string PhoneFormat { get; set; } = "0";
        public string FilterPhoneInitial { get; set; } = "0";
        public string Username { get; set; }
        public string Password { get; set; }
        public bool IsSaveOnlyHasPhone { get; set; } = false;
        /// <summary>
        /// Each Min/Max pair defaults to 3 and 15, and nothing here checks that Min stays at or
        /// below Max.
        /// </summary>
        public int IntervalListMin { get; set; } = 3;
        public int IntervalListMax { get; set; } = 15;
        public int IntervalNextPageMin { get; set; } = 3;
        public int IntervalNextPageMax { get; set; } = 15;
        public int IntervalDetailMin { get; set; } = 3;
        public int IntervalDetailMax { get; set; } = 15;
        public string FilterUrls { get; set; } = "";
    }
}
