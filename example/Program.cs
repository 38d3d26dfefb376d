using System;
using System.Globalization;
using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>Plays Unity's part: registers the scenes, loads scene 0 and runs the frame loop.
/// Usage: dotnet run --project example [seconds]</summary>
public static class Program
{
    public static int Main(string[] args)
    {
        float seconds = args.Length > 0 ? float.Parse(args[0], CultureInfo.InvariantCulture) : 5f;
        Scenes.Register();
        SceneManager.LoadScene(0);
        Debug.Log("Scene loaded: " + SceneManager.GetActiveScene().name);
        EngineLoop.Run(seconds);
        EngineLoop.SendApplicationMessage("OnApplicationQuit");
        Debug.Log("Ran " + Time.frameCount + " frames, " + Time.time.ToString("0.00", CultureInfo.InvariantCulture) + " s");
        return 0;
    }
}
