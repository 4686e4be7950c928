/*
 * Save does no I/O itself. It raises OnSave, which the manager subscribes to when it hands the
 * object out, so settings built any other way save nothing.
 */
using UnityEngine;
using System;

namespace Daltalia.UserSettings
{
    /// <summary>
    /// Базовый абстрактный класс для настроек. Его дочерние классы содержат реализацию доступа к настройкам.
    /// </summary>
    public class UserSettings
    {
        /// <summary>Вызывается когда происходит попытка сохранить изменения, в UserSettingsManagerImplementation есть список кому надо подписаться.</summary>
        public event Action<UserSettings> OnSave;

        /// <summary>Сохранение информации.</summary>
        public void Save()
        {
            if (OnSave != null)
                OnSave(this);
        }
    }
}
