/*
 * Holds per-target localization keys and image settings as inspector data. AfterInject gives
 * textInfo the injected Localization, which its properties use to turn keys into localized text on
 * every read. Reading those properties before that point uses a null localization.
 */
using UnityEngine;
using Daltalia.DependencyInjection;

public class TargetInfo : MonoBehaviourInject
{
    [System.Serializable]
    public class TextInfo
    {
        /// <summary>
        /// Private and unserialized, so the only place it gets a value is Init.
        /// </summary>
        Daltalia.Localization.Localization localization;

        /// <summary>
        /// Raw localization keys; each matching capitalized property localizes its key when read.
        /// </summary>
        public string titleMessage;
        public string titleTextMessage;
        public string textMessage;
        public string urlInfo;

        /// <summary>
        /// Returned nowhere in localized form; no property wraps it.
        /// </summary>
        public string sharingUrl = string.Empty;

        public void Init(Daltalia.Localization.Localization _localization)
        {
            localization = _localization;
        }

        public string TitleMessage
        {
            get {
                return localization.Localize(titleMessage);
            }
        }

        public string TitleTextMessage
        {
            get {
                return localization.Localize(titleTextMessage);
            }
        }

        public string TextMessage
        {
            get
            {
                return localization.Localize(textMessage);
            }
        }

        public string TextMessageForSharing
        {
            get
            {
                // Joins the localized title text and body with a newline; for example, title "A"
                // and text "B" give "A\nB".
                string res = string.Format("{0}\n{1}", TitleTextMessage, TextMessage);
                return res;
            }
        }

        public string UrlInfo
        {
            get
            {
                return localization.Localize(urlInfo);
            }
        }
    }

    [System.Serializable]
    public class ImageInfo
    {
        public string[] imagesName;
        public string sharingImagePath;
        /// <summary>
        /// Stored as inspector data only; nothing in this class reads it.
        /// </summary>
        public Vector2 targetSize;
        public bool generateSharingImage;

        public string SharingImagePath
        {
            get
            {
                return sharingImagePath;
            }
        }
    }

    static readonly string pathForCollages = "($builddata)/Info/Collages/";
    public TextInfo textInfo;
    public ImageInfo imageInfo;

    [Inject]
    readonly Daltalia.Localization.Localization localization;

    [AfterInject]
    void AfterInject()
    {
        // textInfo comes from serialized inspector data and must be assigned for this call to
        // succeed.
        textInfo.Init(localization);
    }
}
