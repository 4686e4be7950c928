/*
 * Registers the settings manager as a singleton. It then scans every loaded assembly and registers
 * each UserSettings subclass as itself, with a singleton lifetime and a factory from
 * CreationSettingsProxy, so injecting a settings type yields the manager's object for that type.
 */
using System;
using UnityEngine;
using Daltalia.DependencyInjection;

namespace Daltalia.UserSettings
{
    /// <summary>
    /// Специальный модуль в котором будет происходить регистрация LifetimeSingleton'а + будет происходить автоматическая регистрация всех UserSettings.
    /// </summary>
    public class UserSettingsModule : Module
    {
        /// <summary>Происходит вызов регистрации менеджера.</summary>
        public override void RegisterTypes(Container container)
        {
            container.RegisterType<UserSettingsManager, UserSettingsManagerImplementation>(new LifetimeSingleton());

            Type userSetting = typeof(UserSettings);

            foreach (var currentDomainAssembly in AppDomain.CurrentDomain.GetAssemblies())
            {
                try
                {
                    foreach (var t in currentDomainAssembly.GetTypes())
                    {
                        // The base class itself is skipped; only subclasses get registered.
                        if (userSetting == t)
                            continue;

                        if (userSetting.IsAssignableFrom(t))
                            container.RegisterType(t, t, null, new LifetimeSingleton(), CreationSettingsProxy.CreateProxy(t));
                    }
                }
                catch (Exception e)
                {
                    // GetTypes can throw for assemblies whose types fail to load. That assembly is
                    // then skipped with a log entry and the scan continues.
                    Debug.LogError(string.Format("Try to find types in assembly {0}: {1}", currentDomainAssembly.FullName, e.Message));
                }
            }
        }
    }
}
