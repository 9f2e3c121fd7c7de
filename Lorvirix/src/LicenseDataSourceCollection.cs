using System.Collections.Generic;
using System.Collections.ObjectModel;

namespace Lorvirix
{
    /// <summary>
    /// A read-only view of a licence's data sources that follows the list it wraps.
    /// </summary>
    public class LicenseDataSourceCollection : ReadOnlyCollection<ILicenseDataSource>
    {
        public LicenseDataSourceCollection(List<ILicenseDataSource> dataSources)
            : base(dataSources)
        {
        }
    }
}
