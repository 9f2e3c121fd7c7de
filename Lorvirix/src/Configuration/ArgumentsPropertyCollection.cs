namespace Lorvirix.Configuration
{
   using System.Collections.ObjectModel;
   using Lorvirix;

   /// <summary>
   /// A collection of <see cref="ArgumentsProperty"/> accessble 
   /// by name or index.
   /// </summary>
   public class ArgumentsPropertyCollection : KeyedCollection<string, ArgumentsProperty>
   {
      #region Methods

      /// <summary>
      /// Gets the name of a <see cref="ArgumentsProperty"/>;
      /// this is required to use the KeyedCollection functionality.
      /// </summary>
      /// <param name="item">The item.</param>
      /// <returns>The key to be used as index.</returns>
      protected override string GetKeyForItem(ArgumentsProperty item)
      {
         // Keys are the case-sensitive property names; adding a second property of the same name
         // throws.
         Guard.DenyNull(item, Resources.ExceptionMessageParameterIsNull);

         return item.Name;
      }
      #endregion

   }
}
