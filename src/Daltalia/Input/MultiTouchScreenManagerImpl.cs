/*
 * Polls the native TouchOverlay library once per Update and turns its raw points into
 * Touches.Touch records. Each point's phase (Began, Moved, Stationary or Ended) comes from
 * comparing it with the previous frame's snapshot. Native touch ids are remapped to small ordered
 * ids, lowest free number first, and those ordered ids key both the current and the previous
 * snapshot.
 */
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using UnityEngine;

namespace Daltalia.Input
{
    public class MultiTouchScreenManagerImpl : Touches.TouchesSubManager
    {
        /// <summary>
        /// Cleared and refilled by every Update, so FrameTouches readers see only the latest frame
        /// and must not hold the enumeration across an Update.
        /// </summary>
        readonly List<Touches.Touch> currentTouches = new List<Touches.Touch>();

        public IEnumerable<Touches.Touch> FrameTouches
        {
            get { return currentTouches; }
        }

        /// <summary>
        /// Declared as a class with sequential layout, so GetTouchPoint receives a reference to it
        /// and fills the four ints in place.
        /// </summary>
        [StructLayout(LayoutKind.Sequential, Pack = 1)]
        class TouchData
        {
            public int m_x;
            public int m_y;
            public int m_ID;
            public int m_Time;
        }

        [DllImport("TouchOverlay", EntryPoint = "GetTouchPoint")]
        private static extern void GetTouchPoint(int i, TouchData n);

        [DllImport("TouchOverlay", EntryPoint = "GetTouchPointCount")]
        private static extern int GetTouchPointCount();

        [DllImport("TouchOverlay", CallingConvention = CallingConvention.StdCall, CharSet = CharSet.Auto, EntryPoint = "Initialise")]
        private static extern int Initialise(int width, int heigth);

        public void Update()
        {
            int numTouches = GetTouchPointCount();
            newTouches.Clear();
            currentTouches.Clear();

            for (int i = 0; i < numTouches; i++)
            {
                var touch = new TouchData();
                GetTouchPoint(i, touch);
                // Flips y so it is measured from the bottom of the screen, as in Unity screen
                // coordinates.
                touch.m_y = Screen.height - touch.m_y;

                // A new native id takes the lowest ordered id not in use. With native ids 57 and
                // 90 down, they become 0 and 1; if 57 lifts, the next new finger reuses 0.
                int orderedID = -1;
                if (orderedFingerIDs.ContainsKey(touch.m_ID))
                    orderedID = orderedFingerIDs[touch.m_ID];
                else
                {
                    orderedID = 0;
                    while (orderedFingerIDs.ContainsValue(orderedID))
                        orderedID++;
                    orderedFingerIDs.Add(touch.m_ID, orderedID);
                }

                // A second point with the same ordered id in one frame is dropped.
                if (newTouches.ContainsKey(orderedID)) continue;

                newTouches.Add(orderedID, touch);

                //Join
                if (!prevTouches.ContainsKey(orderedID))
                    currentTouches.Add(new Touches.Touch(orderedID, new Vector2(touch.m_x, touch.m_y), Vector2.zero, 0,
                        0,
                        Touches.Phase.Began));
                else
                {
                    var prevTouch = prevTouches[orderedID];
                    // Deltas are whole-number differences from the previous frame. A touch whose
                    // position is unchanged is Stationary even when its time has advanced.
                    int deltaTime = touch.m_Time - prevTouch.m_Time;
                    if (prevTouch.m_x != touch.m_x || prevTouch.m_y != touch.m_y)
                    {
                        int deltaX = touch.m_x - prevTouch.m_x;
                        int deltaY = touch.m_y - prevTouch.m_y;
                        currentTouches.Add(new Touches.Touch(orderedID, new Vector2(touch.m_x, touch.m_y),
                            new Vector2(deltaX, deltaY), deltaTime, 0, Touches.Phase.Moved));
                    }
                    else
                        currentTouches.Add(new Touches.Touch(orderedID, new Vector2(touch.m_x, touch.m_y), Vector2.zero, deltaTime, 0,
                            Touches.Phase.Stationary));
                }
            }
            //Handle Left
            foreach (var pair in prevTouches)
            {
                var touch = pair.Value;
                var key = pair.Key;

                // A finger missing from this frame is reported as Ended at its last position with
                // zero delta. Its mapping is freed only if it still points to this ordered id.
                if (!newTouches.ContainsKey(key))
                {
                    currentTouches.Add(new Touches.Touch(key, new Vector2(touch.m_x, touch.m_y), Vector2.zero, 0, 0, Touches.Phase.Ended));
                    int mappedID;
                    if (orderedFingerIDs.TryGetValue(touch.m_ID, out mappedID) && mappedID == key)
                        orderedFingerIDs.Remove(touch.m_ID);
                }
            }

            prevTouches.Clear();
            foreach (var pair in newTouches)
                prevTouches.Add(pair.Key, pair.Value);
        }

        readonly Dictionary<int, TouchData> newTouches = new Dictionary<int, TouchData>();
        Dictionary<int, TouchData> prevTouches = new Dictionary<int, TouchData>();
        readonly Dictionary<int, int> orderedFingerIDs = new Dictionary<int, int>();

        /// <summary>
        /// Failures from the native Initialise call, such as a missing library, are logged instead
        /// of thrown, and a non-zero result code is logged as it is.
        /// </summary>
        private MultiTouchScreenManagerImpl()
        {
            try
            {
                int res = Initialise(Screen.width, Screen.height);
                if (res != 0)
                    Debug.Log(res);
            }
            catch (Exception ex)
            {
                Debug.LogError(ex);
            }
        }
    }
}
