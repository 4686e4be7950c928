/*
 * Defines the element and manager contracts and a manager that drives registered elements once per
 * update. The manager hooks its ProcessUpdate into the injected update manager when elements are
 * present and unhooks it when the set empties. On each tick it takes the active camera's Unity
 * Camera, falling back to Camera.main, finds the first settings component under that camera whose
 * settings are a TSettings, and passes camera and settings to every element.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using Daltalia.Cameras;
using Daltalia.DependencyInjection;

namespace Daltalia.UI.RelativeToCamera
{
    public interface Element
    {
        Type CameraDependentSettingsType { get; }
        void ProcessUpdate(Camera cam, CameraDependentSettings settings);
    }

    public interface ElementsManager<TElement> where TElement : Element
    {
        void RegisterElement(TElement element);
        void UnregisterElement(TElement element);
    }

    public class ElementsManagerBase<TElement,TSettings> : ElementsManager<TElement>
        where TElement : Element
        where TSettings : CameraDependentSettings
    {
        [Inject]
        private readonly UpdateManager updateManager;
        [Inject]
        private readonly CameraManager cameraManager;

        private HashSet<TElement> elements = new HashSet<TElement>();

        public void RegisterElement(TElement element)
        {
            elements.Add(element);
            if (elements.Count == 1)
            {
                // Subscribes whenever the set holds exactly one element after the add.
                updateManager.UpdateAdd(ProcessUpdate);
            }
        }

        public void UnregisterElement(TElement element)
        {
            elements.Remove(element);
            if (elements.Count == 0)
            {
                // Unsubscribes whenever the set is empty after the remove.
                updateManager.UpdateRemove(ProcessUpdate);
            }
        }

        void ProcessUpdate()
        {
            DaltaliaCamera cam = cameraManager.ActiveCamera;
            Camera unityCam = cam != null ? cam.FindComponent<Camera>() : null;
            if (unityCam == null)
            {
                unityCam = Camera.main;
            }
            // With no camera found at all, no element is updated this tick.
            if(unityCam != null)
            {
                var settingsComponents = unityCam.GetComponentsInChildren<CameraDependentSettingsMonoBehaviorBase>();
                // Stays null when no child component holds a TSettings, and the elements then
                // receive null.
                TSettings cameraDependentSettings = null;
                foreach (CameraDependentSettingsMonoBehaviorBase i in settingsComponents)
                {
                    cameraDependentSettings = i.Settings as TSettings;
                    if (cameraDependentSettings != null)
                    {
                        break;
                    }
                }
                foreach (TElement i in elements)
                {
                    i.ProcessUpdate(unityCam, cameraDependentSettings);
                }
            }
        }
    }
}
