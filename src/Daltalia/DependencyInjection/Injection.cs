/*
 * Caches the reflected injection plan for one concrete type and applies it to instances. Setup
 * runs InitConstructor or InitFactory, both of which call Init to scan fields and attributed
 * methods once; CreateInstance then resolves constructor or factory parameters through a
 * BuildContext. Inject runs OverrideInject methods, then fills fields, properties and InjectMethod
 * methods, while AfterInject methods run separately via CallOnInjectMetods, so the caller decides
 * when. Each resolution that yields null throws ResolveException, and log nodes are closed in
 * finally blocks so they stay balanced when a step throws.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace Daltalia.DependencyInjection
{
    public class Injection
    {
        public readonly Type InjectType;
        InjectionReflectionHelper.FieldInjectInfo[] fields;
        InjectionReflectionHelper.PropertyInjectInfo[] properties;
        InjectionReflectionHelper.MethodInjectInfo[] methods;
        /// <summary>
        /// Methods marked OverrideInject, each taking a single InjectContext; they run before any
        /// other injection step.
        /// </summary>
        MethodInfo[] injectOverridesMethods;
        /// <summary>
        /// Parameterless methods marked AfterInject, run only through CallOnInjectMetods.
        /// </summary>
        MethodInfo[] onInjectMethods;
        /// <summary>
        /// Either a constructor or a factory delegate with its parameter list; null until
        /// InitConstructor or InitFactory runs.
        /// </summary>
        InjectionReflectionHelper.ConstructorInjectInfo constructor;

        public Injection(Type type)
        {
            InjectType = type;
        }

        /// <summary>
        /// An exact type match is required, so an instance of a subclass of InjectType is rejected.
        /// Override methods run first because they receive the context and can add overrides that
        /// the field, property and method steps below then see.
        /// </summary>
        public object Inject(ref object obj, BuildContext context)
        {
            if (obj.GetType() != InjectType)
            {
                throw new InjectException(string.Format("Unexpected object type '{0}', {1} expected", obj.GetType().Name, InjectType.Name));
            }

            foreach (var injectOverrideMethod in injectOverridesMethods)
            {
                if(context.Log)
                {
                    context.Log.BeginNode("InjectOverrideCall", "metod", injectOverrideMethod);
                }
                try
                {
                    // Reflection invocation wraps exceptions thrown by the method in
                    // TargetInvocationException.
                    injectOverrideMethod.Invoke(obj, new object[]{context});
                }
                finally
                {
                    if (context.Log)
                    {
                        context.Log.EndNode();
                    }
                }
            }

            InjectFields(ref obj, context);
            InjectProperties(ref obj, context);
            InjectMethods(ref obj, context);

            return obj;
        }

        /// <summary>
        /// Runs the parameterless AfterInject methods collected by InitMethods in discovery order,
        /// most-derived type first.
        /// </summary>
        public void CallOnInjectMetods(ref object obj, BuildContext context)
        {            
            foreach (var onInjectMethod in onInjectMethods)
            {
                if(context.Log)
                {
                    context.Log.BeginNode("CallOnInjectMetod", "metod", onInjectMethod);
                }
                try
                {
                    onInjectMethod.Invoke(obj, null);
                }
                finally
                {
                    if (context.Log)
                    {
                        context.Log.EndNode();
                    }
                }
            }
        }

        /// <summary>
        /// Skips the search when a constructor is already set, for example by InitFactory, so a
        /// factory registration is not overwritten.
        /// </summary>
        public void InitConstructor(Container container)
        {
            if (constructor != null)
            {
                return;
            }
            constructor = InjectionReflectionHelper.SearchConstructor(InjectType, container);
            Init(container);
        }

        /// <summary>
        /// Always replaces any constructor with the factory delegate. Its parameters are checked
        /// against the container through BuildParams, just like constructor parameters.
        /// </summary>
        public void InitFactory(Container container, Delegate factory)
        {
            constructor = new InjectionReflectionHelper.ConstructorInjectInfo(factory, InjectionReflectionHelper.BuildParams(InjectType, container, factory.Method.GetParameters()));
            Init(container);
        }

        /// <summary>
        /// Returns null when neither InitConstructor nor InitFactory has run; otherwise every
        /// parameter must resolve to non-null.
        /// </summary>
        public object CreateInstance(BuildContext context)
        {
            if (constructor == null)
                return null;
            var paramsValue = ResolveParams(context, constructor.ParamsInfo);
            return constructor.CreateInstance(paramsValue);
        }

        /// <summary>
        /// fields doubles as the initialized flag, so a second Init call, such as InitFactory after
        /// InitConstructor, does not rescan.
        /// </summary>
        public void Init(Container container)
        {
            if (fields != null)
            {
                return;
            }
            properties = new InjectionReflectionHelper.PropertyInjectInfo[0];
            fields = InjectionReflectionHelper.SearchFields(InjectType, container).ToArray();
            InitMethods(container);
        }

        /// <summary>
        /// Lazy: yields constructor parameters, then fields, properties and method parameters, and
        /// the same type and name pair can appear more than once.
        /// </summary>
        public IEnumerable<TypeDependency> CollectDependences()
        {
            if(constructor != null)
            {
                foreach (var parapItem in constructor.ParamsInfo)
                {
                    yield return new TypeDependency(parapItem.Type, parapItem.MappedName);
                }
            }
            if(fields != null)
            {
                foreach (var field in fields)
                {
                    yield return new TypeDependency(field.Type, field.MappedName);
                }
            }
            if(properties != null)
            {
                foreach (var property in properties)
                {
                    yield return new TypeDependency(property.Type, property.MappedName);
                }
            }
            if(methods != null)
            {
                foreach (var method in methods)
                {
                    foreach (var parapItem in method.ParamsInfo)
                    {
                        yield return new TypeDependency(parapItem.Type, parapItem.MappedName);
                    }
                }
            }
        }

        /// <summary>
        /// Walks from InjectType up the base chain because GetMethods on a derived type does not
        /// return private methods of base types; the DeclaringType check then keeps each method
        /// once, at the level that declares it. A method carrying several of the attributes is
        /// added to each matching list, and all three kinds must be non-public.
        /// </summary>
        private void InitMethods(Container container)
        {
            var methodsToInjectList = new List<InjectionReflectionHelper.MethodInjectInfo>();
            var methodsToPostInjectList = new List<MethodInfo>();
            var methodsToOverrideList = new List<MethodInfo>();
            for (Type baseType = InjectType;  baseType!=null; baseType=baseType.BaseType)
            {
                foreach (var method in baseType.GetMethods(BindingFlags.FlattenHierarchy | BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic))
                {
                    if (method.DeclaringType != baseType)
                        continue;
                    // Methods marked InjectMethod have their parameters validated against the
                    // container now, so an unregistered parameter type fails at scan time rather
                    // than at injection.
                    if (method.GetCustomAttributes(typeof (InjectMethod), true).Length > 0)
                    {
                        InjectionReflectionHelper.CheckPublic(method);
                        methodsToInjectList.Add(new InjectionReflectionHelper.MethodInjectInfo(method, InjectionReflectionHelper.BuildParams(InjectType, container, method.GetParameters())));
                    }
                    if (method.GetCustomAttributes(typeof(AfterInject), true).Length > 0)
                    {
                        InjectionReflectionHelper.CheckPublic(method);
                        var InjectMethodParams = method.GetParameters();
                        if (InjectMethodParams.Length != 0)
                        {
                            throw new InjectException(string.Format("Method '{0}' in {1}, must don't has parametrs/", method.Name, InjectType.Name));
                        }
                        methodsToPostInjectList.Add(method);
                    }
                    if (method.GetCustomAttributes(typeof(OverrideInject), true).Length > 0)
                    {

                        InjectionReflectionHelper.CheckPublic(method);
                        var overrideMethodParams = method.GetParameters();
                        // The parameter type must be exactly InjectContext; a parameter typed as
                        // BuildContext or any other type is rejected.
                        if (overrideMethodParams.Length != 1 || overrideMethodParams[0].ParameterType != typeof (InjectContext))
                        {
                            throw new InjectException(string.Format("Params missmatch in method '{0}' in {1}, it must have one parametr of type InjectContext", method.Name, InjectType.Name));
                        }
                        methodsToOverrideList.Add(method);
                    }
                }
            }

            // The arrays are assigned only after the whole scan succeeds, so a validation
            // exception leaves the previous arrays untouched.
            injectOverridesMethods = methodsToOverrideList.ToArray();
            onInjectMethods = methodsToPostInjectList.ToArray();
            methods = methodsToInjectList.ToArray();
        }

        private void InjectFields(ref object obj, BuildContext context)
        {
            foreach (var fieldInfo in fields)
            {
                if (context.Log)
                {
                    context.Log.BeginNode("InjectField",
                        "name", fieldInfo.FieldInfo.Name,
                        "type", fieldInfo.Type,
                        "typeTag", fieldInfo.MappedName
                        );
                }

                try
                {
                    // A null from context.Resolve is treated as failure, so a field can never be
                    // injected with null.
                    var objToInject = context.Resolve(fieldInfo.Type, fieldInfo.MappedName);
                    if (objToInject == null)
                    {
                        throw new ResolveException(string.Format("Can't resolve type {0} while injecting in type {1}", Utility.FormatTypeName(fieldInfo.Type, fieldInfo.MappedName), InjectType.Name));
                    }
                    // FieldInfo.SetValue works on non-public fields, which SearchFields requires
                    // them to be.
                    fieldInfo.FieldInfo.SetValue(obj, objToInject);
                }
                finally
                {
                    if (context.Log)
                    {
                        context.Log.EndNode();
                    }
                }
            }
        }

        private void InjectProperties(ref object obj, BuildContext context)
        {
            foreach(var propertyInfo in properties)
            {
                if(context.Log)
                {
                    context.Log.BeginNode("InjectProperty",
                        "metod", propertyInfo.Setter.Name,
                        "type", propertyInfo.Type,
                        "typeTag", propertyInfo.MappedName
                        );
                }

                try
                {
                    var objToInject = context.Resolve(propertyInfo.Type, propertyInfo.MappedName);
                    if (objToInject == null)
                    {
                        throw new ResolveException(string.Format("Can't resolve type {0} while injecting in type {1}", Utility.FormatTypeName(propertyInfo.Type, propertyInfo.MappedName), InjectType.Name));
                    }
                    propertyInfo.Setter.Invoke(obj, new[] {objToInject});
                }
                finally
                {
                    if (context.Log)
                    {
                        context.Log.EndNode();
                    }
                }
            }
        }

        /// <summary>
        /// Resolves parameters in declaration order into an array matching the ParamsInfo indices,
        /// and stops at the first null.
        /// </summary>
        private object[] ResolveParams(BuildContext context, InjectionReflectionHelper.ParameterInjectInfo[] paramsToResolve)
        {
            var val = new object[paramsToResolve.Length];
            for (var i = 0; i < val.Length; i++)
            {
                var paramsItem = paramsToResolve[i];
                val[i] = context.Resolve(paramsItem.Type, paramsItem.MappedName);
                if (val[i] == null)
                {
                    throw new ResolveException(string.Format("Can't resolve type {0} while injecting in type {1}", Utility.FormatTypeName(paramsItem.Type, paramsItem.MappedName), InjectType.Name));
                }
            }
            return val;
        }

        /// <summary>
        /// All method parameters are resolved before the call, so a parameter that fails to resolve
        /// leaves the method uninvoked.
        /// </summary>
        private void InjectMethods(ref object obj, BuildContext context)
        {
            foreach(var methodData in methods)
            {
                if(context.Log)
                {
                    context.Log.BeginNode("InjectMethod",
                        "metod", methodData.Method.Name
                        );
                }

                try
                {
                    var val = ResolveParams(context, methodData.ParamsInfo);
                    methodData.Method.Invoke(obj, val);
                }
                finally
                {
                    if (context.Log)
                    {
                        context.Log.EndNode();
                    }
                }
            }
        }
    }
}
