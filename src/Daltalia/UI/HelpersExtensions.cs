/*
 * Extensions on GameObject and Transform for finding components and interfaces, walking
 * hierarchies and building scene paths. In the overloads with allowInactive, false defers to
 * Unity's own lookups and true searches with inactive objects included. UpdateComponentReference
 * and the path-based GetComponent log errors that name the scene path from GetPathInScene when
 * nothing is found.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.EventSystems;

namespace Daltalia.UI
{
    public static class HelpersExtensions
    {
        /// <summary>
        /// Climbs one level at a time. At each level it checks every child of the parent, go and
        /// its siblings, in order, then moves up; a root is checked only for itself. For A under P
        /// under root R, it checks P's children, then R's children, then R.
        /// </summary>
        public static object GetInterfaceInParent(this GameObject go, Type targetType)
        {
            var targetComponents = new List<Component>();

            while (true)
            {
                if (go.transform.parent == null)
                {
                    go.GetComponents(targetType, targetComponents);
                    if (targetComponents.Count == 0)
                        return null;

                    return targetComponents[0];
                }

                for (int i = 0; i < go.transform.parent.childCount; i++)
                {
                    go.transform.parent.GetChild(i).GetComponents(targetType, targetComponents);
                    if (targetComponents.Count == 0)
                        continue;

                    return targetComponents[0];
                }

                go = go.transform.parent.gameObject;
            }
        }

        public static T GetInterfaceInParent<T>(this GameObject go) where T : class
        {
            return (T)GetInterfaceInParent(go, typeof(T));
        }

        public static string GetPathInScene(this GameObject go)
        {
            if (go.transform.parent == null)
                return go.name;
            // Builds the path recursively, root first: a Leaf under Child under Root gives
            // "Root/Child/Leaf". Names that contain '/' aren't escaped.
            return go.transform.parent.gameObject.GetPathInScene() + '/' + go.name;
        }

        public static T GetInterface<T>(this GameObject go, bool allowInactive) where T : class
        {
            return (T)GetInterface(go, typeof(T), allowInactive);
        }

        public static T GetInterface<T>(this GameObject go) where T : class
        {
            return (T)GetInterface(go, typeof(T), true);
        }

        public static object GetInterface(this GameObject go, Type componentType, bool allowInactive)
        {
            var components = new List<Component>();
            go.GetComponents(componentType, components);

            // All these components sit on go itself. With allowInactive false, the result is the
            // first match if go is active in the hierarchy and null otherwise.
            if (allowInactive)
                return components.Count == 0 ? null : components[0];

            return components.FirstOrDefault(component => component.gameObject.activeInHierarchy);
        }

        /// <summary>
        /// You must know what to do with references - which to type to use and etc
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="componentHome"></param>
        /// <param name="componentReferenceToUpdate"></param>
        public static void UpdateComponentReference<T>(this Component componentHome, ref T componentReferenceToUpdate, string componentName)
            where T : Component
        {
            // A reference that is already set is left alone, so this can run on every
            // initialization.
            if (componentReferenceToUpdate != null)
                return;

            // Searches componentHome and its children, inactive ones included. On a miss it logs
            // an error and leaves the reference null.
            var c = componentHome.GetComponentsInChildren(typeof(T), true);
            T resultComponent = c.Length == 0 ? null : (T)c[0];

            if (resultComponent == null)
            {
                Debug.LogError(string.Format("{0} initialization failed, {1} not setup. Scene path {2}",
                    componentHome.GetType().Name, componentName, componentHome.gameObject.GetPathInScene()));
                return;
            }

            componentReferenceToUpdate = resultComponent;
        }

        public static T GetComponent<T>(this GameObject go, string localTransformPath) where T : Component
        {
            // An empty path means go itself. Otherwise the path is relative to go, such as
            // "clientRoot/mainMenu".
            if (string.IsNullOrEmpty(localTransformPath))
                return go.GetComponent<T>();

            Transform t = go.transform.Find(localTransformPath);
            return t == null ? null : t.gameObject.GetComponent<T>();
        }

        public static T GetComponent<T>(this GameObject go, bool allowInactive, string localTransformPath, bool allowErrorMessages = false) where T : Component
        {
            if(string.IsNullOrEmpty(localTransformPath))
                return GetComponent<T>(go, allowInactive);

            Transform t = go.transform.Find(localTransformPath, allowInactive);
            T component = t == null ? null : GetComponent<T>(t.gameObject, allowInactive);

            // Logs only when allowErrorMessages is set; the result is null either way.
            if(allowErrorMessages && component == null)
                Debug.LogError(string.Format("Can't find component [{0}] insade object [{1}] at localPath [{2}]", typeof(T), go.GetPathInScene(), localTransformPath));

            return component;
        }

        public static Transform Find(this Transform transform, string localPath, bool allowInactive)
        {
            if(!allowInactive)
                return transform.Find(localPath);

            //[local path] = [clientRoot/mainMenu]
            var tokens = localPath.Split('/');

            Transform last = null;
            foreach (string t in tokens)
            {
                last = null;
                foreach (Transform child in transform)
                {
                    if (child.name != t)
                        continue;

                    last = child;
                    break;
                }

                if(last == null)
                    return null;

                transform = last;
            }
            

            return last;
        }

        public static T GetComponent<T>(this GameObject go, bool allowInactive) where T : Component
        {
            if (!allowInactive)
                return go.GetComponent<T>();

            // Collects the components of go and its descendants, inactive ones included, and keeps
            // only those on go itself.
            var components = new List<T>();
            go.GetComponentsInChildren(true, components);

            foreach (T c in components)
            {
                if (c.gameObject != go)
                    continue;

                return c;
            }

            return null;
        }

        public static T GetComponentInChildren<T>(this GameObject go, bool allowInactive) where T : Component
        {
            if (!allowInactive)
                return go.GetComponentInChildren<T>();

            // Includes inactive children and go itself, and returns the first component found.
            var components = go.GetComponentsInChildren<T>(true);
            return components.Length < 1 ? null : components[0];
        }

        public static bool IsHasParent(this GameObject go, GameObject parent)
        {
            // Starts at go itself, so an object counts as its own parent. Returns true if parent
            // is go or any of its ancestors.
            for (Transform t = go.transform; t != null; t = t.parent)
            {
                if (t == parent.transform)
                    return true;
            }

            return false;
        }
    }
}
