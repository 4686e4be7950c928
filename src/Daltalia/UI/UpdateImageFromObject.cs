/*
 * Copies a sprite onto a target Image, either a sprite given directly or one taken from an Image
 * found on a source object. The static overloads do the work and return the target, so the
 * instance methods can cache it in the Image field.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

namespace Daltalia.UI
{
	/// <summary>
	/// Updates image from chained object(sprite or from Image UI component)
	/// </summary>
	public class UpdateImageFromObject : MonoBehaviour
	{
		public Image Image;

		public static Image UpdateImage(Image targetImage, GameObject targetObject, Sprite sourceSprite, GameObject sourceObject)
		{
			// Without a given Image, the target object's own Image is used. If neither exists,
			// nothing changes and null is returned.
			if (targetImage == null)
			{
				targetImage = targetObject.GetComponent<Image>();
			}

			if (targetImage != null)
			{
				if (sourceSprite == null)
				{
					Image sourceImage = null;
					if (sourceObject != null)
					{
						// Takes the first Image on the source or its children, inactive ones
						// included. If none is found, the target's sprite is set to null.
						var sourceImages = sourceObject.GetComponentsInChildren<Image>(true);
						if (sourceImages != null && sourceImages.Length > 0)
						{
							sourceImage = sourceImages[0];
						}
					}

					sourceSprite = sourceImage != null ? sourceImage.sprite : null;
				}

				targetImage.sprite = sourceSprite;
			}

			return targetImage;
		}

		public static Image UpdateImage(Image targetImage, GameObject targetObject, Sprite sourceSprite, GameObject sourceObject, string localPath)
		{
			if (targetImage == null)
			{
				targetImage = targetObject.GetComponent<Image>();
			}

			if (targetImage != null)
			{
				if (sourceSprite == null)
				{
					// Resolves the source Image at localPath below sourceObject, inactive objects
					// included, and logs an error when none is there.
					Image sourceImage = sourceObject.GetComponent<Image>(true, localPath, true);
					sourceSprite = sourceImage != null ? sourceImage.sprite : null;
				}

				targetImage.sprite = sourceSprite;
			}

			return targetImage;
		}

		public void UpdateImage(GameObject source)
		{
			Image = UpdateImage(Image, gameObject, null, source);
		}

		public void UpdateImage(GameObject source, string localPath)
		{
			Image = UpdateImage(Image, gameObject, null, source, localPath);
		}

		public void UpdateImageFromSprite(Sprite sourceImage)
		{
			Image = UpdateImage(Image, gameObject, sourceImage, null);
		}
	}
}
