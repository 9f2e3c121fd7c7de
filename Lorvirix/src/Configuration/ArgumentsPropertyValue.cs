namespace Lorvirix.Configuration
{
   using Lorvirix;

   /// <summary>An argument property containing value.</summary>
   public class ArgumentsPropertyValue
   {
      #region Fields and constants

      /// <summary>The arguments value (the complete argument without /).</summary>
      private string argument;

      /// <summary>A value indicating whether the value was used due to no argument name given.</summary>
      private bool isDefaultUsage;

      /// <summary>The related registry entry property.</summary>
      private ArgumentsProperty property;

      /// <summary>The given registry value.</summary>
      private object value;

      #endregion


      #region Constructors and destructors

      /// <summary>Initializes a new instance of the <see cref="ArgumentsPropertyValue" /> class.</summary>
      /// <param name="property">The registry entry property.</param>
      /// <param name="value">The entry value.</param>
      /// <param name="argument">Full argument informations.</param>
      /// <param name="isDefaultUsage">A value indicating whether the value was used due to no argument name given.</param>
      internal ArgumentsPropertyValue(ArgumentsProperty property, object value, string argument, bool isDefaultUsage)
      {
         // Value and argument may be null; only the property is required because it is the
         // collection key.
         Guard.DenyNull(property, Resources.ExceptionMessageParameterIsNull);

         this.property = property;
         this.value = value;
         this.argument = argument;
         this.isDefaultUsage = isDefaultUsage;
      }
      #endregion


      #region Properties and indexers

      /// <summary>Gets the full (original) arguments value of the entry.</summary>
      public string Argument
      {
         get { return this.argument; }
      }

      /// <summary>Gets a value indicating whether the value is the default value set by property attribute (<see cref="DefaultArgumentValueAttribute"/>).</summary>
      public bool IsDefault
      {
         // Compares by value, so an equal boxed value type or string counts as the default.
         get { return object.Equals(this.property.DefaultValue, this.value); }
      }

      /// <summary>Gets a value indicating whether the value was used due to no argument name given and the property was marked as <see cref="DefaultArgumentAttribute"/>.</summary>
      public bool IsDefaultUsage
      {
         get { return this.isDefaultUsage; }
      }
      /// <summary>
      /// Serves as the key in ArgumentsPropertyValueCollection.
      /// </summary>
      public ArgumentsProperty Property
      {
         get { return this.property; }
      }

      /// <summary>Gets the value.</summary>
      public object Value
      {
         get { return this.value; }
      }
      #endregion

   }
}
