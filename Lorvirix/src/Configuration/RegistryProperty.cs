namespace Lorvirix.Configuration
{
   using System;
   using System.Reflection;
   using Lorvirix;

   /// <summary>Holds registry property informations and registry property value.</summary>
   public class RegistryProperty
   {
      #region Fields and constants

      /// <summary>The default value.</summary>
      private object defaultValue;

      /// <summary>The name of the property.</summary>
      private string name;

      /// <summary>Type of the property.</summary>
      private Type propertyType;

      /// <summary>The name of the registry entry, e.g. InstallPath.</summary>
      private string valueName;

      #endregion


      #region Constructors and destructors

      /// <summary>Initializes a new instance of the <see cref="RegistryProperty" /> class based on the given informations.</summary>
      /// <param name="property">The registry property informations.</param>
      public RegistryProperty(PropertyInfo property)
      {
         // Without the attribute the default and value name stay null and the property name is
         // used.
         Guard.DenyNull(property, Resources.ExceptionMessageParameterIsNull);

         this.name = property.Name;
         this.propertyType = property.PropertyType;
         var attr = ReflectionHelper.GetAttribute<RegistryValueAttribute>(property);
         if (attr != null)
         {
            this.defaultValue = attr.DefaultValue;
            // A null Name here makes callers fall back to the C# property name when reading or
            // writing.
            this.valueName = attr.Name;
         }
      }

      #endregion


      #region Properties and indexers

      /// <summary>Gets the default value.</summary>
      public object DefaultValue
      {
         get { return this.defaultValue; }
      }

      /// <summary>Gets the name of the property.</summary>
      public string Name
      {
         get { return this.name; }
      }

      /// <summary>Gets the type of the property.</summary>
      public Type PropertyType
      {
         get { return this.propertyType; }
      }

      /// <summary>Gets the name of the registry key property to be persisted, e.g. InstallPath.</summary>
      public string ValueName
      {
         get { return this.valueName; }
      }
      #endregion
   }
}
