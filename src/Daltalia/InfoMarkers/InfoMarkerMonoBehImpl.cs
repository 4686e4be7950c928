/*
 * A scene object acting as a marker. Position is read live from its transform, and Caption falls
 * back to the object name when the field is empty. The object registers itself with the injected
 * InfoMarkersManager while enabled and unregisters when disabled.
 */
using Daltalia.DependencyInjection;
using UnityEngine;
using Daltalia.DependencyInjection.Descriptor;
using System;

namespace Daltalia.InfoMarkers
{
    public class InfoMarkerMonoBehImpl : MonoBehaviourInject, InfoMarker
    {
        public event Action OnPositionChanged = delegate { };

        public Vector3 Position
        {
            get { return gameObject.transform.position; }
        }

        public string type;
        public string Type
        {
            get { return type; }
        }

        public string caption;
        public string Caption
        {
            // An empty caption on an object named "Gate" yields "Gate".
            get { return (string.IsNullOrEmpty(caption) ? gameObject.name : caption); }
        }

        public string description;
        public string Description
        {
            get { return description; }
        }

        public string uri;
        public string Uri
        {
            get { return uri; }
        }

        public string shortCaption;
        public string ShortCaption
        {
            get { return shortCaption; }
        }

        [Inject]
        readonly InfoMarkersManager infoMarkersManager;

        void OnEnable()
        {
            // Wrapped in a one-element array because the manager works on batches; each enable
            // adds and each disable removes.
            infoMarkersManager.AddMarkers(new InfoMarker[] { this });
        }

        void OnDisable()
        {
            infoMarkersManager.RemoveMarkers(new InfoMarker[] { this });
        }
    }
}
