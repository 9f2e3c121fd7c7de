namespace Lorvirix.Configuration
{
   using System;
   using System.Collections.Generic;
   using System.Reflection;
   using Microsoft.Win32;
   using Lorvirix;

   /// <summary>Simplifies the reading and saving of registry keys.</summary>
   /// <remarks>Must be implemented to make the class publicly available.</remarks>
   public abstract class RegistryBase
   {
      #region Fields and constants

      /// <summary>The properties defined in the registry class.</summary>
      private RegistryPropertyCollection properties;

      /// <summary>Gets the registry property values set by this instance.</summary>
      private RegistryPropertyValueCollection propertyValues;

      /// <summary>The registry hive.</summary>
      private RegistryHive registryHive;

      /// <summary>The registry key path.</summary>
      private string registryKeyPath;

      #endregion


      #region Constructors and destructors

      /// <summary>Initializes a new instance of the <see cref="RegistryBase" /> class.</summary>
      /// <param name="registryHive">The registry hive.</param>
      /// <param name="registryKeyPath">The registry key path.</param>
      protected RegistryBase(RegistryHive registryHive, string registryKeyPath)
      {
         // The hive is not checked here; an unsupported one throws later in GetRegistryKey.
         Guard.DenyNullOrEmpty(registryKeyPath, Resources.ExceptionMessageParameterIsNullOrEmpty);

         this.registryHive = registryHive;
         this.registryKeyPath = registryKeyPath;
         this.properties = new RegistryPropertyCollection();
         this.propertyValues = new RegistryPropertyValueCollection();

         // Prepare properties defined by property attributes.
         this.PrepareProperties();
      }

      #endregion


      #region Properties and indexers

      /// <summary>
      /// Gets the registry properties.
      /// The name is used as key and is case sensitive;
      /// properties cannot be overriden and an exception is
      /// thrown if a property name already exists.
      /// </summary>
      public RegistryPropertyCollection Properties
      {
         get { return this.properties; }
      }

      /// <summary>Gets all registry property values defined in the registry key.</summary>
      public RegistryPropertyValueCollection PropertyValues
      {
         get { return this.propertyValues; }
      }

      /// <summary>Gets the registry hive.</summary>
      protected RegistryHive RegistryHive
      {
         get { return this.registryHive; }
      }

      /// <summary>Gets the registry key path.</summary>
      protected string RegistryKeyPath
      {
         get { return this.registryKeyPath; }
      }

      /// <summary>Gets the value of the given property name. Implements the [indexer] operator.</summary>
      /// <param name="propertyName">Name of a registry property.</param>
      /// <exception cref="KeyNotFoundException">Thrown if the specified value can not be found.</exception>
      /// <returns>Returns the property value set by user or the default value.</returns>
      public object this[string propertyName]
      {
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

         // Setting a value only changes memory; nothing is written until Save.
         set
         {
            if (this.properties.Contains(propertyName))
            {
               var property = this.properties[propertyName];

               if (this.propertyValues.Contains(property))
               {
                  this.propertyValues[property].Value = value;
               }
               else
               {
                  var newPropertyValue = new RegistryPropertyValue(property, value);
                  this.propertyValues.Add(newPropertyValue);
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

      /// <summary>Loads the registry key properties of the entry.</summary>
      public void Load()
      {
         // Clearing first means values deleted from the registry revert to their defaults after
         // reload.
         this.PropertyValues.Clear();

         // Read-only and no creation: a missing key gives null and all properties keep defaults.
         using (RegistryKey registryKey = this.OpenOrCreateRegistryKey(false, false))
         {
            if (registryKey != null)
            {
               string[] registryValueNames = registryKey.GetValueNames();
               foreach (string registryValueName in registryValueNames)
               {
                  object registryValue = registryKey.GetValue(registryValueName);

                  foreach (RegistryProperty property in this.Properties)
                  {
                     // A registry value name matches the property name or the attribute's value
                     // name, both ignoring case.
                     if (this.IsMatchingRegistryProperty(property, registryValueName))
                     {
                        RegistryPropertyValue propertyValue = this.CreatePropertyValue(property, registryValue);
                        // If two registry values match one property, the first one enumerated
                        // wins.
                        if (!this.propertyValues.Contains(property))
                        {
                           this.propertyValues.Add(propertyValue);
                        }
                     }
                  }
               }
            }
         }
      }

      /// <summary>Resets (deletes) all registry properties.</summary>
      public void Reset()
      {
         // No creation; if the key does not exist there is nothing to delete.
         using (RegistryKey registryKey = this.OpenOrCreateRegistryKey(true, false))
         {
            if (registryKey != null)
            {
               foreach (var property in this.properties)
               {
                  var propertyValueName = property.ValueName ?? property.Name;

                  // The false flag makes a value that is already missing not throw.
                  registryKey.DeleteValue(propertyValueName, false);
               }
            }
         }

         // Cleared even when the key is absent, so the indexer then returns defaults.
         this.PropertyValues.Clear();
      }

      /// <summary>Saves the registry beeing modifed by user.</summary>
      public void Save()
      {
         // Creates the key if missing, so Save always writes somewhere when access is allowed.
         using (RegistryKey registryKey = this.OpenOrCreateRegistryKey(true, true))
         {
            foreach (var propertyValue in this.PropertyValues)
            {
               var propertyValueName = propertyValue.Property.ValueName ?? propertyValue.Property.Name;

               // A value equal to its default is removed rather than written, so
               // the registry keeps only changes.
               if (propertyValue.IsDefault)
               {
                  registryKey.DeleteValue(propertyValueName, false);
               }
               else
               {
                  registryKey.SetValue(propertyValueName, propertyValue.Value);
               }
            }
         }
      }
      private RegistryPropertyValue CreatePropertyValue(RegistryProperty property, object registryValue)
      {
         object value = property.DefaultValue;

         var type = property.PropertyType;
         if (registryValue != null)
         {
            // The registry value itself, e.g. a stored enum name string, is tested against the
            // enum; other values are converted.
            if (type.IsEnum && EnumHelper.IsDefined(type, registryValue))
            {
               value = EnumHelper.Parse(type, registryValue.ToString(), true);
            }
            else
            {
               // Convert.ChangeType throws if the stored data cannot become the property type,
               // which aborts Load.
               value = Convert.ChangeType(registryValue, type);
            }
         }

         return new RegistryPropertyValue(property, value);
      }

      /// <summary>Gets the registry key for the given hive.</summary>
      /// <returns>Returns a <see cref="RegistryKey"/> instance.</returns>
      private RegistryKey GetRegistryKey()
      {
         if (this.registryHive == RegistryHive.ClassesRoot)
         {
            return Registry.ClassesRoot;
         }
         else if (this.registryHive == RegistryHive.CurrentConfig)
         {
            return Registry.CurrentConfig;
         }
         else if (this.registryHive == RegistryHive.CurrentUser)
         {
            return Registry.CurrentUser;
         }
         else if (this.registryHive == RegistryHive.DynData)
         {
            return Registry.PerformanceData;
         }
         else if (this.registryHive == RegistryHive.LocalMachine)
         {
            return Registry.LocalMachine;
         }
         else if (this.registryHive == RegistryHive.PerformanceData)
         {
            return Registry.PerformanceData;
         }
         else if (this.registryHive == RegistryHive.Users)
         {
            return Registry.Users;
         }
         else
         {
            throw new ArgumentException();
         }
      }

      /// <summary>
      /// Prapares registry properties defined by PropertyAttributes.
      /// </summary>
      private void PrepareProperties()
      {
         PropertyInfo[] properties = this.GetType().GetProperties();
         foreach (PropertyInfo property in properties)
         {
            if (ReflectionHelper.IsDefined<RegistryValueAttribute>(property))
            {
               this.properties.Add(new RegistryProperty(property));
            }
         }
      }

      private bool IsMatchingRegistryProperty(RegistryProperty property, string registryValueName)
      {
         return StringHelper.EqualsIgnoreCase(property.Name, registryValueName)
             || StringHelper.EqualsIgnoreCase(property.ValueName, registryValueName);
      }

      /// <summary>Opens a new or existing  registry key.</summary>
      /// <param name="writeable">If <c>true</c> key is opened as writeable.</param>
      /// <param name="createKey">If <c>true</c> key is created if not existing.</param>
      /// <returns>Returns a <see cref="RegistryKey"/> instance or <c>null</c> if key not exists.</returns>
      private RegistryKey OpenOrCreateRegistryKey(bool writeable, bool createKey)
      {
         var registryKey = this.GetRegistryKey();

         // Returns null if the subkey is missing; a failing permission check throws instead.
         var key = registryKey.OpenSubKey(this.registryKeyPath, writeable);

         if (key == null && createKey)
         {
            key = registryKey.CreateSubKey(this.registryKeyPath);
         }

         return key;
      }
      #endregion

   }
}
