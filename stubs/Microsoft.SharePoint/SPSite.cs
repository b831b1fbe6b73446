// Stand-in for the SharePoint server object model: opens a Site of the stand-in farm.
using System;
using System.IO;
using System.Linq;

namespace Microsoft.SharePoint
{
    public class SPSite : IDisposable
    {
        /// <summary>
        /// Opens the site collection that holds the URL: the Site whose Url is its longest prefix,
        /// ignoring case and ending at a '/' or at the end.
        /// </summary>
        public SPSite(string requestUrl)
        {
            var site = FarmFile.Load().Elements("Site")
                .Select(e => new { Url = ((string)e.Attribute("Url")).TrimEnd('/'), HostHeader = (bool?)e.Attribute("HostHeader") ?? false })
                .Where(s => requestUrl.StartsWith(s.Url, StringComparison.OrdinalIgnoreCase) &&
                    (requestUrl.Length == s.Url.Length || requestUrl[s.Url.Length] == '/'))
                .OrderByDescending(s => s.Url.Length)
                .FirstOrDefault();
            if (site == null)
                throw new FileNotFoundException("The site " + requestUrl + " could not be found.");
            this.Url = site.Url;
            this.HostHeaderIsSiteName = site.HostHeader;
        }

        public string Url { get; private set; }

        public bool HostHeaderIsSiteName { get; private set; }

        public void Dispose()
        {
        }
    }
}
