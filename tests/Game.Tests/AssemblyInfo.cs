using System.IO;
using System.Runtime.CompilerServices;
using UnityEngine;
using Xunit;

// The engine stand-in is global state: tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Game.Tests
{
  static class TestRun
  {
    // Each run gets its own data folder, so runs side by side share no files.
    [ModuleInitializer]
    internal static void SetDataFolder()
    {
      EngineHost.SetDataFolder(Path.Combine(Path.GetTempPath(), "game-tests", System.Environment.ProcessId.ToString()));
    }
  }
}
