// The host's part: starts a scene, turns typed input into key presses, touches, clicks and presses, runs the frames and prints a status line a step.
using System;
using System.Linq;
using UnityEngine;

public static class Program
{
    /// <summary>
    /// Reads commands until input ends. On each line, a number sets how many frames to run (the
    /// last number counts, and the default is 1). Every other word is acted on at once, in order,
    /// so "key:Space 30" presses Space, then runs 30 frames, then prints the status.
    /// </summary>
    public static void Main(string[] args)
    {
        Start(args.Length > 0 ? args[0] : "Fighting1");
        string line;
        while ((line = Console.ReadLine()) != null)
        {
            int frames = 1;
            foreach (string word in line.Split(' ', StringSplitOptions.RemoveEmptyEntries))
            {
                if (int.TryParse(word, out int n)) frames = n;
                else Act(word);
            }
            Run(frames);
            Console.WriteLine(Status());
        }
    }

    /// <summary>Starting Fighting<n> sets the level played, as choosing a level would.</summary>
    public static void Start(string scene)
    {
        // "Fighting" is eight letters, so Fighting2 sets level 2; the bare name Fighting, with no
        // number after it, makes int.Parse throw.
        if (scene.StartsWith("Fighting")) GlobalModel.currentLevels = int.Parse(scene.Substring(8));
        // Seeding before the build makes every run draw the same random numbers from the start.
        UnityEngine.Random.InitState(1);
        Scenes.Load(scene);
    }

    /// <summary>key:K, touch:BUTTON, click:NAME, press:NAME or release:NAME.</summary>
    public static void Act(string action)
    {
        string[] part = action.Split(':');
        // An action with no colon gets an empty name.
        string arg = part.Length > 1 ? part[1] : "";
        GameObject target = GameObject.Find(arg);
        // Key names are parsed as KeyCode members and case counts, so key:Space works but
        // key:space is reported as unknown.
        if (part[0] == "key" && Enum.TryParse(arg, out KeyCode key)) Input.Press(key);
        else if (part[0] == "touch") EasyButton.Touch(arg);
        else if (part[0] == "click" && target != null) target.SendMessage("OnClick");
        else if (part[0] == "press" && target != null) target.SendMessage("OnPress", true);
        else if (part[0] == "release" && target != null) target.SendMessage("OnPress", false);
        else Console.WriteLine("unknown action or object: " + action);
    }

    public static void Run(int frames)
    {
        for (int i = 0; i < frames; i++) Engine.Step();
    }

    public static string Status()
    {
        string s = "frame " + Engine.frame + " " + Scenes.current;
        // The menu scene has no player or HUD, so its status line ends here; the longer line below
        // needs UIController._instance and the main camera.
        if (Scenes.current == "MainUI") return s + " outfit " + GlobalModel.playerClothses;
        GameObject player = GameObject.FindWithTag("Player");
        UIController ui = UIController._instance;
        return s + " player " + (player == null ? "-" : player.transform.position.x.ToString("F2") + "," + player.transform.position.y.ToString("F2"))
            + " HP " + GlobalModel.playerHP + " MP " + GlobalModel.playerMP + " coins " + GlobalModel.coinCount + " diamonds " + GlobalModel.diamond
            + " score " + GlobalModel.score + "/" + GlobalModel.highGrade + " bossLevel " + GlobalModel.bossLevel + " speed " + GlobalModel.speed.ToString("F2")
            + " boss " + (PlayerController.isCloseBoss ? "on" : "off") + " bossHP " + ui.bossHP.GetComponent<UISlider>().value.ToString("F2")
            + " camera " + Camera.main.transform.position.x.ToString("F2")
            + (UIController.isPause ? " PAUSE" : "") + (ui.victoryUI.activeSelf ? " VICTORY" : "") + (ui.failedUI.activeSelf ? " FAILED" : "")
            + " outfit " + GlobalModel.playerClothses + " enemies " + Count(t => t == "Enemy" || t == "BossEnemy") + " bullets " + Count(t => t == "Effect1")
            + " ground " + Count(t => t.StartsWith("Way") || t.StartsWith("Path") || t == "Boss");
    }

    /// <summary>
    /// Only active objects are counted, so pieces that are set inactive are left out of the totals.
    /// </summary>
    static int Count(Func<string, bool> tag)
    {
        return Engine.objects.Count(o => o.activeInHierarchy && tag(o.tag));
    }
}
