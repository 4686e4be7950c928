/*
 * Typed shortcuts over UserSettingsManager.GetSettings(Type, string). Both pass typeof(T), the
 * first with a null tag, and cast the returned object to T. The implementation shown builds its
 * key from the type's Name, plus "." and the tag when the tag is not empty, so GetSettings<T>()
 * and GetSettings<T>("") share one object.
 */
using UnityEngine;
using Daltalia.DependencyInjection;
using Daltalia.IO;
using File = Daltalia.IO.File;
using Directory = Daltalia.IO.Directory;
using Path = System.IO.Path;

namespace Daltalia.UserSettings
{
    public static class UserSettingsManagerExtensions
    {
        /// <summary>
        /// Загружает/выдает из памяти настройки определеного типа.
        /// </summary>
        /// <typeparam name="T">Тип настроек.</typeparam>
        /// <param name="manager">Разруливатель настроек.</param>
        /// <returns></returns>
        public static T GetSettings<T>(this UserSettingsManager manager) where T : UserSettings
        {
            return (T)manager.GetSettings(typeof(T), null);
        }

        /// <summary>
        /// Загружает/выдает из памяти настройки определеного типа и тега.
        /// </summary>
        /// <typeparam name="T">Тип настроек.</typeparam>
        /// <param name="manager">Разруливатель настроек.</param>
        /// <param name="tag">Тэг дополнительный, можно null</param>
        /// <returns></returns>
        public static T GetSettings<T>(this UserSettingsManager manager, string tag) where T : UserSettings
        {
            return (T)manager.GetSettings(typeof(T), tag);
        }
    }
}
