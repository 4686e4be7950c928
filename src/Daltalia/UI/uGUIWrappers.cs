/*
 * Caches wrapper objects per uGUI control. Get first looks for a wrapper of type T among those
 * already made for the control. Otherwise it asks the injected factory for one, keyed by the
 * control's full type name, with the control supplied as a MonoBehaviour override tagged
 * WrapperTag. The new wrapper is then added to the control's list. The module registers this class
 * with a LifetimeSingleton lifetime.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Daltalia.DependencyInjection;

namespace Daltalia.UI
{
    public class uGUIWrappers
    {
        public const string WrapperTag = "for_wrapper";

        [Inject]
        readonly System.Func<string, IEnumerable<ContextOverride>, uGUIControlWrapper> wrappersFactory;

        readonly Dictionary<MonoBehaviour, List<uGUIControlWrapper>> controlToWrappersMap = 
            new Dictionary<MonoBehaviour, List<uGUIControlWrapper>>();

        /// <summary>
        /// Returns specified wrapper (or null).
        /// </summary>
        /// <param name="uGUIControl"></param>
        public T Get<T>(MonoBehaviour uGUIControl) where T: class, uGUIControlWrapper
        {
            uGUIControlWrapper wrapper = null;
            List<uGUIControlWrapper> wrappersList = null;
            // The map is keyed by control reference, and entries are never removed here.
            if (controlToWrappersMap.TryGetValue(uGUIControl, out wrappersList))
            {
                wrapper = wrappersList.FirstOrDefault(item => item as T != null);
            }
            if (wrapper == null)
            {
                wrapper = wrappersFactory(
                    uGUIControl.GetType().FullName,
                    new[] { new DowncastingOverride(typeof(MonoBehaviour), WrapperTag, uGUIControl) }
                );
                if (wrappersList != null)
                {
                    wrappersList.Add(wrapper);
                }
                else
                {
                    controlToWrappersMap.Add(uGUIControl, new List<uGUIControlWrapper> { wrapper });
                }
            }
            // When the factory result is not a T, null is returned, but that wrapper stays in the
            // list and a later call makes another.
            return wrapper as T;
        }
    }

    public class uGUIWrappersModule : Module
    {
        public override void RegisterTypes(Container container)
        {
            container.DeclareType<uGUIControlWrapper>();

            container.RegisterType<uGUIWrappers>(new LifetimeSingleton());
        }
    }
}
