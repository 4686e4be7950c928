/*
 * Queues actions and runs them just before canvases render. AddRequest lazily finds or creates a
 * GameObject holding this component, whose Awake hooks Canvas.willRenderCanvases. Each render pass
 * then drains the shared static queue in order.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Daltalia.UI
{
    public class PendingLayoutManager : MonoBehaviour
    {
        private static List<Action> updateDelegates = new List<Action>();
        /// <summary>
        /// Caps one drain at 10000 calls. Actions queued beyond that, including ones added while
        /// draining, wait for the next render pass.
        /// </summary>
        private const int UpdatesLimit = 10000;
        private const string PendingLayoutManagerName = "PendingLayoutManager";

        private static GameObject managerObject = null;

        public static void AddRequest(Action del)
        {
            // HACK - just find without find
            if (managerObject == null)
            {
                managerObject = GameObject.Find(PendingLayoutManagerName);
                if (managerObject == null)
                {
                    managerObject = new GameObject(PendingLayoutManagerName);
                }
                if (managerObject.GetComponent<PendingLayoutManager>() == null)
                {
                    managerObject.AddComponent<PendingLayoutManager>();
                }
            }
            updateDelegates.Add(del);
        }

        private static void ProcessUpdates()
        {
            int checker = 0;
            while (checker++ < UpdatesLimit && updateDelegates.Count > 0)
            {
                // CustomGridLayoutGroup will dirty only one time
                updateDelegates[0]();
                updateDelegates.RemoveAt(0);
            }
        }

        private static void OnWillRenderCanvases()
        {
            ProcessUpdates();
        }

        private void Awake()
        {
            Canvas.willRenderCanvases += OnWillRenderCanvases;
        }

        private void OnDestroy()
        {
            Canvas.willRenderCanvases -= OnWillRenderCanvases;
            // Clearing the cached object makes the next AddRequest find or create a fresh host.
            managerObject = null;
        }
    }
}
