// The host: sets the engine's data folders, loads the boot scene and runs the player loop until Application.Quit or a frame limit.
using System;
using System.IO;
using System.Linq;
using Daltalia.DependencyInjection;
using UnityEngine;

namespace Start
{
  public static class Program
  {
    // dotnet run --project start -- [--frames N]; the data folder is $GAME_DATA, else ./run-data.
    public static int Main(string[] args)
    {
      var frames = 300;
      var index = Array.IndexOf(args, "--frames");
      if (index >= 0 && index + 1 < args.Length)
        frames = int.Parse(args[index + 1]);

      var dataFolder = Environment.GetEnvironmentVariable("GAME_DATA");
      if (string.IsNullOrEmpty(dataFolder))
        dataFolder = Path.Combine(Directory.GetCurrentDirectory(), "run-data");
      EngineHost.SetDataFolder(Path.GetFullPath(dataFolder));

      EngineHost.RegisterScene(BootScene.Name, BootScene.Build);
      EngineHost.LoadScene(BootScene.Name);
      Debug.Log("Modules: " + string.Join(", ", RootContext.GetContainer().CollectModules().Select(type => type.FullName)));

      var run = EngineHost.RunUntilQuit(frames);
      if (!EngineHost.HasQuit)
      {
        Application.Quit();
        run += EngineHost.RunFrames(1);
      }
      Debug.Log(string.Format("Frames run: {0}, quit: {1}", run, EngineHost.HasQuit));
      return 0;
    }
  }
}
