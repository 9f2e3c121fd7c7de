/*
 * Static guard helpers that throw the standard argument exceptions when a value is null, an empty
 * string, or outside a range, and return silently when the check passes.
 */
using System;
using System.Collections;
using System.Diagnostics;

static class ArgumentValidator
    {
        [DebuggerStepThrough]
        public static void ValidateNotNull(object value, string name, bool recurseEnumerables)
        {
            if (value == null)
                throw new ArgumentNullException(name);

            // Only one level is checked because elements are validated with recursion off, and
            // each element is reported by index, so a null third element of "args" throws
            // ArgumentNullException("args[2]").
            if (recurseEnumerables)
            {
                var enumerable = value as IEnumerable;

                if (enumerable != null)
                {
                    var i = 0;
                    foreach (var element in enumerable)
                        ValidateNotNull(element, string.Format("{0}[{1}]", name, i++), false);
                }
            }
        }

        [DebuggerStepThrough]
        public static void ValidateNotEmpty(string value, string name)
        {
            // The null check runs first so that reading Length cannot fail on a null string.
            ValidateNotNull(value, name, false);
            if (value.Length == 0)
                throw new ArgumentException();
        }

        public static void ValidateRangeBoxed(IComparable value, string name, object min, object max)
        {
            // Both bounds are inclusive: with min 1 and max 10, the values 1 and 10 pass, while 0
            // throws here and 11 throws below.
            if (value.CompareTo(min) < 0)
                throw new ArgumentOutOfRangeException(name);

            if (value.CompareTo(max) <= 0)
                return;

            throw new ArgumentOutOfRangeException(name);
        }

        public static void ValidateRange<T>(IComparable<T> value, string name, T min, T max)
        {
            if (value.CompareTo(min) < 0)
                throw new ArgumentOutOfRangeException(name);

            if (value.CompareTo(max) <= 0)
                return;

            throw new ArgumentOutOfRangeException(name);
        }

        public static void ValidateExclusiveRange<T>(IComparable<T> value, string name, T min, T max)
        {
            // Both bounds are excluded here: with min 1 and max 10, the value 1 throws, 9 passes
            // and 10 throws.
            if (value.CompareTo(min) <= 0)
                throw new ArgumentOutOfRangeException(name);

            if (value.CompareTo(max) < 0)
                return;

            throw new ArgumentOutOfRangeException(name);
        }

        public static void ValidateInclusiveRange<T>(IComparable<T> value, string name, T min, T max)
        {
            // ValidateRange already accepts both ends, so delegating gives the inclusive
            // behaviour.
            ValidateRange(value, name, min, max);
        }
    }
