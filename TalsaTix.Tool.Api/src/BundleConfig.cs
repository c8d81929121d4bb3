/*
 * Switches off bundling and minification for the app; this method adds no bundles.
 */
using System.Web.Optimization;

namespace TalsaTix.Tool.Api
{
    public static class BundleConfig
    {
        public static void RegisterBundles(BundleCollection bundles)
        {
            BundleTable.EnableOptimizations = false;
        }
    }
}
