/*
 * Turns methods and properties found by name into typed delegates, and reads custom attributes
 * from any ICustomAttributeProvider. Each CreateMethodDelegate and CreatePropertyDelegates
 * overload builds its binding flags, takes exact parameter types from the delegate's Invoke
 * signature through GetParameterTypes, looks the member up by reflection, and hands the MethodInfo
 * to CreateDelegate. Overloads that take a Type bind static members, ones that take an object
 * close the delegate over it, and the name-only ones build open instance delegates whose first
 * argument is the target. A failed lookup gives null or empty property delegates rather than an
 * exception; the attribute helpers default inherit to false.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace Lorvirix
{
    public static partial class ReflectionHelper
    {
        /// <summary>
        /// Binds a static method, public or not, whose parameter types match the delegate's Invoke
        /// parameters exactly; it returns null when no such method exists on ownerType.
        /// </summary>
        public static TDelegate CreateMethodDelegate<TDelegate>(Type ownerType, string methodName) where TDelegate : Delegate
        {
            Guard.DenyNull(ownerType, @"ownerType", false);
            Guard.DenyNullOrEmpty(methodName, @"methodName");
            #region binding flags
            BindingFlags bindingFlags = BindingFlags.Static |
                                        BindingFlags.Public |
                                        BindingFlags.NonPublic;
            #endregion
            IEnumerable<Type> parameterTypes = GetParameterTypes<TDelegate>();
            // Passing the parameter types picks the overload that matches the delegate; the return
            // type is not part of this lookup, so a mismatch there only shows up when
            // CreateDelegate binds.
            MethodInfo method = ownerType.GetMethod(methodName, bindingFlags, null, parameterTypes.ToArray(), null);
            if (method == null)
            {
                return null;
            }
            return CreateDelegate<TDelegate>(method, null);
        }

        /// <summary>
        /// Binds an instance method, looked up on the object's runtime type rather than a declared
        /// type, and closes the delegate over instance so callers pass only the method's own
        /// arguments.
        /// </summary>
        public static TDelegate CreateMethodDelegate<TDelegate>(object instance, string methodName) where TDelegate : Delegate
        {
            Guard.DenyNull(instance, @"instance", false);
            Guard.DenyNullOrEmpty(methodName, @"methodName");
            #region binding flags
            BindingFlags bindingFlags = BindingFlags.Instance |
                                        BindingFlags.Public |
                                        BindingFlags.NonPublic;
            #endregion
            IEnumerable<Type> parameterTypes = GetParameterTypes<TDelegate>();
            Type ownerType = instance.GetType();
            MethodInfo method = ownerType.GetMethod(methodName, bindingFlags, null, parameterTypes.ToArray(), null);
            if (method == null)
            {
                return null;
            }
            return CreateDelegate<TDelegate>(method, instance);
        }

        /// <summary>
        /// Builds an open instance delegate: the delegate's first parameter is the object to call
        /// on, and the method is searched on that parameter's type using the remaining parameter
        /// types.
        /// </summary>
        public static TDelegate CreateMethodDelegate<TDelegate>(string methodName) where TDelegate : Delegate
        {
            Guard.DenyNullOrEmpty(methodName, @"methodName");
            #region binding flags
            BindingFlags bindingFlags = BindingFlags.Instance |
                                        BindingFlags.Public |
                                        BindingFlags.NonPublic;
            #endregion
            IEnumerable<Type> parameterTypes = GetParameterTypes<TDelegate>();
            // An open instance delegate needs at least the target parameter, so an empty signature
            // such as Action is rejected here.
            if (!parameterTypes.Any())
            {
                throw new ArgumentException(string.Format("{0} needs at least one parameter for instance method delegates. ", typeof(TDelegate)) +
                                            "Use CreateMethodDelegate(Type, String) for static methods.");
            }
            Type ownerType = parameterTypes.First();
            // For Func<Foo, int, string> this looks for an instance method named methodName on Foo
            // taking one int, then binds it with a null target, which leaves the delegate open.
            MethodInfo method = ownerType.GetMethod(methodName, bindingFlags, null, parameterTypes.Skip(1).ToArray(), null);
            if (method == null)
            {
                return null;
            }
            return CreateDelegate<TDelegate>(method, null);
        }

        /// <summary>
        /// Wraps a static property of type T, public or not, in getter and setter delegates; either
        /// delegate is null when the property or that accessor is absent.
        /// </summary>
        public static Property<T> CreatePropertyDelegates<T>(Type ownerType, string propertyName)
        {
            Guard.DenyNull(ownerType, @"ownerType", false);
            Guard.DenyNullOrEmpty(propertyName, @"propertyName");
            #region binding flags
            BindingFlags bindingFlags = BindingFlags.Static |
                                        BindingFlags.Public |
                                        BindingFlags.NonPublic |
                                        BindingFlags.GetProperty |
                                        BindingFlags.SetProperty;
            #endregion
            // Passing typeof(T) matches only properties of exactly that type, and Type.EmptyTypes
            // excludes indexers, so an indexed or differently typed property yields empty
            // delegates.
            PropertyInfo property = ownerType.GetProperty(propertyName, bindingFlags, null, typeof(T), Type.EmptyTypes, null);
            // The true argument returns non-public accessors too, so a property with a private
            // setter still gets a SetMethod.
            MethodInfo getMethodInfo = (property != null) ? property.GetGetMethod(true) : null;
            MethodInfo setMethodInfo = (property != null) ? property.GetSetMethod(true) : null;
            Func<T> getMethod = null;
            Action<T> setMethod = null;
            if (getMethodInfo != null)
            {
                getMethod = CreateDelegate<Func<T>>(getMethodInfo, null);
            }
            if (setMethodInfo != null)
            {
                setMethod = CreateDelegate<Action<T>>(setMethodInfo, null);
            }
            return new Property<T>(getMethod, setMethod);
        }

        /// <summary>
        /// Same lookup as the static version but on the instance's runtime type, with both accessor
        /// delegates closed over instance.
        /// </summary>
        public static Property<T> CreatePropertyDelegates<T>(object instance, string propertyName)
       {
            Guard.DenyNull(instance, @"instance", false);
            Guard.DenyNullOrEmpty(propertyName, @"propertyName");
            #region binding flags
            BindingFlags bindingFlags = BindingFlags.Instance |
                                        BindingFlags.Public |
                                        BindingFlags.NonPublic |
                                        BindingFlags.GetProperty |
                                        BindingFlags.SetProperty;
            #endregion
            Type ownerType = instance.GetType();
            PropertyInfo property = ownerType.GetProperty(propertyName, bindingFlags, null, typeof(T), Type.EmptyTypes, null);
            MethodInfo getMethodInfo = (property != null) ? property.GetGetMethod(true) : null;
            MethodInfo setMethodInfo = (property != null) ? property.GetSetMethod(true) : null;
            Func<T> getMethod = null;
            Action<T> setMethod = null;
            if (getMethodInfo != null)
            {
                getMethod = CreateDelegate<Func<T>>(getMethodInfo, instance);
            }
            if (setMethodInfo != null)
            {
                setMethod = CreateDelegate<Action<T>>(setMethodInfo, instance);
            }
            return new Property<T>(getMethod, setMethod);
        }

        /// <summary>
        /// Builds open accessor delegates for TOwner's instance property, so one
        /// Property&lt;TOwner, T&gt; can read or write that property on any TOwner passed in.
        /// </summary>
        public static Property<TOwner, T> CreatePropertyDelegates<TOwner, T>(string propertyName)
        {
            Guard.DenyNullOrEmpty(propertyName, @"propertyName");
            #region binding flags
            BindingFlags bindingFlags = BindingFlags.Instance |
                                        BindingFlags.Public |
                                        BindingFlags.NonPublic |
                                        BindingFlags.GetProperty |
                                        BindingFlags.SetProperty;
            #endregion
            Type ownerType = typeof(TOwner);
            PropertyInfo property = ownerType.GetProperty(propertyName, bindingFlags, null, typeof(T), Type.EmptyTypes, null);
            MethodInfo getMethodInfo = (property != null) ? property.GetGetMethod(true) : null;
            MethodInfo setMethodInfo = (property != null) ? property.GetSetMethod(true) : null;
            Func<TOwner, T> getMethod = null;
            Action<TOwner, T> setMethod = null;
            if (getMethodInfo != null)
            {
                getMethod = CreateDelegate<Func<TOwner, T>>(getMethodInfo, null);
            }
            if (setMethodInfo != null)
            {
                setMethod = CreateDelegate<Action<TOwner, T>>(setMethodInfo, null);
            }
            return new Property<TOwner, T>(getMethod, setMethod);
        }

        /// <summary>
        /// Holds the getter and setter delegates for a property bound to a fixed target or to a
        /// static property; only this helper's methods can construct it.
        /// </summary>
        public struct Property<T>
        {
            #region construction
            internal Property(Func<T> getMethod, Action<T> setMethod)
            {
                _getMethod = getMethod;
                _setMethod = setMethod;
            }
            #endregion
            #region properties
            public readonly Func<T> GetMethod
            {
                get
                {
                    return _getMethod;
                }
            }

            /// <summary>
            /// True only when a getter exists and the setter does not; a write-only or missing
            /// property gives false.
            /// </summary>
            public bool IsReadOnly
            {
                get
                {
                    return (GetMethod != null) && (SetMethod == null);
                }
            }

            public readonly Action<T> SetMethod
            {
                get
                {
                    return _setMethod;
                }
            }
            #endregion
            #region methods
            /// <summary>
            /// Calls the getter delegate directly, so GetMethod must be non-null.
            /// </summary>
            public T GetValue()
            {
                return GetMethod();
            }

            /// <summary>
            /// Calls the setter delegate directly, so SetMethod must be non-null.
            /// </summary>
            public void SetValue(T value)
            {
                SetMethod(value);
            }
            #endregion
            #region fields
            private readonly Func<T> _getMethod;
            private readonly Action<T> _setMethod;
            #endregion
        }

        /// <summary>
        /// Open counterpart of Property&lt;T&gt;: each call takes the owner object, so the
        /// delegates are not tied to one instance.
        /// </summary>
        public struct Property<TOwner, T>
        {
            internal Property(Func<TOwner, T> getMethod, Action<TOwner, T> setMethod)
            {
                _getMethod = getMethod;
                _setMethod = setMethod;
            }

            public readonly Func<TOwner, T> GetMethod
            {
                get
                {
                    return _getMethod;
                }
            }

            public bool IsReadOnly
            {
                get
                {
                    return (GetMethod != null) && (SetMethod == null);
                }
            }

            public readonly Action<TOwner, T> SetMethod
            {
                get
                {
                    return _setMethod;
                }
            }

            /// <summary>
            /// Invokes the open getter on the given instance; GetMethod must be non-null.
            /// </summary>
            public T GetValue(TOwner instance)
            {
                return GetMethod(instance);
            }

            public void SetValue(TOwner instance, T value)
            {
                SetMethod(instance, value);
            }

            #region fields
            private readonly Func<TOwner, T> _getMethod;
            private readonly Action<TOwner, T> _setMethod;
            #endregion
        }

        /// <summary>
        /// Returns the first entry of the provider's full custom attribute array, whatever its
        /// type, or null when there are none.
        /// </summary>
        public static Attribute GetAttribute(ICustomAttributeProvider provider)
        {
            return GetAttribute(provider, inherit: false);
        }

        public static Attribute GetAttribute(ICustomAttributeProvider provider, bool inherit)
        {
            Guard.DenyNull(provider, @"provider", false);
            object[] customAttributes = provider.GetCustomAttributes(inherit);
            if (customAttributes.Length == 0)
            {
                return null;
            }
            return (Attribute)customAttributes[0];
        }

        /// <summary>
        /// Extension form that returns the first attribute assignable to T, without inherited
        /// attributes.
        /// </summary>
        public static T GetAttribute<T>(this ICustomAttributeProvider provider) where T : Attribute
        {
            return GetAttribute<T>(provider, inherit: false);
        }

        public static T GetAttribute<T>(ICustomAttributeProvider provider, bool inherit) where T : Attribute
        {
            Guard.DenyNull(provider, @"provider", false);
            // Filtering by typeof(T) at the reflection call makes the cast below valid for every
            // returned element.
            object[] customAttributes = provider.GetCustomAttributes(typeof(T), inherit);
            if (customAttributes.Length == 0)
            {
                return null;
            }
            return (T)customAttributes[0];
        }

        public static IEnumerable<Attribute> GetAttributes(ICustomAttributeProvider provider)
        {
            return GetAttributes(provider, inherit: false);
        }

        public static IEnumerable<Attribute> GetAttributes(ICustomAttributeProvider provider, bool inherit)
        {
            Guard.DenyNull(provider, @"provider", false);
            // Cast is lazy, so elements are converted only when the sequence is enumerated.
            return provider.GetCustomAttributes(inherit).Cast<Attribute>();
        }

        public static IEnumerable<T> GetAttributes<T>(ICustomAttributeProvider provider) where T : Attribute
        {
            return GetAttributes<T>(provider, inherit: false);
        }

        public static IEnumerable<T> GetAttributes<T>(ICustomAttributeProvider provider, bool inherit) where T : Attribute
        {
            Guard.DenyNull(provider, @"provider", false);
            return provider.GetCustomAttributes(typeof(T), inherit).Cast<T>();
        }

        /// <summary>
        /// The parameters of a delegate type's Invoke method are its signature, so this yields the
        /// delegate's parameter types in order; the sequence is lazy and callers call ToArray.
        /// </summary>
        public static IEnumerable<Type> GetParameterTypes<TDelegate>() where TDelegate : Delegate
        {
            MethodInfo method = typeof(TDelegate).GetMethod("Invoke");
            return method.GetParameters().Select(p => p.ParameterType);
        }

        /// <summary>
        /// Binds the method to a delegate of the given type; target is null for a static method.
        /// </summary>
        public static TDelegate CreateDelegate<TDelegate>(MethodInfo method, object target) where TDelegate : Delegate
        {
            // This Delegate.CreateDelegate overload throws ArgumentException when the method's
            // signature cannot bind to TDelegate.
            return (TDelegate)Delegate.CreateDelegate(typeof(TDelegate), target, method);
        }

        /// <summary>
        /// T has no Attribute constraint here; the check passes typeof(T) straight to the provider.
        /// </summary>
        public static bool IsDefined<T>(ICustomAttributeProvider provider)
        {
            return IsDefined<T>(provider, inherit: false);
        }

        public static bool IsDefined<T>(ICustomAttributeProvider provider, bool inherit)
        {
            Guard.DenyNull(provider, @"provider", false);
            return provider.IsDefined(typeof(T), inherit);
        }
    }
}
