/*
 * Checks that an object holding Unity vectors, a quaternion, an enum, a dictionary, a list and a
 * property survives both in-memory serialization and a save to and load from a persistent file,
 * comparing each member after the round trip.
 */
using System.Collections.Generic;
using Daltalia;
using Daltalia.Misc;
using UnityEngine;
using Xunit;

namespace Game.Tests.Json
{
    public class JsonTests
    {
        public class Placement
        {
            public Vector3 position;
            public Vector2 size;
            public Quaternion rotation;
            public QualitySettingsMatrix.QualityPreset quality;
            public Dictionary<string, int> priorities = new Dictionary<string, int>();
            /// <summary>
            /// Starts non-empty, so the check on tags below shows that loading replaces the list
            /// rather than appending to it.
            /// </summary>
            public List<string> tags = new List<string> { "default" };
            public string Name { get; set; }
        }

        [Fact]
        public void SettingsAndVectorsRoundTrip()
        {
            var data = new Placement
            {
                position = new Vector3(1.5f, -2f, 3f),
                size = new Vector2(4f, 5f),
                rotation = new Quaternion(0f, 0.5f, 0f, 0.5f),
                quality = QualitySettingsMatrix.QualityPreset.High,
                priorities = { { "Mouse", 3 } },
                tags = new List<string> { "a", "b" },
                Name = "turret"
            };
            var text = Daltalia.Json.Serialize(data, true);
            // The enum is written as its quoted name, not its number.
            Assert.Contains("\"High\"", text);

            var file = "($persistent)/JsonTests/placement.json";
            JsonSerialization.SaveData(data, file);
            var back = JsonSerialization.LoadData<Placement>(file);
            // Removed before the asserts, so a failing assert leaves no file behind.
            Daltalia.IO.Directory.Delete("($persistent)/JsonTests", true);

            Assert.Equal(data.position, back.position);
            Assert.Equal(data.size, back.size);
            Assert.Equal(data.rotation, back.rotation);
            Assert.Equal(data.quality, back.quality);
            Assert.Equal(3, back.priorities["Mouse"]);
            Assert.Equal(new[] { "a", "b" }, back.tags);
            Assert.Equal("turret", back.Name);
        }
    }
}
