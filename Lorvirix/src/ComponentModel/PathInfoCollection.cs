using Lorvirix.IO;

namespace Lorvirix.ComponentModel
{
    /// <summary>
    /// <see cref="PathInfo"/> の一覧を提供するコレクションの実装です。
    /// </summary>
    public class PathInfoCollection : BindingKeyedList<string, PathInfo>
    {
        /// <summary>
        /// Keyed by path, so adding two items with the same path throws; a null item is rejected.
        /// </summary>
        protected override string GetKeyForItem(PathInfo item)
        {
            Guard.DenyNull(item, nameof(item));
            return item.Path;
        }
    }
}
