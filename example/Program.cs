using System;
using System.Globalization;
using System.IO;
using IpApi;
using Lanlezo.Analytics.DeviceInfo;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

/// <summary>Plays Unity's part: registers the scenes, loads scene 0, runs the frame loop and plays a person's input
/// from a script. Usage: dotnet run --project example [script file]. A script line is one of:
///   wait SECONDS            run the frames for that long
///   click PATH              tap the button at that object path (GameObject.Find)
///   pause | resume | quit   the application goes to the background, comes back, ends
/// Without a file: answer the update pop-up with Update and play for 5 s.</summary>
public static class Program
{
    private const string DefaultScript = "wait 1\nclick AppUpdateNotifyPopupView(Clone)/BTN_Update\nwait 5\npause\nresume\nquit";

    public static int Main(string[] args)
    {
        string script = args.Length > 0 ? File.ReadAllText(args[0]) : DefaultScript;
        DeviceInfoManager.CountryApiUrl = CountryService.Start();
        Scenes.Register();
        SceneManager.LoadScene(0);
        Debug.Log("Scene loaded: " + SceneManager.GetActiveScene().name);
        foreach (string raw in script.Split('\n'))
        {
            string[] word = raw.Trim().Split(' ', 2);
            switch (word[0])
            {
                case "wait":
                    EngineLoop.Run(float.Parse(word[1], CultureInfo.InvariantCulture));
                    break;
                case "click":
                    Debug.Log("> click " + word[1]);
                    GameObject.Find(word[1]).GetComponent<Button>().Click();
                    break;
                case "pause":
                case "resume":
                    Debug.Log("> " + word[0]);
                    EngineLoop.SendApplicationMessage("OnApplicationPause", word[0] == "pause");
                    break;
                case "quit":
                    EngineLoop.SendApplicationMessage("OnApplicationQuit");
                    break;
            }
        }
        Debug.Log("Ran " + Time.frameCount + " frames, " + Time.time.ToString("0.00", CultureInfo.InvariantCulture) + " s, in scene " + SceneManager.GetActiveScene().name);
        return 0;
    }
}
