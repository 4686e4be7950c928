/*
 * Binds one marker to its on-screen label. Initialize sets the marker, which moves and renames
 * this object, then takes the text canvas. The child named UI is reparented onto that canvas, and
 * its caption text, short caption text, image and button are looked up by path and filled from the
 * marker. Each ProcessUpdate call projects the marker's world position through the given camera
 * onto the canvas and hides the label while the point is behind the camera. A button click raises
 * OnContextButtonClick with the marker.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using Daltalia.UI;
using Daltalia.DependencyInjection;

namespace Daltalia.InfoMarkers
{
    public class InfoMarkerSceneImpl : MonoBehaviourInject
    {
        InfoMarker infoMarker;
        InfoMarker InfoMarker
        {
            get { return infoMarker; }
            // Assigning the same marker again does nothing; otherwise this object moves to the
            // marker's position and is renamed Type-Caption, e.g. "shop-Mall".
            set
            {
                if (infoMarker == value) return;

                infoMarker = value;
                transform.position = infoMarker.Position;
                name = string.Format("{0}-{1}", infoMarker.Type, infoMarker.Caption);
            }
        }

        /// <summary>
        /// Pixel offset added after projection.
        /// </summary>
        public Vector2 deltaScreenPos;
        /// <summary>
        /// World-space offset added to the marker position before projection.
        /// </summary>
        public Vector3 deltaWorldScreenPos;
        RectTransform uiGameObjectRectTransform;
        RectTransform textGameObjectRectTransform;
        Text captionText;
        // Describes a path within the just created game object hierarchy.
        public string captionTextLocalPath;
        Text shortCaptionText;
        // Describes a path within the just created game object hierarchy.
        public string shortCaptionTextLocalPath = "Root/Button/Text";
        Image captionImage;
        // Describes a path within the just created game object hierarchy.
        public string captionImageLocalPath = "Root/Button/Image";
        Button button;

        RectTransform canvasRectTransform;
        Dictionary<Graphic, Color> defaultColors = new Dictionary<Graphic, Color>();
        float minFadeDistance = 200;
        float maxFadeDistance = 1000;
        float maxFadeAlpha;

        /// <summary>
        /// Raised with the bound marker when the label's button is clicked.
        /// </summary>
        public event Action<InfoMarker> OnContextButtonClick;

        Canvas TextCanvas
        {
            set
            {
                canvasRectTransform = (value != null) ? value.GetComponent<RectTransform>() : null;
                // The UI child is moved only once, and afterwards transform.Find can no longer
                // reach it. Later assignments reuse the stored RectTransform and only refresh
                // texts and visibility.
                if (uiGameObjectRectTransform == null)
                {
                    string uiGameObjectName = "UI";
                    Transform originUIGameObject = transform.Find(uiGameObjectName);

                    uiGameObjectRectTransform = originUIGameObject as RectTransform;
                    // Passing false keeps the child's local position, rotation and scale rather
                    // than its world placement.
                    uiGameObjectRectTransform.transform.SetParent(value.transform, false);
                    uiGameObjectRectTransform.name = string.Format("{0}_{1}:Text", infoMarker.Type, infoMarker.Caption);
                    var behaviors = uiGameObjectRectTransform.GetComponentsInChildren<Daltalia.UI.RelativeToCamera.ElementMonoBehaviorBase>();

                    // Gives every camera-relative behavior under the label the marker's current
                    // world position as its target.
                    foreach (var behavior in behaviors)
                    {
                        behavior.targetPosition = infoMarker.Position;
                    }
                }

                if (uiGameObjectRectTransform != null)
                {
                    if (captionText == null && !string.IsNullOrEmpty(captionTextLocalPath))
                    {
                        captionText = uiGameObjectRectTransform.gameObject.GetComponent<Text>(true, captionTextLocalPath, true);
                    }

                    if (shortCaptionText == null && !string.IsNullOrEmpty(shortCaptionTextLocalPath))
                    {
                        shortCaptionText = uiGameObjectRectTransform.gameObject.GetComponent<Text>(true, shortCaptionTextLocalPath);
                    }

                    if (captionImage == null && !string.IsNullOrEmpty(captionImageLocalPath))
                    {
                        captionImage = uiGameObjectRectTransform.gameObject.GetComponent<Image>(true, captionImageLocalPath);
                    }

                    if (captionText != null)
                    {
                        captionText.text = infoMarker.Caption;
                    }

                    // Without a short caption, the image shows instead of the short text. With
                    // one, the text shows the short caption and the image is hidden.
                    if (string.IsNullOrEmpty(infoMarker.ShortCaption))
                    {
                        if (shortCaptionText != null)
                        {
                            shortCaptionText.gameObject.SetActive(false);
                        }

                        if (captionImage != null)
                        {
                            captionImage.gameObject.SetActive(true);
                        }
                    }
                    else
                    {
                        if (shortCaptionText != null)
                        {
                            shortCaptionText.gameObject.SetActive(true);
                            shortCaptionText.text = infoMarker.ShortCaption;
                        }

                        if (captionImage != null)
                        {
                            captionImage.gameObject.SetActive(false);
                        }
                    }

                    // The button is looked up and given the click listener once, so reassigning
                    // the canvas does not add a second listener.
                    if (button == null)
                    {
                        button =
                            uiGameObjectRectTransform.gameObject.GetComponent<Button>(
                                true, "Root/Button");

                        if (button != null)
                        {
                            button.onClick.AddListener(OnButtonClick);
                        }
                    }
                }
            }
        }
        void OnButtonClick()
        {
            if (OnContextButtonClick != null)
                OnContextButtonClick(infoMarker);
        }

        public void Initialize(InfoMarker infoMarker, Canvas textCanvas)
        {
            // Order matters: the TextCanvas setter reads infoMarker, so the marker is assigned
            // first.
            this.InfoMarker = infoMarker;
            TextCanvas = textCanvas;

            // Keeps this object's transform on the marker whenever the marker's Position is set.
            this.InfoMarker.OnPositionChanged += OnInfoMarkerPositionChanged;
        }

        void OnContextButtonExecuteHandler()
        {
            if (OnContextButtonClick != null)
                OnContextButtonClick(infoMarker);
        }

        public void ProcessUpdate(Camera cameraComponent)
        {
            //Find screen position from world position
            Vector3 screenPos = cameraComponent.WorldToScreenPoint(infoMarker.Position + deltaWorldScreenPos);
            screenPos.x += deltaScreenPos.x;
            screenPos.y += deltaScreenPos.y;

            Vector2 screenPos2 = new Vector2(screenPos.x, screenPos.y);
            RectTransform canvasRect = this.canvasRectTransform;

            // Normalizes pixels to 0..1 and scales by the canvas rect: on a 1920x1080 screen, a
            // point at (960, 540) with an 800x600 canvas becomes (400, 300).
            Vector2 position = new Vector2((screenPos2.x / Screen.width), (screenPos2.y / Screen.height));


            position.x *= canvasRect.rect.width;
            position.y *= canvasRect.rect.height;

            uiGameObjectRectTransform.anchoredPosition = position;

            // WorldToScreenPoint gives a negative z for points behind the camera, so those labels
            // are deactivated.
            uiGameObjectRectTransform.gameObject.SetActive(screenPos.z >= 0);
        }

        void OnDestroy()
        {
            if (infoMarker != null)
            {
                infoMarker.OnPositionChanged -= OnInfoMarkerPositionChanged;
            }

            // The label was reparented onto the canvas, so destroying this object would not remove
            // it; it is destroyed explicitly here.
            if (uiGameObjectRectTransform != null)
            {
                UnityEngine.GameObject.Destroy(uiGameObjectRectTransform.gameObject);
                uiGameObjectRectTransform = null;
            }
        }

        /// <summary>
        /// The label is no longer a child, so it does not inherit this object's active state;
        /// enabling and disabling this component shows and hides it by hand.
        /// </summary>
        void OnEnable()
        {
            if (uiGameObjectRectTransform != null)
            {
                uiGameObjectRectTransform.gameObject.SetActive(true);
            }
        }

        void OnDisable()
        {
            if (uiGameObjectRectTransform != null)
            {
                uiGameObjectRectTransform.gameObject.SetActive(false);
            }
        }

        void OnInfoMarkerPositionChanged()
        {
            transform.position = InfoMarker.Position;
        }
    }
}
