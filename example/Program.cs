// The start: does the engine's part on the stand-ins in stubs/: builds each scene's objects, runs frames, turns typed lines into clicks.
using System;
using System.Globalization;
using UnityEngine;
using UnityEngine.UI;

public static class Program
{
    static string[] inspector; // [UnityGameId [chartboostAppID chartboostAppSignature]]
    public static Loading Loader;
    public static RewardedVideoTest WatchVideo;

    public static void Start(string[] args)
    {
        inspector = args;
        Engine.buildScenes = new[] { "Assets/Scenes/Menu.unity", "Assets/Scenes/Gameplay.unity" };
        // Engine.LoadScene destroys every behaviour whose object is not kept, so each loaded scene
        // gets fresh Loading and WatchVideo objects and a new AdsManager here.
        Engine.SceneLoaded = () => BuildScene();
        BuildScene();
        Engine.Frame();
    }

    public static AdsManager BuildScene()
    {
        AdsManager ads = new GameObject("AdsManager").AddComponent<AdsManager>();
        // Chartboost's ID and signature are set only when all three arguments are given; with two,
        // the second is ignored.
        if (inspector.Length > 0) ads.UnityGameId = inspector[0];
        if (inspector.Length > 2)
        {
            ads.chartboostAppID = inspector[1];
            ads.chartboostAppSignature = inspector[2];
        }
        Loader = new GameObject("Loading").AddComponent<Loading>();
        Loader.LoadingPercentage = new GameObject("LoadingPercentage").AddComponent<Text>();
        Loader.LoadingFiller = new GameObject("LoadingFiller").AddComponent<Image>();
        WatchVideo = new GameObject("WatchVideo").AddComponent<RewardedVideoTest>();
        WatchVideo.noVideoEffect = new GameObject("NoVideoEffect");
        return ads;
    }

    static void Main(string[] args)
    {
        Start(args);
        string line;
        while ((line = Console.ReadLine()) != null)
        {
            // A count of 2 keeps everything after the first space as the argument: "wait 1.5"
            // gives "wait" and "1.5", while a bare "load" gives one word and a null argument.
            string[] word = line.Trim().Split(' ', 2);
            // Safe logs a thrown error, such as a bad number for wait, and the loop goes on; each
            // line then runs one more frame.
            Engine.Safe(() => Command(word[0], word.Length > 1 ? word[1] : null));
            Engine.Frame();
        }
    }

    static void Command(string command, string argument)
    {
        int index;
        switch (command)
        {
            case "banner": AdsManager.Instance.ShowBanner(); break;
            case "hidebanner": AdsManager.Instance.HideBanner(); break;
            case "interstitial": AdsManager.Instance.ShowInterstitial(); break;
            case "video": WatchVideo.watchVideoOnClick(); break;
            case "load" when argument != null:
                // A numeric argument is taken as a build index, so "load 1" loads Gameplay.
                if (int.TryParse(argument, out index)) Loader.LoadScene(index);
                else Loader.LoadScene(argument);
                break;
            // Invariant culture makes "0.5" parse the same in every locale; Run turns it into 5
            // frames.
            case "wait" when argument != null: Engine.Run(float.Parse(argument, CultureInfo.InvariantCulture)); break;
            default: Console.WriteLine("Commands: banner, hidebanner, interstitial, video, load NAME|INDEX, wait SECONDS"); break;
        }
    }
}
