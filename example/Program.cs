using System;
using System.Globalization;
using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>Plays Unity's part: registers the scenes, loads scene 0 and runs the frame loop.
/// Usage: dotnet run --project example [seconds | input script file]</summary>
public static class Program
{
    public static int Main(string[] args)
    {
        float seconds = args.Length > 0 && float.TryParse(args[0], NumberStyles.Float, CultureInfo.InvariantCulture, out float s) ? s : 5f;
        Scenes.Register();
        SceneManager.LoadScene(0);
        Debug.Log("Scene loaded: " + SceneManager.GetActiveScene().name);
        InputScript.RunOr(args, seconds);
        EngineLoop.SendApplicationMessage("OnApplicationQuit");
        Debug.Log("Ran " + Time.frameCount + " frames, " + Time.time.ToString("0.00", CultureInfo.InvariantCulture) + " s");
        return 0;
    }
}
