/*
 * Fades the graphics under a UI element by the element's distance from the camera. On enable the
 * element registers with the manager and caches two groups of Graphic components with their
 * starting colours: icon graphics under the first child Button, and text graphics under the child
 * named "Text". Each manager update calls ProcessUpdateImpl, which recomputes every cached
 * graphic's colour from its stored start colour, so fades never compound across frames. The public
 * externalAlpha multiplies every result, and ProcessExternalUpdate reapplies it without a camera.
 */
using System.Collections.Generic;
using UnityEngine;
using System.Linq;
using UnityEngine.UI;

namespace Daltalia.UI.RelativeToCamera.Fader
{
    public class FadeableUIElementMonoBehavior : ElementMonoBehaviorImpl<FaderElement, FaderSettings>, FaderElement
    {
        /// <summary>
        /// Pairs a graphic with the colour it had when cached; every later colour is derived from
        /// startColor, never from the graphic's current colour.
        /// </summary>
        struct StoredData
        {
            public Graphic graphics;
            public Color startColor;
        }

        /// <summary>
        /// Each list is filled only while it is empty, so re-enabling the element keeps the first
        /// captured colours instead of recapturing faded ones.
        /// </summary>
        List<StoredData> iconGraphics = new List<StoredData>();
        List<StoredData> textGraphics = new List<StoredData>();
        /// <summary>
        /// Extra multiplier applied on top of the distance fade; 0 hides and disables every cached
        /// graphic.
        /// </summary>
        public float externalAlpha = 1;

        protected virtual void OnEnable()
        {
            Manager.RegisterElement(this);
            Initialize();
        }

        protected virtual void OnDisable()
        {
            Manager.UnregisterElement(this);
        }

        void Initialize()
        {
            if(iconGraphics.Count == 0)
            {
                // Only the first Button found is used; if there is none, the icon list stays empty
                // and icons are never faded.
                Button button = GetComponentInChildren<Button>();
                if(button != null)
                {
                    Graphic[] graphics = button.GetComponentsInChildren<Graphic>(true);                   
                    foreach(Graphic graphic in graphics)
                    {
                        iconGraphics.Add(new StoredData()
                        {
                            graphics = graphic,
                            startColor = graphic.color
                        });
                    }
                }
            }

            if(textGraphics.Count == 0)
            {              
                Graphic[] graphics = GetComponentsInChildren<Graphic>(true);
                // First throws if no graphic in the hierarchy is named "Text", so the prefab must
                // contain one.
                Graphic textgr = graphics.First(g => g.name == "Text");
                Graphic[] graphics2 = textgr.GetComponentsInChildren<Graphic>(true);
                foreach(Graphic gr in graphics2)
                {
                    textGraphics.Add(new StoredData()
                    {
                        graphics = gr,
                        startColor = gr.color
                    });        
                }
            }
        }

        protected override void ProcessUpdateImpl(Camera cam, FaderSettings settings)
        {
            // Null settings restore each graphic to its start colour, scaled only by
            // externalAlpha; this path never reads cam, so it accepts a null camera.
            if(settings == null)
            {
                foreach(StoredData data in iconGraphics)
                {
                    Color c = data.startColor;
                    c.a *= externalAlpha;
                    data.graphics.color = c;
                    // A graphic is disabled whenever its resulting alpha is 0 and enabled again
                    // when it rises above 0.
                    data.graphics.enabled = c.a > 0;
                }

                foreach (StoredData data in textGraphics)
                {
                    Color c = data.startColor;
                    c.a *= externalAlpha;
                    data.graphics.color = c;
                    data.graphics.enabled = c.a > 0;
                }
                return;
            }

            UpdateGraphics(cam, iconGraphics, settings.icon);
            UpdateGraphics(cam, textGraphics, settings.text);
        }

        /// <summary>
        /// Reapplies externalAlpha without distance fading by passing null for both camera and
        /// settings.
        /// </summary>
        public void ProcessExternalUpdate()
        {
            ProcessUpdateImpl(null, null);
        }

        void UpdateGraphics(Camera cam, List<StoredData> allGraphics, FaderSettings.FadeSettings settings)
        {
            foreach(StoredData data in allGraphics)
            {
                // Beyond maxDistance the alpha is maxFadeValue. Example: minDistance 100,
                // maxDistance 250, start alpha 1, maxFadeValue 0, distance 175 gives t = 0.5 and
                // alpha 0.5.
                float alpha = settings.maxFadeValue;
                float dist = (cam.transform.position - TargetPosition).magnitude;
                if (dist > settings.minDistance && dist <= settings.maxDistance)
                {
                    alpha = Mathf.Lerp(data.startColor.a, settings.maxFadeValue, (dist - settings.minDistance) / (settings.maxDistance - settings.minDistance));
                }
                else if(dist < settings.minDistance)
                {
                    // Closer than minDistance the graphic keeps its original alpha.
                    alpha = data.startColor.a;
                }

                alpha *= externalAlpha;

                Color c = data.startColor; 
                c.a = alpha;
                data.graphics.color = c;
                data.graphics.enabled = c.a > 0;
            }
        }
    }
}
