// The boot scene "Loading_scene" built in code, as the engine would load it from the editor's scene file.
using System;
using System.IO;
using System.Linq;
using Daltalia.DependencyInjection;
using Daltalia.IO;
using Daltalia.IO.Tools;
using UnityEngine;

namespace Start
{
  public static class BootScene
  {
    public const string Name = "Loading_scene";

    // Each part adds its boot components here; they wake, in order, once Build returns.
    public static void Build()
    {
      BuildData();
      new GameObject("RootContext").AddComponent<RootContext>();
      BootContent.Build();
      BootInfo.Build();
    }

    // The editor packs the build data (src/BuildData, shipped next to the assemblies) into the scene; it is unpacked into ($builddata).
    static void BuildData()
    {
      var folder = System.IO.Path.Combine(AppContext.BaseDirectory, "BuildData");
      var packed = new MemoryStream();
      new FileSystemEncoder(packed).AddDirectoryRecursiveNative(folder);
      var stamp = System.IO.Directory.GetFiles(folder, "*", SearchOption.AllDirectories).Max(file => System.IO.File.GetLastWriteTimeUtc(file));
      var storage = new GameObject("_StoragePersistentData").AddComponent<StoragePersistentData>();
      storage.TextAsset = new TextAsset(Convert.ToBase64String(packed.ToArray()));
      storage.TimeStamp = stamp.Ticks.ToString();
    }
  }
}
