namespace Lorvirix.Configuration
{
    using System.Collections.ObjectModel;

    /// <summary>
    /// Keyed by the property itself, so one value per property; adding a second raises an
    /// exception.
    /// </summary>
    public class RegistryPropertyValueCollection : KeyedCollection<RegistryProperty, RegistryPropertyValue>
    {
        protected override RegistryProperty GetKeyForItem(RegistryPropertyValue item)
        {
            Guard.DenyNull(item);

            return item.Property;
        }
    }
}
