/*
 * Plays the configured after-capture clip by creating a child object with an AudioSource under a
 * shared root object in the scene, and Release destroys that child. The root is looked up by name
 * on each call and created if absent, so repeated notifications share one parent. Only the most
 * recently created player object is kept in the field.
 */
using UnityEngine;
using Daltalia.DependencyInjection;

namespace Daltalia.Screenshot
{
	public class AudioNotificationSettings
    {
        public AudioClip AfterTaken;
    }

	public class AudioNotificationImpl : AudioNotification
    {
    	private const string ScreenshotRootGameObjectName = "Screenshot";

		private AudioSource audioSource;

        private GameObject localGameObject;

        private AudioNotificationSettings settings = new AudioNotificationSettings();

        private GameObject screenshotRoot;

        public AudioNotificationSettings Settings { get { return settings; } set { settings = value; } }

        public void NotifyComplited()
        {
            // With no clip set, the call returns at once and no objects are created.
            if (settings.AfterTaken == null)
            {
                return;
            }

            // Searching sound holder parent object
            screenshotRoot = GameObject.Find(ScreenshotRootGameObjectName);

            // Creating sound holder if not presented
            if (screenshotRoot == null)
            {
                screenshotRoot = new GameObject(ScreenshotRootGameObjectName);
            }

            // Creating sound player
            localGameObject = new GameObject("AudioNotification");
            // Passing false for worldPositionStays keeps the new object's local transform at
            // identity under the root.
            localGameObject.transform.SetParent(screenshotRoot.transform, false);
            audioSource = localGameObject.AddComponent<AudioSource>();
            audioSource.clip = settings.AfterTaken;
            audioSource.Play();
        }

        public void Release()
        {
            Object.Destroy(localGameObject);
            localGameObject = null;
        }
    }
}
