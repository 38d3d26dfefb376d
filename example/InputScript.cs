using System.Globalization;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

/// <summary>Plays a person's input from a script, one command a line: <c>joystick &lt;h&gt; &lt;v&gt; &lt;seconds&gt;</c>
/// (holds the stick, then lets go), <c>tap &lt;seconds&gt; [x y]</c> (one finger on the screen, at that screen point),
/// <c>click &lt;path&gt;</c> (taps the button at that object path), <c>show &lt;path&gt;</c> (logs the text the object at
/// that path shows, an image's fill, or where it stands; a canvas's scale too), <c>wait &lt;seconds&gt;</c>, <c>tapad</c> (taps the full-screen ad on
/// screen), <c>pause</c>/<c>resume</c>/<c>quit</c> (the
/// application goes to the background, comes back, ends; it ends after the last line too); <c>#</c> starts a comment. After each command it logs the money and the
/// unlock zones' payment.</summary>
public static class InputScript
{
    public static void Run(string[] lines)
    {
        bool quit = false;
        foreach (string line in lines.Select(l => l.Split('#')[0].Trim()).Where(l => l != ""))
        {
            string[] p = line.Split(' ', System.StringSplitOptions.RemoveEmptyEntries);
            float F(int i) => float.Parse(p[i], CultureInfo.InvariantCulture);
            string path = line.Substring(p[0].Length).Trim();
            switch (p[0])
            {
                case "click":
                    GameObject.Find(path).GetComponent<Button>().Click();
                    break;
                case "pause":
                case "resume":
                    EngineLoop.SendApplicationMessage("OnApplicationPause", p[0] == "pause");
                    break;
                case "quit":
                    EngineLoop.SendApplicationMessage("OnApplicationQuit");
                    break;
                case "joystick":
                    Joystick stick = Object.FindObjectOfType<Joystick>();
                    stick.SetInput(F(1), F(2));
                    EngineLoop.Run(F(3));
                    stick.SetInput(0f, 0f);
                    break;
                case "tap":
                    Vector2 at = p.Length > 3 ? new Vector2(F(2), F(3)) : Vector2.zero;
                    Input.SetTouches(new Touch { phase = TouchPhase.Began, position = at });
                    EngineLoop.Run(F(1));
                    Input.SetTouches(new Touch { phase = TouchPhase.Ended, position = at });
                    break;
                case "show":
                    GameObject shown = GameObject.Find(path);
                    string text = !shown ? null : shown.GetComponent<TMPro.TMP_Text>()?.text ?? shown.GetComponent<Text>()?.text;
                    Image image = shown ? shown.GetComponent<Image>() : null;
                    Debug.Log(path + ": " + (!shown ? "not shown" : text != null ? '"' + text + '"' : image ? "fill " + image.fillAmount.ToString("0.00", CultureInfo.InvariantCulture)
                        : "at " + shown.transform.position));
                    if (shown && shown.GetComponent<Canvas>()) Debug.Log($"{path}: scale {shown.transform.localScale.x:0.00}, scale factor {shown.GetComponent<Canvas>().scaleFactor:0.00}");
                    break;
                case "wait":
                    EngineLoop.Run(F(1));
                    break;
                case "tapad":
                    MaxSdk.TapAd();
                    break;
                default:
                    throw new InvalidDataException("Unknown script command: " + line);
            }
            Debug.Log($"[{line}] {Status()}");
            quit |= p[0] == "quit";
        }
        if (!quit) EngineLoop.SendApplicationMessage("OnApplicationQuit");
    }

    private static string Status()
    {
        if (!PlayerManager.Instance) return "t=" + Time.time.ToString("0.0", CultureInfo.InvariantCulture) + " s";
        var zones = Object.FindObjectsOfType<UnlockZone>(true).Where(z => z.Cost > 0)
            .Select(z => $"{z.name} paid {z.CurrentCost}/{z.Cost}" + (z.IsZoneUnlocked ? " (unlocked)" : ""));
        return $"t={Time.time.ToString("0.0", CultureInfo.InvariantCulture)} s, money {PlayerManager.Instance.TotalMoney}; " + string.Join("; ", zones)
            + GameScene.PatientsStatus() + GameScene.PharmacyStatus() + GameScene.ERStatus();
    }
}
