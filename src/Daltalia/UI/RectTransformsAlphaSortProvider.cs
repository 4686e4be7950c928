/*
 * Customization provider that sorts rect transforms alphabetically by GameObject name. It sorts a
 * new list and leaves the source sequence as it was. List.Sort is not stable, so equal names may
 * reorder.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.EventSystems;

namespace Daltalia.UI {
    public class RectTransformsAlphaSortProvider : CustomizationProviderImplementation, RectTransformsSortProvider {
        public IEnumerable<RectTransform> SortTransforms(IEnumerable<RectTransform> source) {
            var list = source.ToList();
            list.Sort(RectTransformAlphaSortComparer.Instance);
            return list;
        }
    }
}
