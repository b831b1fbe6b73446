// Stand-in for the SharePoint server object model: the stand-in farm's web applications.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace Microsoft.SharePoint.Administration
{
    public enum SPUrlZone
    {
        Default
    }

    public class SPWebService
    {
        public static SPWebService ContentService { get; } = new SPWebService();

        /// <summary>One per WebApplication element of the farm, in file order.</summary>
        public SPPersistedObjectCollection<SPWebApplication> WebApplications
        {
            get
            {
                return new SPPersistedObjectCollection<SPWebApplication>(FarmFile.Load().Elements("WebApplication")
                    .Select(e => new SPWebApplication(new Uri((string)e.Attribute("Url")))).ToList());
            }
        }
    }

    public class SPWebApplication
    {
        private readonly Uri url;

        internal SPWebApplication(Uri url)
        {
            this.url = url;
        }

        public Uri GetResponseUri(SPUrlZone zone)
        {
            // This stub ignores the zone and returns the one Url from the farm file; SharePoint
            // returns the URL mapped for the given zone.
            return this.url;
        }
    }

    public class SPPersistedObjectCollection<T> : IEnumerable<T>
    {
        private readonly List<T> items;

        internal SPPersistedObjectCollection(List<T> items)
        {
            this.items = items;
        }

        public IEnumerator<T> GetEnumerator()
        {
            return this.items.GetEnumerator();
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return this.GetEnumerator();
        }
    }
}
