using System.Globalization;
using System.IO;
using IpApi;
using Lanlezo.Analytics.DeviceInfo;
using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>Plays Unity's part: registers the scenes, loads scene 0, runs the frame loop and plays a person's input
/// from a script (see InputScript). Usage: dotnet run --project example [script file]. Without a file: answer the
/// update pop-up, play for 5 s, go to the background and back, quit.</summary>
public static class Program
{
    private static readonly string[] DefaultScript =
        { "wait 1", "click AppUpdateNotifyPopupView(Clone)/BTN_Update", "wait 5", "pause", "resume", "quit" };

    public static int Main(string[] args)
    {
        DeviceInfoManager.CountryApiUrl = CountryService.Start();
        Lanlezo.Core.ServerVerifier.Common.EndpointVerifier = Lanlezo.Core.ExtensionMethod.EncodeToBase64(ReceiptServer.ReceiptService.Start());
        if (args.Length > 0 && args[0] == "sdk") return SdkExample.Run();
        Scenes.Register();
        SceneManager.LoadScene(0);
        Debug.Log("Scene loaded: " + SceneManager.GetActiveScene().name);
        InputScript.Run(args.Length > 0 ? File.ReadAllLines(args[0]) : DefaultScript);
        Debug.Log("Ran " + Time.frameCount + " frames, " + Time.time.ToString("0.00", CultureInfo.InvariantCulture) + " s, in scene " + SceneManager.GetActiveScene().name);
        return 0;
    }
}
