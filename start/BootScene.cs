// The boot scene "Loading_scene" built in code, as the engine would load it from the editor's scene file.
using Daltalia.DependencyInjection;
using UnityEngine;

namespace Start
{
  public static class BootScene
  {
    public const string Name = "Loading_scene";

    // Each part adds its boot components here (gaps/05 §8); they wake, in order, once Build returns.
    public static void Build()
    {
      new GameObject("RootContext").AddComponent<RootContext>();
      BootContent.Build();
      BootInfo.Build();
    }
  }
}
