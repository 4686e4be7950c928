/*
 * Builds typed Func delegates that resolve objects from a container on each call. CreateDelegate
 * checks the delegate shape, creates a ResolveProxy closed over the Func's return type, picks a
 * proxy method from the Func's parameter types and binds the delegate to that proxy instance. The
 * proxy keeps the container and the name given at creation; methods that take a name argument use
 * that argument instead.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace Daltalia.DependencyInjection
{
    public class Factory
    {
        /// <summary>
        /// Holds the container and default name for one delegate. CreateDelegate looks up its
        /// method names by string, so renaming a method requires changing the matching string
        /// there.
        /// </summary>
        internal class ResolveProxy<T> where T : class
        {
            private readonly Container container;
            private readonly string name;

            public ResolveProxy(Container container, string name)
            {
                this.container = container;
                this.name = name;
            }

            public T Resolve()
            {                
                return container.Resolve<T>(name);
            }

            public T ResolveWithName(string name)
            {
                return container.Resolve<T>(name);
            }

            public T ResolveWithNameAndOverrides(string name, IEnumerable<ContextOverride> overrides)
            {
                return (T)container.Resolve(typeof(T), name, overrides);
            }

            public T ResolveWithOverrides(IEnumerable<ContextOverride> overrides)
            {
                return (T)container.Resolve(typeof(T), name, overrides);
            }

            public T ResolveWithFactoryParams(FactoryParams<T> factoryParams)
            {
                return (T)container.Resolve(typeof(T), name, factoryParams.GetOverrides());
            }

            public T ResolveWithNameAndFactoryParams(string name, FactoryParams<T> factoryParams)
            {
                return (T)container.Resolve(typeof(T), name, factoryParams.GetOverrides());
            }

            /// <summary>
            /// The explicit overrides come first in the merged list, followed by the factory
            /// parameters' overrides.
            /// </summary>
            public T ResolveWithNameAndOverridesAndFactoryParams(string name, IEnumerable<ContextOverride> overrides, FactoryParams<T> factoryParams)
            {
                var overridesList = new List<ContextOverride>(overrides);
                overridesList.AddRange(factoryParams.GetOverrides());
                return (T)container.Resolve(typeof(T), name, overridesList);
            }
        }

        /// <summary>
        /// Accepts only Func with one to four type arguments, the last being the return type. Other
        /// delegates and non-generic types return false.
        /// </summary>
        public static bool CheckDelegate(Type type)
        {
            var definition = type.IsGenericType ? type.GetGenericTypeDefinition() : null;
            return definition != null  && (
            definition == typeof(Func<>) || 
            definition == typeof(Func<,>) ||
            definition == typeof(Func<,,>) ||
            definition == typeof(Func<,,,>)
            );
        }

        /// <summary>
        /// Throws ResolveException for unsupported delegate types or parameter combinations rather
        /// than returning null.
        /// </summary>
        public static Delegate CreateDelegate(Container container, Type type, string name)
        {
            if (!CheckDelegate(type))
            {
                throw new ResolveException("Wrong delegate type");
            }
            

            var typeArgs = type.GetGenericArguments();
            // The Invoke return type is the Func's last type argument, which is the type to
            // resolve.
            var resolveType = type.GetMethod("Invoke").ReturnType;

            var delegateInstanceType = typeof(ResolveProxy<>).MakeGenericType(resolveType);

            var delegateInstance = Activator.CreateInstance(delegateInstanceType, container, name);

            string resolveFuncName = null;

            // typeArgs includes the return type, so case 1 is Func<T> with no parameters. For
            // example, Func<string, IFoo> has two type arguments with string first, which selects
            // ResolveWithName on ResolveProxy<IFoo>.
            switch(typeArgs.Length)
            {
                case 1:
                    resolveFuncName = "Resolve";
                break;
                case 2:
                    if (typeArgs[0] == typeof(string))
                    {
                        resolveFuncName = "ResolveWithName";
                    }
                    else if (typeArgs[0] == typeof(IEnumerable<ContextOverride>))
                    {
                        resolveFuncName = "ResolveWithOverrides";
                    }
                    else if (typeof(FactoryParams).IsAssignableFrom(typeArgs[0]))
                    {
                        resolveFuncName = "ResolveWithFactoryParams";
                    }
                    break;
                case 3:
                    if (typeArgs[0] == typeof(string))
                    {
                        if (typeArgs[1] == typeof(IEnumerable<ContextOverride>))
                        {
                            resolveFuncName = "ResolveWithNameAndOverrides";
                        }
                        else if (typeof(FactoryParams).IsAssignableFrom(typeArgs[1]))
                        {
                            resolveFuncName = "ResolveWithNameAndFactoryParams";
                        }
                    }
                    break;
                case 4:
                    if (typeArgs[0] == typeof(string) && typeArgs[1] == typeof(IEnumerable<ContextOverride>) && typeof(FactoryParams).IsAssignableFrom(typeArgs[2]))
                    {
                        resolveFuncName = "ResolveWithNameAndOverridesAndFactoryParams";
                    }
                    break;
            }

            if (resolveFuncName == null)
            {
                // Joins the type argument names, each with a leading space: Func<Int32, IFoo>
                // gives " Int32 IFoo".
                var argNames = new string(typeArgs.SelectMany(i=>(" "+i.Name).ToCharArray()).ToArray());
                throw new ResolveException(string.Format("Params of Func<{0} > delegate not supported )", argNames));
            }

            var method = delegateInstanceType.GetMethod(resolveFuncName);

            // Binds the proxy instance as the delegate target, so each invocation calls the chosen
            // method on that proxy.
            return Delegate.CreateDelegate(type, delegateInstance, method);
        }
    }
}
