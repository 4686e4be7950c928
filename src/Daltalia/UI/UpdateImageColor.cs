using UnityEngine;
using UnityEngine.UI;

namespace Daltalia.UI
{
    [RequireComponent(typeof(Image))]
    public class UpdateImageColor : MonoBehaviour
    {
        private Image targetImage;

        /// <summary>
        /// Just replaced image alpha to max and his RGB to color
        /// </summary>
        /// <param name="targetColor"></param>
        public void UpdateSolidColor(Color targetColor)
        {
            targetColor.a = 1;
            targetImage.color = targetColor;
        }

        /// <summary>
        /// Just replaced RGB without alpha
        /// </summary>
        /// <param name="targetColor">A is ignored</param>
        public void UpdateColorNoAlphaChange(Color targetColor)
        {
            targetColor.a = targetImage.color.a;
            targetImage.color = targetColor;
        }

        /// <summary>
        /// Just replaced alpha to given alpha
        /// </summary>
        /// <param name="alpha"></param>
        public void UpdateColorAlpha(float alpha)
        {
            Color targetColor = targetImage.color;
            targetColor.a = alpha;
            targetImage.color = targetColor;
        }

        void Awake()
        {
            targetImage = GetComponent<Image>();
        }
    }
}
