namespace Lorvirix.IO
{
    /// <summary>
    /// A file system path.
    /// </summary>
    public class PathInfo
    {
        public PathInfo(string path)
        {
            this.Path = path;
        }

        public string Path { get; }
    }
}
