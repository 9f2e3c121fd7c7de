namespace Lorvirix.Configuration
{
   using System;
   using System.Collections.Generic;
   using System.Linq;
   using System.Reflection;
   using System.Text.RegularExpressions;
   using Lorvirix;

   /// <summary>The base class for an executable's arguments.</summary>
   public class ArgumentsBase
   {
      #region Fields and constants

      /// <summary>
      /// The pattern to check for known arguments.
      /// </summary>
      private static readonly Regex regexArgumentName = new Regex(
         Resources.RegexExtractArgument,
         RegexOptions.IgnoreCase | RegexOptions.Compiled | RegexOptions.Singleline | RegexOptions.IgnorePatternWhitespace);

      /// <summary>The properties defined in the argument class.</summary>
      private ArgumentsPropertyCollection properties;

      /// <summary>
      /// Gets the property values set by this instance.
      /// </summary>
      private ArgumentsPropertyValueCollection propertyValues;

      #endregion


      #region Constructors and destructors

      /// <summary>Initializes a new instance of the <see cref="ArgumentsBase" /> class.</summary>
      /// <param name="arguments">Additional arguments to load.</param>
      public ArgumentsBase(params string[] arguments)
      {
         // The property collection must exist before PrepareProperties fills it, and both
         // collections before Parse adds values.
         this.properties = new ArgumentsPropertyCollection();
         this.propertyValues = new ArgumentsPropertyValueCollection();

         // Properties are discovered from the runtime type, so a derived class's attributed
         // properties are included.
         this.PrepareProperties();

         // Process arguments come first, then the extra ones; with first-match-wins parsing a
         // process argument beats a passed one for the same property.
         List<string> args = new List<string>(Environment.GetCommandLineArgs());
         args.AddRange(arguments);
         this.Parse(args.ToArray());
      }

      #endregion


      #region Properties and indexers

      /// <summary>Define /lic.apply={licenseCode}.</summary>
      [ArgumentAlias("license.apply")]  //// NOTE: Duplicated to facilitate length restriction for help content.
      [ArgumentAlias("lic.apply")]
      [ArgumentDescription("Apply license code.")]
      [ArgumentOptions(ArgumentOptions.Internal)]
      [DefaultArgumentValue(null)]
      public string ApplyLicenseCode
      {
         // The indexer key is a resource string and must equal the C# property name, because the
         // collection is keyed by PropertyInfo.Name.
         get { return (string)this[Resources.PropertyNameApplyLicenseCode]; }
      }

      /// <summary>Define /uac[=(true|false)].</summary>
      [ArgumentAlias("uac")]
      [ArgumentDescription("Executes in user account control mode using runas.")]
      [ArgumentOptions(ArgumentOptions.Internal)]
      [DefaultArgumentValue(false)]
      public bool IsUserAccountControlMode
      {
         // Unboxing to bool relies on the default false or a parsed bool; a null stored value
         // would throw here.
         get { return (bool)this[Resources.PropertyNameIsUserAccountControlMode]; }
      }

      /// <summary>Define /lic.key={licenseValidationKey}.</summary>
      [ArgumentAlias("license.key")]  //// NOTE: Duplicated to facilitate length restriction for help content.
      [ArgumentAlias("lic.key")]
      [ArgumentDescription("Defines the license validation key.")]
      [ArgumentOptions(ArgumentOptions.Internal)]
      [DefaultArgumentValue(null)]
      public string LicenseValidationKey
      {
         get { return (string)this[Resources.PropertyNameLicenseValidationKey]; }
      }

      /// <summary>
      /// Gets the arguments property name.
      /// The name is used as key and is case sensitive;
      /// properties cannot be overriden and an exception is
      /// thrown if a property name already exists.
      /// </summary>
      public ArgumentsPropertyCollection Properties
      {
         get { return this.properties; }
      }

      /// <summary>Gets all property values set as arguments.</summary>
      public ArgumentsPropertyValueCollection PropertyValues
      {
         get { return this.propertyValues; }
      }

      /// <summary>Define /lic.remove={licenseCode}.</summary>
      [ArgumentAlias("license.remove")]  //// NOTE: Duplicated to facilitate length restriction for help content.
      [ArgumentAlias("lic.remove")]
      [ArgumentDescription("Remove license code.")]
      [ArgumentOptions(ArgumentOptions.Internal)]
      [DefaultArgumentValue(null)]
      public string RemoveLicenseCode
      {
         get { return (string)this[Resources.PropertyNameRemoveLicenseCode]; }
      }

      /// <summary>Define /?[=(true|false)].</summary>
      [ArgumentAlias("?")]
      [ArgumentAlias("help")]
      [ArgumentAlias("h")]
      [ArgumentDescription("Display supported arguments.")]
      [DefaultArgumentValue(false)]
      public bool ShowHelp
      {
         get { return (bool)this[Resources.PropertyNameShowHelp]; }
      }

      /// <summary>Define /verbose[=none|console|DEBUG|ERROR|FATAL|INFO|OFF|WARN].</summary>
      [ArgumentAlias("verbose")]
      [ArgumentAlias("v")]
      [ArgumentDescription("Print extended output. Optionally to a specific target (default is 'console').", Example="/verbose or /verbose=gui")]
      [DefaultArgumentValue(Verbosity.None)]
      [OptionalArgumentValue(Verbosity.Console)]
      public Verbosity Verbosity
      {
         // The cast needs a Verbosity value; an unparsable text reaches Convert.ChangeType in
         // CreatePropertyValue, which cannot convert a string to an enum and throws.
         get { return (Verbosity)this[Resources.PropertyNameVerbosity]; }
      }

      /// <summary>Gets the value of the given property name.</summary>
      /// <param name="propertyName">Name of an argument property.</param>
      /// <exception cref="KeyNotFoundException">Thrown if the specified value can not be found.</exception>
      /// <returns>Returns the property value set by user or the default value.</returns>
      public object this[string propertyName]
      {
         // An unknown name throws, while a known but unset one falls back to the attribute
         // default, which may be null.
         get
         {
            if (this.properties.Contains(propertyName))
            {
               var property = this.properties[propertyName];

               if (this.propertyValues.Contains(property))
               {
                  return this.propertyValues[property].Value;
               }
               else
               {
                  return property.DefaultValue;
               }
            }
            else
            {
               throw new KeyNotFoundException();
            }
         }
      }
      #endregion


      #region Methods

      /// <summary>Gets property value by name.</summary>
      /// <param name="propertyName">The property name.</param>
      /// <returns>Returns <c>null</c> if the argument was not set by the user.</returns>
      public ArgumentsPropertyValue GetValue(string propertyName)
      {
         // Unlike the indexer, an unknown name returns null instead of throwing, and no default is
         // returned.
         if (this.properties.Contains(propertyName))
         {
            var property = this.properties[propertyName];
            if (this.propertyValues.Contains(property))
            {
               return this.propertyValues[property];
            }
         }

         return null;
      }

      /// <summary>Gets all values set as arguments.</summary>
      /// <returns>Returns an array of all responsibility set values.</returns>
      public ArgumentsPropertyValue[] GetValues()
      {
         return this.propertyValues.ToArray();
      }

      /// <summary>Creates a string arguments representation.</summary>
      /// <returns>Returns a <see cref="string"/> that represents this instance.</returns>
      public override string ToString()
      {
         // Joins the raw argument text of each set value with spaces, in the order they were first
         // matched.
         return string.Join(" ", this.propertyValues.Select(pv => pv.Argument).ToArray());
      }

      private ArgumentsPropertyValue CreatePropertyValue(ArgumentsProperty property, string argumentValue, string fullArgument, bool isDefaultUsage)
      {
         // Starts from the default so a non-string type with no value and no optional value keeps
         // its default.
         object value = property.DefaultValue;
         var type = property.PropertyType;
         var isEnum = type.IsEnum;

         // Strings take the raw value, which is null when the argument had no value, e.g.
         // "/lic.apply".
         if (type == typeof(string))
         {
            value = argumentValue;
         }
         else if (type == typeof(bool) && argumentValue == null)
         {
            value = true;
         }
         else if (argumentValue != null && isEnum && EnumHelper.IsDefined(type, argumentValue))
         {
            value = EnumHelper.Parse(type, argumentValue, true);
         }
         // An enum name that is not defined, e.g. a typo, keeps the default.
         else if (argumentValue != null && !isEnum)
         {
            value = Convert.ChangeType(argumentValue, type);
         }

         // Runs last so a bare switch takes the optional value over the rules above, e.g.
         // "/verbose" gives Verbosity.Console.
         if (argumentValue == null && property.OptionalValue != null)
         {
            value = property.OptionalValue;
         }

         return new ArgumentsPropertyValue(property, value, fullArgument, isDefaultUsage);
      }

      /// <summary>
      /// Prapares registry properties defined by PropertyAttributes.
      /// </summary>
      private void PrepareProperties()
      {
         // Only public properties are returned, and only those with an alias attribute become
         // arguments.
         PropertyInfo[] properties = this.GetType().GetProperties();
         foreach (PropertyInfo property in properties)
         {
            if (ReflectionHelper.IsDefined<ArgumentAliasAttribute>(property))
            {
               this.properties.Add(new ArgumentsProperty(property));
            }
         }
      }

      /// <summary>
      /// Name and aliases compare ignoring case; isDefaultUsage is set only when the name is empty
      /// and the property is a default argument.
      /// </summary>
      private bool IsMatchingArgumentProperty(ArgumentsProperty property, string propertyName, out bool isDefaultUsage)
      {
         isDefaultUsage = false;

         // Ignore case for property name (no need to use alias for property name).
         if (StringHelper.EqualsIgnoreCase(property.Name, propertyName))
         {
            return true;
         }

         // Check property name aliases.
         foreach (string argumentAlias in property.Aliases)
         {
            // Ignore case for argument alias.
            if (StringHelper.EqualsIgnoreCase(argumentAlias, propertyName))
            {
               return true;
            }
         }

         // A match is also achived if the property is default and no argument name was given.
         isDefaultUsage = string.IsNullOrEmpty(propertyName) && property.IsDefault;
         return isDefaultUsage;
      }

      /// <summary>Parses the given string arguments.</summary>
      /// <param name="arguments">An array that contains the arguments to process.</param>
      private void Parse(string[] arguments)
      {
         // Starts at 1 to skip the executable path that GetCommandLineArgs puts first; the
         // appended extra arguments share this loop.
         for (int i = 1; i < arguments.Length; i++)
         {
            string argument = arguments[i];

            // Match each argument.
            MatchCollection matches = regexArgumentName.Matches(argument);

            foreach (Match match in matches)
            {
               // Get argument name.
               var propertyName = StringHelper.TrimToNull(match.Groups[Resources.RegexGroupNameProperty].Value);

               var propertyValue = StringHelper.TrimToNull(match.Groups[Resources.RegexGroupNameValue].Value);

               // A match with neither name nor value is ignored; one with only a value can still
               // hit a default argument.
               if (propertyName != null || propertyValue != null)
               {
                  foreach (var property in this.properties)
                  {
                     bool isDefaultUsage;

                     if (this.IsMatchingArgumentProperty(property, propertyName, out isDefaultUsage))
                     {
                        var propertyValueItem = this.CreatePropertyValue(property, propertyValue, argument, isDefaultUsage);

                        // The first occurrence of a property wins; later duplicates are still
                        // converted, so a bad value can throw even though it is discarded.
                        if (!this.propertyValues.Contains(property))
                        {
                           this.propertyValues.Add(propertyValueItem);
                        }
                     }
                  }
               }
            }
         }
      }
      #endregion

   }
}
