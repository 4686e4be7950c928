/*
 * Reflects over a type to find what can be injected and validates it against a container at scan
 * time. SearchConstructor, SearchFields, SearchProperties and BuildParams throw when a required
 * dependency is not registered or a member breaks the visibility rules, so a type fails when its
 * plan is built rather than on first use. The small info classes are immutable holders for the
 * reflected member, the dependency type and the optional mapped name that Injection later
 * resolves.
 */
using System;
using System.Collections.Generic;
using System.Reflection;

namespace Daltalia.DependencyInjection
{
    public static class InjectionReflectionHelper
    {
        /// <summary>
        /// Holds a field to set by reflection, with the type and mapped name to resolve for it.
        /// </summary>
        public class FieldInjectInfo
        {
            public readonly FieldInfo FieldInfo;
            public readonly Type Type;
            public readonly string MappedName;

            public FieldInjectInfo(FieldInfo fieldInfo, Type type, string mappedName)
            {
                FieldInfo = fieldInfo;
                Type = type;
                MappedName = mappedName;
            }
        }

        /// <summary>
        /// Holds the setter, which is invoked directly rather than through the property.
        /// </summary>
        public class PropertyInjectInfo
        {
            public readonly MethodInfo Setter;
            public readonly Type Type;
            public readonly string MappedName;

            public PropertyInjectInfo(MethodInfo setter, Type type, string mappedName)
            {
                Setter = setter;
                Type = type;
                MappedName = mappedName;
            }
        }

        public class ParameterInjectInfo
        {
            public readonly Type Type;
            public readonly string MappedName;

            public ParameterInjectInfo(Type type, string mappedName)
            {
                Type = type;
                MappedName = mappedName;
            }
        }

        public class MethodInjectInfo
        {
            public readonly ParameterInjectInfo[] ParamsInfo;
            public readonly MethodInfo Method;

            public MethodInjectInfo(MethodInfo method, ParameterInjectInfo[] paramsInfo)
            {
                Method = method;
                ParamsInfo = paramsInfo;
            }
        }

        /// <summary>
        /// Wraps one creation path; which constructor overload was used decides whether
        /// CreateInstance invokes a ConstructorInfo or a delegate.
        /// </summary>
        public class ConstructorInjectInfo
        {
            public readonly ParameterInjectInfo[] ParamsInfo;

            readonly ConstructorInfo constructor;
            readonly Delegate constructorDelegate;

            public ConstructorInjectInfo(ConstructorInfo constructor, ParameterInjectInfo[] paramsInfo)
            {
                this.constructor = constructor;
                ParamsInfo = paramsInfo;
            }

            public ConstructorInjectInfo(Delegate constructorDelegate, ParameterInjectInfo[] paramsInfo)
            {
                this.constructorDelegate = constructorDelegate;
                ParamsInfo = paramsInfo;
            }

            public object CreateInstance(object[] paramsToConstruct)
            {
                if (constructor != null)
                {
                    return constructor.Invoke(paramsToConstruct);
                }
                // Invokes the delegate's underlying method with its Target, which is null for a
                // static method, passing the resolved parameters in order.
                return constructorDelegate.Method.Invoke(constructorDelegate.Target, paramsToConstruct);
            }
        }

        /// <summary>
        /// Throws when the method is public, so methods marked for injection must be private,
        /// protected or internal.
        /// </summary>
        public static void CheckPublic(MethodBase method)
        {
            if (method.IsPublic)
            {
                throw new InjectException(string.Format("Injection method '{0}' in {1} must be non public", method.Name, method.DeclaringType));
            }
        }

        /// <summary>
        /// Walks the base chain because private fields of base classes are not returned for a
        /// derived type, and the DeclaringType check keeps each field once. A field needs exactly
        /// one Inject attribute, must be non-public, and its type and mapped name must already be
        /// registered.
        /// </summary>
        public static IEnumerable<FieldInjectInfo> SearchFields(Type injectType, Container container)
        {
            var result = new List<FieldInjectInfo>();
            for (Type baseType = injectType; baseType != null; baseType = baseType.BaseType)
            {
                foreach (var fieldInfo in baseType.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic))
                {
                    if (fieldInfo.DeclaringType != baseType)
                        continue;
                    var atrs = fieldInfo.GetCustomAttributes(typeof(Inject), true);
                    if (atrs.Length != 1)
                    {
                        continue;
                    }
                    if (fieldInfo.IsPublic)
                    {
                        throw new InjectException(string.Format("Injected field '{0}' in type '{1}', must be private", fieldInfo.Name, injectType.Name));
                    }
                    var mapName = ((Inject)atrs[0]).MappedName;
                    var type = fieldInfo.FieldType;
                    // Registration is checked now, so dependencies must be registered before this
                    // type is scanned.
                    if (!container.IsRegistered(type, mapName))
                    {
                        throw new InjectException(string.Format("Can't inject field '{0}' in type '{1}', type {2} don't registred", fieldInfo.Name, injectType.Name, Utility.FormatTypeName(fieldInfo.FieldType, mapName)));
                    }
                    result.Add(new FieldInjectInfo(fieldInfo, fieldInfo.FieldType, mapName));
                }
            }
            return result;
        }

