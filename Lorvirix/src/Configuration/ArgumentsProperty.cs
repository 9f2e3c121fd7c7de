namespace Lorvirix.Configuration
{
   using System;
   using System.Collections.Generic;
   using System.Linq;
   using System.Reflection;
   using Lorvirix;

   /// <summary>Holds registry argument information for a PropertyItem.</summary>
   public class ArgumentsProperty
   {
      #region Fields and constants

      /// <summary>The argument aliass..</summary>
      private string[] aliases;

      /// <summary>The default value.</summary>
      private object defaultValue;

      /// <summary>The description of a property.</summary>
      private string description;

      /// <summary>The example and/or usage of a property.</summary>
      private string example;

      /// <summary>A value indicating whether the argument is default and can be applied without the argument name.</summary>
      private bool isDefault;

      /// <summary>The name of the property.</summary>
      private string name;

      /// <summary>The optional value.</summary>
      private object optionalValue;

      /// <summary>The options.</summary>
      private ArgumentOptions options;

      /// <summary>Type of the property.</summary>
      private Type propertyType;

      #endregion


      #region Constructors and destructors

      /// <summary>Initializes a new instance of the <see cref="ArgumentsProperty" /> class based on the given informations.</summary>
      /// <param name="property">The registry property informations.</param>
      public ArgumentsProperty(PropertyInfo property)
      {
         // Name and type are read regardless of attributes; every other setting stays null, false
         // or zero when its attribute is absent.
         Guard.DenyNull(property, Resources.ExceptionMessageParameterIsNull);

         this.name = property.Name;
         this.propertyType = property.PropertyType;

         // Get the attributes:
         // DefaultArgument
         var attrDefaultArgument = ReflectionHelper.GetAttribute<DefaultArgumentAttribute>(property);
         this.isDefault = attrDefaultArgument != null;

         // DefaultArgumentValue
         var attrDefaultArgumentValue = ReflectionHelper.GetAttribute<DefaultArgumentValueAttribute>(property);
         if (attrDefaultArgumentValue != null)
         {
            this.defaultValue = attrDefaultArgumentValue.Value;
         }

         // OptionalArgumentValue
         var attrOptionalArgumentValue = ReflectionHelper.GetAttribute<OptionalArgumentValueAttribute>(property);
         if (attrOptionalArgumentValue != null)
         {
            this.optionalValue = attrOptionalArgumentValue.Value;
         }

         // ArgumentAlias
         var attrArgumentAlias = ReflectionHelper.GetAttributes<ArgumentAliasAttribute>(property);
         if (attrArgumentAlias != null)
         {
            // Aliases keep the order the reflection helper returns; none of the matching depends
            // on that order.
            this.aliases = attrArgumentAlias.Select(attr => attr.Alias).ToArray();
         }

         // ArgumentDescription
         var attrArgumentDescription = ReflectionHelper.GetAttribute<ArgumentDescriptionAttribute>(property);
         if (attrArgumentDescription != null)
         {
            this.description = attrArgumentDescription.Description;
            this.example = attrArgumentDescription.Example;
         }

         // ArgumentOptions
         var attrArgumentOptions = ReflectionHelper.GetAttribute<ArgumentOptionsAttribute>(property);
         if (attrArgumentOptions != null)
         {
            this.options = attrArgumentOptions.Options;
         }
      }

      #endregion


      #region Properties and indexers

      /// <summary>Gets aliases for an property.</summary>
      public IEnumerable<string> Aliases
      {
         get
         {
            // Null aliases give an empty sequence, so callers can iterate without a null check.
            if (this.aliases != null)
            {
               foreach (string alias in this.aliases)
               {
                  yield return alias;
               }
            }

            yield break;
         }
      }

      /// <summary>Gets the default value.</summary>
      public object DefaultValue
      {
         get { return this.defaultValue; }
      }

      /// <summary>Gets a value that describes the argument.</summary>
      public string Description
      {
         get { return this.description; }
      }

      /// <summary>Gets an example and/or usage of a property.</summary>
      public string Example
      {
         get { return this.example; }
      }

      /// <summary>Gets a value indicating whether the usage of the argument can be completely omitted (mark it).</summary>
      public bool IsDefault
      {
         get { return this.isDefault; }
      }

      /// <summary>Gets the name of the property.</summary>
      public string Name
      {
         get { return this.name; }
      }

      /// <summary>Gets the value to be used if the argument was used withou any assignment, e.g. /verbose.</summary>
      public object OptionalValue
      {
         get { return this.optionalValue; }
      }

      /// <summary>Gets the resource options.</summary>
      public ArgumentOptions Options
      {
         get { return this.options; }
      }

      /// <summary>Gets the type of the property.</summary>
      public Type PropertyType
      {
         get { return this.propertyType; }
      }
      #endregion

   }
}
