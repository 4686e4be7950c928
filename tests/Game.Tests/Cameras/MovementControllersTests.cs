/*
 * Drives the orbit camera with scripted touches and checks that one finger rotates it, two
 * spreading fingers zoom it and two fingers moving together pan it. Each test starts from a reset
 * engine with a root context and an event system. MakeOrbit builds a camera ten units from the
 * origin and locks the cursor. Frame feeds one frame of touches, and Release ends a gesture and
 * waits before the next one. Dispose unlocks the cursor through the container before resetting the
 * engine.
 */
using Daltalia;
using Daltalia.Cameras;
using Daltalia.DependencyInjection;
using UnityEngine;
using UnityEngine.EventSystems;
using Xunit;

namespace Game.Tests.Cameras
{
    public class MovementControllersTests : System.IDisposable
    {
        /// <summary>
        /// Every test starts from an empty engine. The root context supplies the container that
        /// later resolves CursorLocker, and the event system exists before any touch is fed.
        /// </summary>
        public MovementControllersTests()
        {
            EngineHost.Reset();
            new GameObject("root").AddComponent<RootContext>();
            new GameObject("events").AddComponent<EventSystem>();
        }

        /// <summary>
        /// Unlocks the cursor that MakeOrbit locked, resolving the locker while the container still
        /// exists, and only then resets the engine.
        /// </summary>
        public void Dispose()
        {
            ((CursorLocker)RootContext.GetContainer().Resolve(typeof(CursorLocker))).Unlock();
            EngineHost.Reset();
        }

        static Touch Finger(int id, float x, TouchPhase phase)
        {
            // All touches share y = 300, so a gesture differs only in horizontal position and in
            // finger spacing.
            return new Touch { fingerId = id, position = new Vector2(x, 300), phase = phase };
        }

        static void Frame(params Touch[] touches)
        {
            InputHost.SetTouches(touches);
            EngineHost.RunFrames(1);
        }

        // Touches end, then the gesture detection waits its pause.
        static void Release(params Touch[] touches)
        {
            // Touch is a struct, so the phase is set on the array's elements in place. The same
            // positions are then reported as ended for one frame.
            for (var i = 0; i < touches.Length; i++)
                touches[i].phase = TouchPhase.Ended;
            Frame(touches);
            // After the ended frame no touch is reported at all, and 25 idle frames follow, so the
            // next gesture begins from no fingers down.
            InputHost.SetTouches();
            EngineHost.RunFrames(25);
        }

        static OrbitViewCamera MakeOrbit(float maxDistance)
        {
            var root = new GameObject("OrbitViewCamera");
            // The object stays inactive while its components are added, so the settings are
            // attached before the camera and controller wake on SetActive(true).
            root.SetActive(false);
            // The root sits at z = -10 and the target at the origin, which gives a starting
            // distance of 10 that the tests measure against.
            root.transform.position = new Vector3(0, 0, -10);
            new GameObject("Camera").AddComponent<Camera>().transform.SetParent(root.transform, false);
            var orbit = root.AddComponent<OrbitViewCamera>();
            var settings = root.AddComponent<OrbitViewCameraSettings>();
            settings.settings = new OrbitViewCameraMechanicImplementation.Settings { minDistance = 2, maxDistance = maxDistance, yMinLimit = -80 };
            orbit.settingsValues.Add(settings);
            root.AddComponent<OrbitViewMovementController>();
            root.SetActive(true);
            ((CursorLocker)RootContext.GetContainer().Resolve(typeof(CursorLocker))).Lock();
            orbit.Target = Vector3.zero;
            // These 25 frames run after the target is set and before any touch is fed.
            EngineHost.RunFrames(25);
            return orbit;
        }

        [Fact]
        public void TouchGesturesRotateZoomAndMoveTheOrbitCamera()
        {
            var weapon = new GameObject("SceneRoot");
            var art = new GameObject("Art");
            art.transform.SetParent(weapon.transform);
            var part = new GameObject("Weapon");
            part.transform.SetParent(art.transform);
            part.AddComponent<BoxCollider>();
            var orbit = MakeOrbit(20);

            // One finger dragged 100 pixels to the right orbits the camera. The distance stays 10
            // while x moves past -5.
            Frame(Finger(0, 600, TouchPhase.Began));
            Frame(Finger(0, 700, TouchPhase.Moved));
            var rotated = orbit.TransformController.LogicalPosition;
            Assert.Equal(10f, rotated.magnitude, 2);
            Assert.True(rotated.x < -5f, "rotate " + rotated);
            Release(Finger(0, 700, TouchPhase.Moved));

            // Two fingers spreading from 200 to 300 and then to 310 pixels apart zoom in, bringing
            // the distance under 9.
            Frame(Finger(0, 500, TouchPhase.Began), Finger(1, 700, TouchPhase.Began));
            Frame(Finger(0, 450, TouchPhase.Moved), Finger(1, 750, TouchPhase.Moved));
            Frame(Finger(0, 445, TouchPhase.Moved), Finger(1, 755, TouchPhase.Moved));
            var zoomed = orbit.CameraMechanic.Distance;
            Assert.True(zoomed < 9f, "zoom " + zoomed);
            Release(Finger(0, 445, TouchPhase.Moved), Finger(1, 755, TouchPhase.Moved));

            // Both fingers move 50 and then 50 more pixels the same way, keeping their 200-pixel
            // spacing. The gesture pans the target off the origin while the distance stays as
            // zoomed.
            Frame(Finger(0, 500, TouchPhase.Began), Finger(1, 700, TouchPhase.Began));
            Frame(Finger(0, 550, TouchPhase.Moved), Finger(1, 750, TouchPhase.Moved));
            Frame(Finger(0, 600, TouchPhase.Moved), Finger(1, 800, TouchPhase.Moved));
            Assert.True(orbit.Target.magnitude > 0.5f, "move " + orbit.Target);
            Assert.Equal(zoomed, orbit.CameraMechanic.Distance, 2);
        }

        [Fact]
        public void PinchingInAtTheLargestDistanceMovesTheCameraBack()
        {
            var orbit = MakeOrbit(10);
            // Fingers closing from 400 to 300 to 200 pixels apart pinch in while the distance is
            // already at its maximum of 10. z is expected beyond -10.5 but not past -20.
            Frame(Finger(0, 400, TouchPhase.Began), Finger(1, 800, TouchPhase.Began));
            Frame(Finger(0, 450, TouchPhase.Moved), Finger(1, 750, TouchPhase.Moved));
            Frame(Finger(0, 500, TouchPhase.Moved), Finger(1, 700, TouchPhase.Moved));
            Assert.InRange(orbit.TransformController.LogicalPosition.z, -20f, -10.5f);   // a short pinch backs off less than the distance again
        }
    }
}