        /// <summary>
        /// Unlike fields, properties need a public setter. Only properties returned by
        /// GetProperties on injectType itself are considered, so private properties declared in
        /// base classes are not seen.
        /// </summary>
        public static IEnumerable<PropertyInjectInfo> SearchProperties(Type injectType, Container container)
        {
            var returnList = new List<PropertyInjectInfo>();
            foreach (var property in injectType.GetProperties(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic))
            {
                var atrs = property.GetCustomAttributes(typeof(Inject), true);
                if (atrs.Length != 1)
                {
                    continue;
                }
                var mapName = ((Inject)atrs[0]).MappedName;
                var type = property.PropertyType;
                if (!container.IsRegistered(type, mapName))
                {
                    throw new InjectException(string.Format("Can't inject property '{0}' in type '{1}', type {2} don't registred", property.Name, injectType.Name, Utility.FormatTypeName(property.PropertyType, mapName)));
                }
                // CanWrite is checked before GetSetMethod because GetSetMethod with no arguments
                // returns null for a non-public setter. A property with only a private setter
                // passes CanWrite but fails the public check below.
                if (!property.CanWrite)
                {
                    throw new InjectException(string.Format("Can't inject property '{0}' in type '{1}', it readonly", property.Name, injectType.Name));
                }

                var method = property.GetSetMethod();
                if (method == null || !method.IsPublic)
                {
                    throw new InjectException(string.Format("Non public injection property '{0}' in {1}", property.Name, injectType.Name));
                }

                returnList.Add(new PropertyInjectInfo(method, property.PropertyType, mapName));
            }
            return returnList;
        }

        /// <summary>
        /// A type with one instance constructor uses it whatever its attributes; with several,
        /// exactly one must carry InjectConstructor. For example, a type with a public
        /// parameterless constructor and a private one taking an int, neither attributed, throws
        /// the "Default constructor not founded" error.
        /// </summary>
        public static ConstructorInjectInfo SearchConstructor(Type injectType, Container container)
        {
            ConstructorInfo ctorInfo = null;

            // BindingFlags.Instance excludes static constructors.
            var ctors = injectType.GetConstructors(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
            if (ctors.Length > 1)
            {
                foreach (var ctor in ctors)
                {
                    var atrs = ctor.GetCustomAttributes(typeof(InjectConstructor), true);
                    if (atrs.Length == 0)
                    {
                        continue;
                    }
                    if (ctorInfo != null)
                    {
                        // Two or more attributed constructors are ambiguous and are rejected.
                        throw new RegisterTypeException("Too many inject constructors in " + injectType.Name);
                    }
                    ctorInfo = ctor;
                }
            }
            else if (ctors.Length == 1)
            {
                ctorInfo = ctors[0];
            }
            else
            {
                throw new RegisterTypeException(injectType.Name + " must have constructor");
            }

            if (ctorInfo == null)
            {
                throw new RegisterTypeException("Default constructor not founded " + injectType.Name);
            }

            return new ConstructorInjectInfo(ctorInfo, BuildParams(injectType, container, ctorInfo.GetParameters()));
        }

        /// <summary>
        /// Produces one entry per parameter in declaration order; a parameter without an Inject
        /// attribute resolves by type with a null name. An unregistered type and name pair throws,
        /// and the message names injectType rather than the method.
        /// </summary>
        public static ParameterInjectInfo[] BuildParams(Type injectType, Container container, IEnumerable<ParameterInfo> paramsInfo)
        {
            var paramList = new List<ParameterInjectInfo>();
            foreach (var paramInfo in paramsInfo)
            {
                string mapName = null;
                var injectAtrs = paramInfo.GetCustomAttributes(typeof(Inject), true);
                if (injectAtrs.Length == 1)
                {
                    mapName = ((Inject) injectAtrs[0]).MappedName;
                }
                if (!container.IsRegistered(paramInfo.ParameterType, mapName))
                {
                    throw new InjectException(string.Format("Can't inject in type '{0}', type '{1}' don't registred", injectType.Name, Utility.FormatTypeName(paramInfo.ParameterType, mapName)));
                }

                paramList.Add(new ParameterInjectInfo(paramInfo.ParameterType, mapName));
            }
            return paramList.ToArray();
        }
    }
}
