/*
 * Settings that can be interpolated: ApplyLerpToThis overwrites this object with a blend of two
 * others at a normalized time, after the generic base checks that all three share one runtime
 * type.
 */
using UnityEngine;
using System;

namespace Daltalia.UI.RelativeToCamera
{
    public abstract class CameraDependentSettings
    {
        public abstract void ApplyLerpToThis(CameraDependentSettings from, CameraDependentSettings to, float normalizedTime);
    }

    public abstract class CameraDependentSettingsBase<T> : CameraDependentSettings where T : CameraDependentSettingsBase<T>
    {
        public override void ApplyLerpToThis(CameraDependentSettings from, CameraDependentSettings to, float normalizedTime)
        {
            // An exact type match is required, so a subclass of T does not pass.
            if (from.GetType() != to.GetType() || from.GetType() != this.GetType())
            {
                throw new ArgumentException("Types missmatch");
            }

            ApplyLerpToThisImpl((T)from, (T)to, normalizedTime);
        }

        protected abstract void ApplyLerpToThisImpl(T from, T to, float normalizedTime);
    }
}
