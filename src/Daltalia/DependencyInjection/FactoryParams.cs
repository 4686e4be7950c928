/*
 * Turns the public fields of a FactoryParams<T> subclass into dependency overrides, so factory
 * arguments can be passed as one object. Each field yields one override typed by its declared
 * type, named by its InjectName attribute if present, and carrying the field's current value.
 */
using System;
using System.Reflection;

namespace Daltalia.DependencyInjection
{
    public interface FactoryParams
    {
        Type CreateObjectType();
        ContextOverride[] GetOverrides();
    }

    public class FactoryParams<T> : FactoryParams
        where T : class
    {
        public Type CreateObjectType()
        {
            return typeof(T);
        }

        public ContextOverride[] GetOverrides()
        {
            var fieldInfos = GetType().GetFields();
            var overrides = new ContextOverride[fieldInfos.Length];
            for(var i=0; i<fieldInfos.Length; ++i)
            {
                var field = fieldInfos[i];

                var namesAtrs = field.GetCustomAttributes(typeof (InjectName), true);
                var mappedName = namesAtrs.Length > 0 ? ((InjectName)namesAtrs[0]).MappedName : null;
                overrides[i] = new DependecyOverride(field.FieldType, mappedName, field.GetValue(this));
            }
            return overrides;
        }
    }
}
