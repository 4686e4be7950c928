/*
 * Checks that an info marker of an allowed type gets a Text label on a UI canvas, placed where the
 * active camera projects it. The label hides when the camera faces away or when the type filter
 * leaves its type out, and its button logs a click. The constructor resets the engine and
 * LifetimeExternalControll, adds a RootContext and records every log message, which is how the
 * click is observed. Dispose unhooks the log, resets, and empties the type filter on the
 * InfoMarkersManager it resolves.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Daltalia.Cameras;
using Daltalia.DependencyInjection;
using Daltalia.InfoMarkers;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

namespace Game.Tests.InfoMarkers
{
    public class InfoMarkerLabelsTests : IDisposable
    {
        /// <summary>
        /// Every log message as type + ": " + message, for example "Log: click [Mall]".
        /// </summary>
        readonly List<string> log = new List<string>();

        public InfoMarkerLabelsTests()
        {
            EngineHost.Reset();
            LifetimeExternalControll.Reset();
            new GameObject("root").AddComponent<RootContext>();
            Application.logMessageReceived += OnLog;
        }

        public void Dispose()
        {
            Application.logMessageReceived -= OnLog;
            EngineHost.Reset();
            // Empties the type filter so a filter set by the test does not remain on the manager.
            Resolve<InfoMarkersManager>().TypeFilter = new string[0];
        }

        void OnLog(string condition, string stackTrace, LogType type)
        {
            log.Add(type + ": " + condition);
        }

        static T Resolve<T>() { return (T)RootContext.GetContainer().Resolve(typeof(T)); }

        /// <summary>
        /// Creates a named object with the given components and parents it with worldPositionStays
        /// false, so its local transform starts at identity under the parent.
        /// </summary>
        static GameObject Child(string name, Component parent, params Type[] components)
        {
            var go = new GameObject(name, components);
            go.transform.SetParent(parent.transform, false);
            return go;
        }

        // A label template as the prefab holds it: UI/Root/Button with the short caption Text and the Image.
        static InfoMarkerSceneImpl Template(string name, Component parent)
        {
            var label = Child(name, parent).AddComponent<InfoMarkerSceneImpl>();
            // The nested calls build UI (with a RectTransform) under the label, Root under UI, and
            // Button under Root.
            var button = Child("Button", Child("Root", Child("UI", label, typeof(RectTransform)).transform).transform, typeof(Button));
            Child("Text", button.transform, typeof(Text));
            Child("Image", button.transform, typeof(Image));
            return label;
        }

        /// <summary>
        /// The root is inactive while UnityCamera is added, so the child Camera, already rotated by
        /// look, exists when the component wakes.
        /// </summary>
        static UnityCamera MakeCamera(string name, Quaternion look)
        {
            var root = new GameObject(name);
            root.SetActive(false);
            Child("Camera", root.transform, typeof(Camera)).transform.rotation = look;
            var camera = root.AddComponent<UnityCamera>();
            root.SetActive(true);
            return camera;
        }

        [Fact]
        public void ActiveMarkersAreLabelledOnTheActiveCameraHiddenBehindItAndClicked()
        {
            var canvas = new GameObject("Canvas").AddComponent<Canvas>();
            ((RectTransform)canvas.transform).sizeDelta = new Vector2(400, 300);
            var templates = new GameObject("Templates");
            Template("shop", templates.transform);
            var scene = new GameObject("Markers");
            // The manager's object stays inactive until its templates folder, default template,
            // scene object and canvas are all set.
            scene.SetActive(false);
            var sceneManager = scene.AddComponent<InfoMarkersSceneManager>();
            sceneManager.templatesFolder = templates;
            sceneManager.defaultMarkerTemplate = Template("default", templates.transform).gameObject;
            sceneManager.sceneObjects = scene;
            sceneManager.infoMarkersTextCanvas = canvas;
            scene.SetActive(true);
            var front = MakeCamera("front", Quaternion.identity);
            // Turned 180° about y, this camera looks away from the marker at z = 10.
            var behind = MakeCamera("behind", Quaternion.Euler(0, 180, 0));
            Resolve<CameraManager>().Switch(front);

            var markerObject = new GameObject("Mall");
            // The marker's type, short caption and uri are set before it wakes and registers.
            markerObject.SetActive(false);
            markerObject.transform.position = new Vector3(0, 0, 10);
            var marker = markerObject.AddComponent<InfoMarkerMonoBehImpl>();
            marker.type = "shop";
            marker.shortCaption = "M";
            marker.uri = "mall";
            markerObject.SetActive(true);
            // Only the shop type passes the filter, which is the marker's type.
            Resolve<InfoMarkersManager>().TypeFilter = new[] { "shop" };
            EngineHost.RunFrame();

            // The label is found by the name shop_Mall:Text, which joins the marker type and the
            // object name.
            var label = (RectTransform)canvas.transform.Find("shop_Mall:Text");
            Assert.True(label.gameObject.activeSelf);
            // The marker at (0, 0, 10) lies straight ahead of the front camera, so it is drawn at
            // the canvas centre: half of 400×300 is (200, 150).
            Assert.Equal(new Vector2(200, 150), label.anchoredPosition);
            Assert.Equal("M", label.GetComponentInChildren<Text>().text);

            // Once the camera facing away is active, one frame hides the label.
            Resolve<CameraManager>().Switch(behind);
            EngineHost.RunFrame();
            Assert.False(label.gameObject.activeSelf);

            // The button is searched including inactive children; clicking it while hidden still
            // logs the marker's object name.
            label.GetComponentInChildren<Button>(true).onClick.Invoke();
            Assert.Contains("Log: click [Mall]", log);

            // With the type filter emptied, the label stays hidden even on the front camera.
            Resolve<InfoMarkersManager>().TypeFilter = new string[0];
            Resolve<CameraManager>().Switch(front);
            EngineHost.RunFrame();
            Assert.False(label.gameObject.activeSelf);
        }
    }
}
