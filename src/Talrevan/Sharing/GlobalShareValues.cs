/*
 * Holds the share topic and text as static strings, with defaults that SetGlobalShareValues
 * overwrites.
 */
namespace Talrevan.Sharing
{
    public static class GlobalShareValues
    {
        public static string Topic = "Оружие";
        public static string Text = "Описание оружия";
    }
}
