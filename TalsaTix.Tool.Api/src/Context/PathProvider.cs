/*
 * Maps a file name to its physical path under App_Data; needs a live HttpContext.
 */
namespace TalsaTix.Tool.Api.Context
{
    using Abstractions;

    using System.Web;

    public class PathProvider : IPathProvider
    {
        public string MapServerPath(string filename)
        {
            return HttpContext.Current.Server.MapPath("~/App_Data/" + filename);
        }
    }
}
