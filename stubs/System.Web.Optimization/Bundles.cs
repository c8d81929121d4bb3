// Stands in for System.Web.Optimization's BundleTable, BundleCollection and Bundle (package
// Microsoft.AspNet.Web.Optimization): the application's bundles of script and style files, and
// whether they are served optimized. A plain collection; nothing here bundles or minifies files.
using System.Collections.Generic;
using System.Collections.ObjectModel;

namespace System.Web.Optimization
{
    public static class BundleTable
    {
        public static bool EnableOptimizations { get; set; }

        public static BundleCollection Bundles { get; } = new BundleCollection();
    }

    public class BundleCollection : Collection<Bundle>
    {
    }

    public class Bundle
    {
        private readonly List<string> _files = new List<string>();

        public Bundle(string virtualPath)
        {
            Path = virtualPath;
        }

        public string Path { get; }

        public Bundle Include(params string[] virtualPaths)
        {
            _files.AddRange(virtualPaths);
            return this;
        }
    }
}
