/*
 * Checks the info marker manager: scene markers register when they wake, the type filter decides
 * which are active, a filter toggle widens it, and a sort settings JSON in the resources folder
 * orders the results. A bare manager is also checked for error logs on a duplicate add or an
 * unknown removal, for OnKnownTypesChanged, and for its case-insensitive caption filter. The
 * manager field is resolved from RootContext's container when the test object is built, before the
 * constructor's reset. Dispose unhooks the error log, resets the engine, drops the resources
 * folder and empties the type filter.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Daltalia.DependencyInjection;
using Daltalia.InfoMarkers;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

namespace Game.Tests.InfoMarkers
{
    public class InfoMarkersTests : IDisposable
    {
        readonly InfoMarkersManager manager = (InfoMarkersManager)RootContext.GetContainer().Resolve(typeof(InfoMarkersManager));
        /// <summary>
        /// Only error-level log messages are kept, so Assert.Empty can check that no errors were
        /// logged.
        /// </summary>
        readonly List<string> errors = new List<string>();

        public InfoMarkersTests()
        {
            EngineHost.Reset();
            Application.logMessageReceived += OnLog;
        }

        public void Dispose()
        {
            Application.logMessageReceived -= OnLog;
            EngineHost.Reset();
            EngineHost.ResourcesFolder = null;
            manager.TypeFilter = new string[0];
        }

        void OnLog(string condition, string stackTrace, LogType type)
        {
            if (type == LogType.Error)
                errors.Add(condition);
        }

        // Like a scene object: its fields are set before it wakes.
        static T Add<T>(string name, Action<T> set, params Type[] before) where T : Component
        {
            // The types in before are added before T, so T finds them when it wakes, as
            // InfoMarkersFilterControl does with its Toggle.
            var go = new GameObject(name, before);
            go.SetActive(false);
            var component = go.AddComponent<T>();
            set(component);
            go.SetActive(true);
            return component;
        }

        static InfoMarkerMonoBehImpl Marker(string type, string caption)
        {
            return Add<InfoMarkerMonoBehImpl>(caption, m => { m.type = type; m.caption = caption; });
        }

        [Fact]
        public void SceneMarkersRegisterAreFilteredByTypeAndSorted()
        {
            EngineHost.ResourcesFolder = Path.Combine(Path.GetTempPath(), "InfoMarkersTests");
            Directory.CreateDirectory(EngineHost.ResourcesFolder);
            // filterTypeOrder lists cafe before shop, which puts Cafe first in the sorted list
            // below.
            File.WriteAllText(Path.Combine(EngineHost.ResourcesFolder, "InfoMarkersSortSettings.json"), "{ \"filterTypeOrder\": [\"cafe\", \"shop\"] }");
            var mall = Marker("shop", "Old Mall");
            var bakery = Marker("shop", "Bakery");
            var cafe = Marker("cafe", "Cafe");
            // The filter component limits the active types to shop, so after one frame only the
            // two shops are active and the cafe toggle reads off.
            Add<InfoMarkersSetFilterMonoBehavior>("filter", f => f.typeFilter = new[] { "shop" });
            var cafeToggle = Add<InfoMarkersFilterControl>("cafe toggle", c => c.filterType = "cafe", typeof(Toggle)).GetComponent<Toggle>();

            EngineHost.RunFrame();
            Assert.Equal(new[] { "Bakery", "Old Mall" }, manager.ActiveInfoMarkers.Select(m => m.Caption).OrderBy(c => c));
            Assert.False(cafeToggle.isOn);

            // Turning the toggle on adds cafe to the active types. Sorting with SortComparison
            // then follows the JSON type order, with Bakery ahead of Old Mall within shop.
            cafeToggle.isOn = true;
            var sorted = manager.ActiveInfoMarkers.ToList();
            sorted.Sort(InfoMarkersSortHelper.SortComparison);
            Assert.Equal(new[] { "Cafe", "Bakery", "Old Mall" }, sorted.Select(m => m.Caption));

            // Deactivating a marker's object makes it inactive in the manager while the other two
            // stay active.
            mall.gameObject.SetActive(false);
            Assert.False(manager.IsMarkerActive(mall));
            Assert.True(manager.IsMarkerActive(bakery) && manager.IsMarkerActive(cafe));
            Assert.Empty(errors);
        }

        [Fact]
        public void TwiceAddedOrUnknownMarkersAreLoggedAndTheTextFilterIgnoresCase()
        {
            // A bare manager with no scene objects, so markers are added and removed only by
            // direct calls.
            var markers = new InfoMarkersManagerImpl();
            int knownTypesChanged = 0;
            markers.OnKnownTypesChanged += m => knownTypesChanged++;
            var mall = new InfoMarkerImpl { type = "shop", caption = "Old Mall" };
            markers.TypeFilter = new[] { "shop" };

            // Adding the same marker twice and removing a marker never added log one error each,
            // two in total, while shop becomes a known type once.
            markers.AddMarkers(new InfoMarker[] { mall, mall });
            markers.RemoveMarkers(new InfoMarker[] { new InfoMarkerImpl { type = "shop", caption = "Other" } });
            Assert.Equal(2, errors.Count);
            Assert.Equal(1, knownTypesChanged);
            Assert.True(markers.IsMarkerActive(mall));

            // The text filter matches captions ignoring case: MALL matches Old Mall, cafe does
            // not.
            markers.Filter = "MALL";
            Assert.True(markers.IsMarkerActive(mall));
            markers.Filter = "cafe";
            Assert.False(markers.IsMarkerActive(mall));

            // Removing the only shop marker leaves no known types and fires the event a second
            // time.
            markers.RemoveMarkers(new InfoMarker[] { mall });
            Assert.Equal(2, knownTypesChanged);
            Assert.Empty(markers.KnownTypes);
        }
    }
}
