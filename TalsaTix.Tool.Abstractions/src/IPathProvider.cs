namespace TalsaTix.Tool.Abstractions
{
    /// <summary>
    /// Path provider
    /// </summary>
    public interface IPathProvider
    {
        /// <summary>
        /// Maps a virtual path to a physical disk path.
        /// </summary>
        /// <param name="filename">file name</param>
        /// <returns>Physical path</returns>
        string MapServerPath(string filename);
    }
}
