using System;
using System.IO;

namespace Game.Tests.Localization
{
    // The host's part: fills ($builddata) from the BuildData folder shipped next to the assemblies.
    static class BuildDataFolder
    {
        public static void Fill()
        {
            var source = Path.Combine(AppContext.BaseDirectory, "BuildData");
            var target = Daltalia.IO.Path.ConvertPath(Daltalia.IO.Path.BuildDataPath);
            foreach (var file in Directory.GetFiles(source, "*", SearchOption.AllDirectories))
            {
                var copy = Path.Combine(target, Path.GetRelativePath(source, file));
                Directory.CreateDirectory(Path.GetDirectoryName(copy));
                File.Copy(file, copy, true);
            }
        }
    }
}
