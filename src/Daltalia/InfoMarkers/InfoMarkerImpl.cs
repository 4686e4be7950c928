/*
 * Marker data held in public fields and exposed through read-only properties. The exception is
 * Position, whose setter stores the value and raises OnPositionChanged on every assignment,
 * unchanged or not.
 */
using Daltalia.DependencyInjection;
using UnityEngine;
using Daltalia.DependencyInjection.Descriptor;
using System;

namespace Daltalia.InfoMarkers
{
    public class InfoMarkerImpl : InfoMarker
    {
        /// <summary>
        /// Starts with an empty handler so the setter can invoke it without a null check.
        /// </summary>
        public event Action OnPositionChanged = delegate { };

        /// <summary>
        /// Writing this field directly skips the event.
        /// </summary>
        public Vector3 position;
        public Vector3 Position
        {
            get { return position; }
            set
            {
                position = value;
                OnPositionChanged();
            }
        }

        public string type;
        public string Type
        {
            get { return type; }
        }

        public string caption;
        public string Caption
        {
            get { return caption; }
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
    }
}
