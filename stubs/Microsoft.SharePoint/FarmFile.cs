// Stand-in for the SharePoint server object model: the farm is an XML file named by the
// environment variable SPFARM, read on each call.
using System;
using System.IO;
using System.Xml.Linq;

namespace Microsoft.SharePoint
{
    internal static class FarmFile
    {
        internal static XElement Load()
        {
            string path = Environment.GetEnvironmentVariable("SPFARM");
            if (string.IsNullOrEmpty(path) || !File.Exists(path))
                throw new InvalidOperationException("Cannot connect to the farm: SPFARM names no farm file.");
            return XElement.Load(path);
        }
    }
}
