// `dotnet run --project host [maxFrames]`: boots the app and runs frames until LibraryScene loads
// or the frame limit is reached.
using System;
using StandIn.Host;
using UnityEngine;
using UnityEngine.SceneManagement;

int maxFrames = args.Length > 0 ? int.Parse(args[0]) : 3000;
using (Boot.StartServerIfNeeded())
{
    Boot.CreateBootObject();
    bool reached = EngineLoop.RunUntil(() => SceneManager.GetActiveScene().name == "LibraryScene", maxFrames);
    EngineLoop.RunFrames(30);
    Console.WriteLine(reached
        ? "[host] LibraryScene reached after " + EngineLoop.FrameCount + " frames"
        : "[host] stopped at frame limit in scene " + SceneManager.GetActiveScene().name);
    return reached ? 0 : 1;
}
