namespace Lorvirix
{
	using System;
	using System.Diagnostics;
	using System.Globalization;
	using System.Reflection;

	/// <summary>
	/// Bietet Hilfsmethoden für das Klonen und die Konvertierung von <see cref="T:System.Object"/>-Instanzen.
	/// </summary>
	public static class ObjectHelper
	{
		/// <summary>
		/// Erstellt eine Kopie (ein Klon) einer <see cref="T:System.Object"/>-Instanz.
		/// </summary>
		/// <typeparam name="T">
		/// Der <see cref="T:System.Type"/>-Name.
		/// </typeparam>
		/// <param name="instance">
		/// Die zu klonende <see cref="T:System.Object"/>-Instanz.
		/// </param>
		/// <returns>
		/// Eine erstelle Kopie der <see cref="T:System.Object"/>.
		/// </returns>
		public static T Clone<T>(T instance) where T : new()
		{
			// object.Equals is used because T may be a value type, for which a comparison with ==
			// null does not compile.
			if (object.Equals(instance, null))
				return default(T);

			// A type that implements ICloneable decides its own copy depth and bypasses the field
			// copy below.
			if (instance is ICloneable)
				return (T)((ICloneable)instance).Clone();

			Type type = instance.GetType();
			// Uses the runtime type, not T, so a derived instance is rebuilt as the derived type; a
			// value type is copied into a box, so its fields can be set. This throws a
			// MissingMethodException if a class has no public parameterless constructor.
			object clone = Activator.CreateInstance(type);
			// Each class up the hierarchy gives its own fields, so private fields of base classes
			// are copied too.
			for (Type declaringType = type; declaringType != null; declaringType = declaringType.BaseType)
			foreach (FieldInfo field in declaringType.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
			{
				object value = field.GetValue(instance);
				// A field that points back to the instance itself is redirected to the clone, so a
				// direct self reference does not recurse forever; longer cycles still do.
				if (object.Equals(value, instance))
					value = clone;
				else
					if (value != null)
					{
						// Value types and strings are copied by assignment; strings are classes
						// but immutable, and reach the ICloneable branch.
						if (value.GetType().IsClass)
						{
							ICloneable cloneableValue = value as ICloneable;
							if (cloneableValue != null)
							{
								value = cloneableValue.Clone();
							}
							else
								if (value.GetType().GetConstructor(Type.EmptyTypes) != null)
									value = Clone(value); // rekursiver Selbstaufruf.
						}
					}

				// Wert von Instanz in Klon übertragen.
				field.SetValue(clone, value);
			}

			return (T)clone;
		}
		/// <summary>
		/// Wandelt eine <see cref="T:System.Object"/>-Instanz in seine <see cref="T:System.String"/>-Repräsentation unter Berücksichtigung der invarianten Sprachkultur um.
		/// </summary>
		/// <param name="value">Der Wert, der konvertiert werden soll.</param>
		/// <returns>Eine <see cref="T:System.String"/>.</returns>
		/// <exception cref="T:System.ArgumentNullException"><paramref name="value"/> ist <see langword="null"/>.</exception>
		[DebuggerStepThrough]
		public static string ToStringOfInvariantCulture(object value)
		{
			// Throws ArgumentNullException for null, unlike ToStringOfUICulture, which returns an
			// empty string.
			Guard.DenyNull(value, "value");
			return Convert.ToString(value, CultureInfo.InvariantCulture);
		}
		/// <summary>
		/// Wandelt eine <see cref="T:System.Object"/>-Instanz in seine <see cref="T:System.String"/>-Repräsentation unter Berücksichtigung der aktuellen Sprachkultur um.
		/// </summary>
		/// <param name="value">Der Wert, der konvertiert werden soll.</param>
		/// <returns>Eine <see cref="T:System.String"/>.</returns>
		/// <exception cref="T:System.ArgumentNullException"><paramref name="value"/> ist <see langword="null"/>.</exception>
		[DebuggerStepThrough]
		public static string ToStringOfThreadCulture(object value)
		{
			Guard.DenyNull(value, "value");
			return Convert.ToString(value, CultureInfo.CurrentCulture);
		}
		/// <summary>
		/// Wandelt eine <see cref="T:System.Object"/>-Instanz in seine <see cref="T:System.String"/>-Repräsentation unter Berücksichtigung der aktuellen UI-Sprachkultur um.
		/// </summary>
		/// <param name="value">Der Wert, der konvertiert werden soll.</param>
		/// <returns>Eine <see cref="T:System.String"/>.</returns>
		[DebuggerStepThrough]
		public static string ToStringOfUICulture(object value)
		{
			// null becomes string.Empty instead of throwing.
			return value != null ? Convert.ToString(value, CultureInfo.CurrentUICulture) : string.Empty;
		}
	}
}
