/*
 * Resolves dependencies during one build by checking, in order, the overrides added to this
 * context, then the parent context chain, then the container. Overrides are appended through
 * AddOverrides or the Add extension helpers. Release raises OnRelease so that subscribers, such as
 * hierarchical lifetimes, can drop cached objects. Logging goes to the container's log.
 */
using System;
using System.Collections.Generic;

namespace Daltalia.DependencyInjection
{
    public interface BuildContext
    {
        object Resolve(Type type, string name);
        BuildContext Parent { get; }
        AdvancedLog Log { get; }
        event Action OnRelease;
    }

    public class BuildContextImpl : BuildContext, InjectContext
    {
        private readonly BuildContext parent;
        private readonly Container container;
        private readonly List<ContextOverride> overrides = new List<ContextOverride>();

        public BuildContextImpl(BuildContext parent, Container container)
        {
            this.parent = parent;
            this.container = container;
        }

        public event Action OnRelease;

        /// <summary>
        /// The first override that returns non-null wins, in insertion order. If none matches, the
        /// parent is asked before the container, so an override on any ancestor context shadows the
        /// container's registration.
        /// </summary>
        public object Resolve(Type type, string name)
        {
            foreach(var contextOverride in overrides)
            {
                var obj = contextOverride.Resolve(this, type, name);
                if(obj != null)
                {
                    if (Log)
                    {
                        Log.Node("GetFromContext", "type", type, "tag", name, "obj", obj);
                    }
                    return obj;
                }
            }

            if(parent != null)
            {
                return parent.Resolve(type, name);
            }
            
            // Only a root context reaches the container, and it passes no overrides because its
            // own were already tried above.
            return container.Resolve(type, name, null);
        }

        public void AddOverrides(IEnumerable<ContextOverride> overrides)
        {
            if(overrides == null)
            {
                return;
            }

            if(Log)
            {
                foreach (var item in overrides)
                {
                    item.Log(Log);
                }                
            }

            // Overrides are appended, not replaced, so earlier overrides keep priority in Resolve
            // over later ones for the same type and name.
            this.overrides.AddRange(overrides);
        }

        public void Release()
        {
            if(OnRelease != null)
            {
                OnRelease();
            }            
        }

        public AdvancedLog Log
        {
            get
            {
                return container.Log;
            }
        }

        public BuildContext Parent
        {
            get
            {
                return parent;
            }
        }

        public Container Container
        {
            get
            {
                return container;
            }
        }
    }

    public static class InjectContextExtensions
    {
        public static void Add(this InjectContext context,  ContextOverride contextOverride)
        {
            context.AddOverrides(new[] {contextOverride});
        }

        /// <summary>
        /// Registers under the object's runtime type, so a value meant to satisfy an interface
        /// dependency needs the overload that takes an explicit type. A null obj throws on GetType.
        /// </summary>
        public static void Add(this InjectContext context, object obj)
        {
            context.Add(new DependecyOverride(obj.GetType(), obj));
        }

        public static void Add(this InjectContext context, object obj, Type type)
        {
            context.Add(new DependecyOverride(type, obj));
        }

        public static void Add(this InjectContext context, object obj, Type type, string name)
        {
            context.Add(new DependecyOverride(type, name, obj));
        }
    }
}
