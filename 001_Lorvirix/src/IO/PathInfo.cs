namespace Lorvirix.IO
{
    /// <summary>
    /// A file system path.
    /// </summary>
    public class PathInfo
    {
        public PathInfo(string path)
        {
            Guard.DenyNullOrEmpty(path, nameof(path));
            this.Path = path;
        }

        public string Path { get; }
    }
}
