namespace Lorvirix.Configuration
{
   using System.Collections.ObjectModel;
   using Lorvirix;

   /// <summary>
   /// A collection of <see cref="RegistryProperty"/> accessble 
   /// by name or index.
   /// </summary>
   public class RegistryPropertyCollection : KeyedCollection<string, RegistryProperty>
   {
      #region Methods

      /// <summary>
      /// Gets the name of a <see cref="RegistryProperty"/>;
      /// this is required to use the KeyedCollection functionality.
      /// </summary>
      /// <param name="item">The item.</param>
      /// <returns>The key to be used as index.</returns>
      protected override string GetKeyForItem(RegistryProperty item)
      {
         // Keys are case-sensitive property names; a duplicate name throws when added.
         Guard.DenyNull(item, Resources.ExceptionMessageParameterIsNull);

         return item.Name;
      }
      #endregion
   }
}
