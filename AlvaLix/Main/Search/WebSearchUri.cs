/*
 * Plain data holder pairing a company key and name with a search Uri.
 */
using System;

namespace AlvaLix.Main.Search
{
    public class WebSearchUri
    {
        public string CompanyKey { get; set; }
        public string CompanyName { get; set; }
        public string Uri { get; set; }
    }
}
