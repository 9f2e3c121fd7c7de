namespace Lorvirix.Configuration
{
   using System;

   /// <summary>Sets the default value of an argument.</summary>
   [AttributeUsage(AttributeTargets.Property, AllowMultiple = false)]
   public class DefaultArgumentValueAttribute : Attribute
   {
      #region Fields and constants

      /// <summary>The default value.</summary>
      private readonly object value;

      #endregion


      #region Constructors and destructors

      /// <summary>Initializes a new instance of the <see cref="DefaultArgumentValueAttribute" /> class.</summary>
      /// <param name="value">The default value.</param>
      public DefaultArgumentValueAttribute(object value)
      {
         // Attribute arguments must be compile-time constants, so this is a literal, an enum
         // value, a typeof or null.
         this.value = value;
      }

      #endregion


      #region Properties and indexers

      /// <summary>Gets the default value.</summary>
      public object Value
      {
         get { return this.value; }
      }
      #endregion

   }
}
