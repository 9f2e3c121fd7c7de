namespace Lorvirix.Configuration
{
   using System.Collections.ObjectModel;
   using Lorvirix;

   /// <summary>
   /// A collection of <see cref="ArgumentsPropertyValue"/> accessble 
   /// by name or index.
   /// </summary>
   public class ArgumentsPropertyValueCollection : KeyedCollection<ArgumentsProperty, ArgumentsPropertyValue>
   {
      #region Methods

      /// <summary>
      /// Gets the property of a <see cref="ArgumentsPropertyValue"/>;
      /// this is required to use the KeyedCollection functionality.
      /// </summary>
      /// <param name="item">The item.</param>
      /// <returns>The key to be used as index.</returns>
      protected override ArgumentsProperty GetKeyForItem(ArgumentsPropertyValue item)
      {
         // Keys by property reference, so at most one value per property is held.
         Guard.DenyNull(item, Resources.ExceptionMessageParameterIsNull);

         return item.Property;
      }
      #endregion

   }
}
