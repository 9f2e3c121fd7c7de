namespace Lorvirix.Configuration
{
   using System;

   /// <summary>Sets the optional value of an argument, e.g. verbose.</summary>
   [AttributeUsage(AttributeTargets.Property, AllowMultiple = false)]
   public class OptionalArgumentValueAttribute : Attribute
   {
      #region Fields and constants

      /// <summary>The optional value.</summary>
      private readonly object value;

      #endregion


      #region Constructors and destructors

      /// <summary>Initializes a new instance of the <see cref="OptionalArgumentValueAttribute" /> class.</summary>
      /// <param name="value">The optional value.</param>
      public OptionalArgumentValueAttribute(object value)
      {
         // Used only when the argument is given without a value, e.g. "/verbose".
         this.value = value;
      }

      #endregion


      #region Properties and indexers

      /// <summary>Gets the optional value.</summary>
      public object Value
      {
         get { return this.value; }
      }
      #endregion

   }
}
