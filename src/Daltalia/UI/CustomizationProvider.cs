/*
 * Declares a two-way link: providers attach and detach targets, and targets hear when a provider
 * is destroyed or changes activity. One provider kind also reorders RectTransforms.
 */
using System.Collections.Generic;
using UnityEngine;

namespace Daltalia.UI {
    public interface CustomizationProvider {
        void AttachTarget(CustomizationTarget target);
        void DeattachTarget(CustomizationTarget target);
    }

    public interface CustomizationTarget {
        void ProviderOnDestroy(CustomizationProvider provider);
        void ProviderOnChangeActivity(CustomizationProvider provider, bool isActive);
    }

    public interface RectTransformsSortProvider : CustomizationProvider {
        IEnumerable<RectTransform> SortTransforms(IEnumerable<RectTransform> source);
    }
}
