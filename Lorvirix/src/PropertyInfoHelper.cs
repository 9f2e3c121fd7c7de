namespace Lorvirix
{
	using System;
	using System.Reflection;

	/// <summary>
	/// Bietet Hilfsmethoden für Aufgaben im Zusammenhang mit <see cref="T:System.Reflection.PropertyInfo"/>-Datentyp.
	/// </summary>
	public static class PropertyInfoHelper
	{
		/// <summary>
		/// Überprüft, ob ein <see cref="T:System.Reflection.PropertyInfo"/> ein statisches Objekt darstellt.
		/// </summary>
		/// <param name="instance">Das <see cref="T:System.Reflection.PropertyInfo"/> das überprüft werden soll, ein Objekt des Typs zu sein.</param>
		/// <returns>True, wenn das Element ein statisches Objekt darstellt, anderenfalls ist der Wert False.</returns>
		/// <exception cref="T:System.ArgumentNullException"><paramref name="instance"/> ist <see langword="null"/>.</exception>
		public static bool IsStatic(PropertyInfo instance)
		{
			Guard.DenyNull(instance, "instance");
			// Tries accessors in order public get, any get, public set, any set, so that
			// write-only and non-public properties are also classified.
			MethodInfo accessor = instance.GetGetMethod();
			if (accessor == null)
				accessor = instance.GetGetMethod(true);
			if (accessor == null)
				accessor = instance.GetSetMethod();
			if (accessor == null)
				accessor = instance.GetSetMethod(true);
			// A property with no accessors at all is reported as not static.
			if (accessor == null)
				return false;
			return accessor.IsStatic;
		}
	}
}
