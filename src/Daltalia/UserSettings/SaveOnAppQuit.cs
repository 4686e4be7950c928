using System;

namespace Daltalia.UserSettings
{
    /// <summary>
    /// Если тэг висит, то настройки сохранятся перед выключением, если тэга нет то игрок сам за себя отвечает.
    /// </summary>
    public class SaveOnAppQuit : Attribute
    {
    }
}
