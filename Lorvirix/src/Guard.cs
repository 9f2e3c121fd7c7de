using System;
using System.Collections;
using System.Globalization;

namespace Lorvirix
{
    /// <summary>
    /// Checks method arguments and throws the matching argument exception.
    /// </summary>
    public static class Guard
    {
        public static void DenyNull(object value)
        {
            DenyNull(value, null, false);
        }

        public static void DenyNull(object value, string parameterName)
        {
            DenyNull(value, parameterName, false);
        }

        /// <summary>
        /// Throws for a null value; with recurseEnumerables, also for a null element of an
        /// enumerable value, one level down, named "parameterName[i]".
        /// </summary>
        public static void DenyNull(object value, string parameterName, bool recurseEnumerables)
        {
            if (value == null)
                throw new ArgumentNullException(parameterName);

            if (recurseEnumerables && value is IEnumerable items && !(value is string))
            {
                int index = 0;

                foreach (object item in items)
                {
                    if (item == null)
                        throw new ArgumentNullException(string.Format(CultureInfo.InvariantCulture, "{0}[{1}]", parameterName, index));

                    index++;
                }
            }
        }

        public static void DenyNullOrEmpty(string value)
        {
            DenyNullOrEmpty(value, null);
        }

        public static void DenyNullOrEmpty(string value, string parameterName)
        {
            DenyNull(value, parameterName);

            if (value.Length == 0)
                throw new ArgumentException(Resources.ExceptionMessageParameterIsNullOrEmpty, parameterName);
        }
    }
}
