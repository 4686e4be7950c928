/*
 * Shared set-up for the uScript graph tests: the constructor resets the engine and lifetime
 * control, creates a root context and registers the uScript integration module on its container
 * before any test body runs. Helpers resolve services from that container, build cameras and
 * components, configure components before they wake, and hand single touches to a node's touch
 * action looked up by name.
 */
using System;
using System.Reflection;
using Daltalia.ActionsSystem;
using Daltalia.ApplicationStates;
using Daltalia.Cameras;
using Daltalia.DependencyInjection;
using UnityEngine;

namespace Game.Tests.UScript
{
    /// <summary>
    /// Forwards each frame's Update to the assigned container, passing itself; Container has to be
    /// set before the first frame runs.
    /// </summary>
    public class ContainerFrames : MonoBehaviour
    {
        public UnityContainer Container;

        void Update() { Container.Update(this); }
    }

    public abstract class UScriptFixture : IDisposable
    {
        protected UScriptFixture()
        {
            EngineHost.Reset();
            LifetimeExternalControll.Reset();
            new GameObject("root").AddComponent<RootContext>();
            InjectInto(RootContext.GetContainer());
        }

        // Other tests' containers ran the integration module too; injection goes to the program's one container.
        protected static void InjectInto(Container container)
        {
            // Clears each injector's private static InjectEvent by reflection, so handlers added
            // for an earlier container are dropped before the module registers its own on this
            // one.
            foreach (var type in new[] { typeof(uScriptLogicInject), typeof(uScriptEventInject) })
                type.GetField("InjectEvent", BindingFlags.Static | BindingFlags.NonPublic).SetValue(null, null);
            new uScriptDependencyInjectionIntegrationModule().RegisterTypes(container);
        }

        public virtual void Dispose()
        {
            EngineHost.Reset();
        }

        protected static T Resolve<T>() { return (T)RootContext.GetContainer().Resolve(typeof(T)); }

        protected static ApplicationFSM Fsm { get { return Resolve<ApplicationFSM>(); } }

        protected static CameraManager Cameras { get { return Resolve<CameraManager>(); } }

        /// <summary>
        /// The camera component goes on an inactive root that already has its position and a child
        /// holding the Unity Camera, so the child exists when the component wakes on activation.
        /// </summary>
        protected static T MakeCamera<T>(string name, Vector3 position) where T : UnityCamera
        {
            var root = new GameObject(name);
            root.SetActive(false);
            root.transform.position = position;
            var child = new GameObject("Camera");
            child.transform.SetParent(root.transform, false);
            child.AddComponent<Camera>();
            var camera = root.AddComponent<T>();
            root.SetActive(true);
            return camera;
        }

        protected static T Make<T>(string name, Transform parent = null) where T : Component
        {
            var go = new GameObject(name);
            if (parent != null)
                go.transform.SetParent(parent, false);
            return go.AddComponent<T>();
        }

        protected static T Host<T>(string name, Action<T> configure) where T : Component
        {
            return Host(new GameObject(name), configure);
        }

        // The component is set up (configure) before it wakes, as a scene's objects are.
        protected static T Host<T>(GameObject go, Action<T> configure) where T : Component
        {
            // The object's earlier active state is restored at the end, so an object passed in
            // inactive stays inactive.
            var active = go.activeSelf;
            go.SetActive(false);
            var component = go.AddComponent<T>();
            configure(component);
            go.SetActive(active);
            return component;
        }

        // What the raw-touch binding hands the touch nodes: the OnToucheEvent action with one touch.
        protected static void Touch(Type node, int finger, Vector2 position, Daltalia.Input.Touches.Phase phase)
        {
            Resolve<ActionsManager>().FindAction(node, "OnToucheEvent")
                .Invoke(new Daltalia.Input.Touches.Touch(finger, position, Vector2.zero, 0f, 1, phase));
        }
    }
}
