using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace Daltalia.UI
{
    public static class Helpers
    {
        /// <summary>
        /// helper extension methods for cast list items to any interface imlemented in this items
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="source"></param>
        /// <returns></returns>
        public static IEnumerable<T> CastToItemInterface<T>(this IEnumerable<RectTransform> source) where T : class
        {
            return source
                .Select(rectTransform => rectTransform.gameObject.GetInterface<T>())
                .Where(impl => impl != null)
                .ToList();
        }


        /// <summary>
        /// helper extension methods for cast list items to rect transforms
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="source"></param>
        /// <returns></returns>
        public static IEnumerable<RectTransform> CastToRectTransforms<T>(this IEnumerable<T> source) where T : class
        {
            var list = new List<RectTransform>();

            foreach(var item in source)
            {
                var component = item as Component;
                if (component == null)
                {
                    continue;
                }

                var rect = component.gameObject.GetComponent<RectTransform>();
                if (rect == null)
                {
                    continue;
                }

                list.Add(rect);
            }
            return list;
        }
    }
}
