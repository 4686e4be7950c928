/*
 * Reports its own lifecycle to attached CustomizationTarget objects. Enabling and disabling call
 * ProviderOnChangeActivity with the new state, and destruction calls ProviderOnDestroy.
 * ProviderActive mirrors the component's enabled flag. Each loop walks a copy of the list, so a
 * target may detach itself during its callback.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.EventSystems;

namespace Daltalia.UI {
    public class CustomizationProviderImplementation : UIBehaviour, CustomizationProvider {
        public bool ProviderActive {get { return enabled; }}

        private List<CustomizationTarget> targets = new List<CustomizationTarget>();

        public void AttachTarget(CustomizationTarget target) {
            // Duplicates are kept. A target attached twice is notified twice, and one detach
            // removes a single entry.
            targets.Add(target);
        }

        public void DeattachTarget(CustomizationTarget target) {
            targets.Remove(target);
        }

        protected override void OnDestroy() {
            base.OnDestroy();
            foreach(var target in targets.ToArray()) {
                target.ProviderOnDestroy(this);
            }
        }

        protected override void OnEnable() {
            base.OnEnable();
            foreach(var target in targets.ToArray()) {
                target.ProviderOnChangeActivity(this, true);
            }
        }

        protected override void OnDisable() {
            foreach(var target in targets.ToArray()) {
                target.ProviderOnChangeActivity(this, false);
            }
            base.OnDisable();
        }
    }
}
