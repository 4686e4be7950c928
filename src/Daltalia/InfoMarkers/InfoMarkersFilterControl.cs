/*
 * Binds one Toggle to one type in the manager's type filter. Turning it on or off adds or removes
 * filterType, and any change to the type filter sets the toggle to whether filterType is included.
 * eventsLocker stops the two directions from triggering each other.
 */
using UnityEngine;
using Daltalia.DependencyInjection;
using UnityEngine.UI;
using System.Collections.Generic;
using System.Linq;

namespace Daltalia.InfoMarkers
{
    public class InfoMarkersFilterControl : MonoBehaviourInject
    {
        public string filterType;

        [Inject]
        readonly InfoMarkersManager infoMarkersManager;

        Toggle toggle;
        int eventsLocker = 0;

        void OnEnable()
        {
            toggle = GetComponent<Toggle>();
            toggle.onValueChanged.AddListener(OnValueChanged);
            infoMarkersManager.OnTypeFilterChanged += OnTypeFilterChanged;

            // Passing null syncs the toggle with the current filter on every enable.
            OnTypeFilterChanged(null);
        }

        void OnDisable()
        {
            infoMarkersManager.OnTypeFilterChanged -= OnTypeFilterChanged;

            if (toggle != null)
            {
                toggle.onValueChanged.RemoveListener(OnValueChanged);
            }

        }

        void OnTypeFilterChanged(InfoMarkersManagerImpl manager)
        {
            if (eventsLocker > 0)
                return;

            // Setting isOn below raises onValueChanged, which reaches OnValueChanged while the
            // counter is 1 and returns at once.
            eventsLocker++;

            try
            {
                if (toggle != null)
                {
                    List<string> typeFilter = infoMarkersManager.TypeFilter.ToList();
                    toggle.isOn = typeFilter.Contains(filterType);
                }
            }
            finally
            {
                eventsLocker--;
            }
        }

        void OnValueChanged(bool val)
        {
            if (eventsLocker > 0)
                return;

            // Assigning TypeFilter raises OnTypeFilterChanged back into this control, where the
            // counter makes it return; other filter controls still update.
            eventsLocker++;

            try
            {
                List<string> typeFilter = infoMarkersManager.TypeFilter.ToList();
                if (typeFilter.Contains(filterType))
                {
                    typeFilter.Remove(filterType);
                }
                else
                {
                    typeFilter.Add(filterType);
                }

                infoMarkersManager.TypeFilter = typeFilter;
            }
            finally
            {
                eventsLocker--;
            }
        }
    }
}
