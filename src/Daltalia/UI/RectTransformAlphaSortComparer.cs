/*
 * Orders RectTransforms by GameObject name using culture-sensitive string.Compare. The single
 * Instance is shared by all callers.
 */
using System.Collections.Generic;
using UnityEngine;

namespace Daltalia.UI {
    public class RectTransformAlphaSortComparer : IComparer<RectTransform> {
        public static readonly RectTransformAlphaSortComparer Instance = new RectTransformAlphaSortComparer();
        public int Compare(RectTransform x, RectTransform y) {
            return string.Compare(x.gameObject.name, y.gameObject.name);
        }
    }
}
