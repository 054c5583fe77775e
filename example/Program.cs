/*
 * Drives the game as a text loop. Main registers the scene builders and loads the starting scene.
 * For each input line it runs Command and then prints Status. A click or a hold advances the
 * engine by frames, while gizmos only sends a message. Status reads the resulting scene back by
 * finding objects by name and tag and reading the static game state, and it is printed after every
 * line, even one that was rejected.
 */
using System;
using System.Globalization;
using System.Linq;
using System.Reflection;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The start: does Unity's part. Reads one command a line from standard input, runs it, and prints
/// one status line; ends at the end of input or when the game quits. The first argument names the
/// first scene (default 0).
/// </summary>
public static class Program
{
    //Methods
    public static void Main(string[] args)
    {
        Scenes.Register();
        // int.Parse throws on a non-numeric argument, and Load looks the index up in the scene
        // table, so an index with no registered builder throws.
        Engine.Load(args.Length > 0 ? int.Parse(args[0]) : 0);
        string line;
        // quit is tested before the next read, so once a command makes the game quit, the loop
        // ends without waiting for more input.
        while (!Engine.quit && (line = Console.ReadLine()) != null)
        {
            Command(line);
            Console.WriteLine(Status());
        }
    }

    //click NAME, hold KEYS SECONDS, gizmos
    public static void Command(string line)
    {
        // Empty entries are dropped, so repeated spaces are harmless. An empty line leaves verb
        // null and reaches the unknown-command branch, as does a known verb with the wrong word
        // count.
        string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        string verb = words.FirstOrDefault();
        if (verb == "click" && words.Length == 2)
        {
            ButtonController buttons = GameObject.Find("Canvas")?.GetComponent<ButtonController>();
            // The name must match, case included, a public instance method declared on
            // ButtonController itself; DeclaredOnly excludes inherited methods such as those of
            // MonoBehaviour.
            MethodInfo button = typeof(ButtonController).GetMethod(words[1], BindingFlags.Instance | BindingFlags.Public | BindingFlags.DeclaredOnly);
            if (buttons == null || button == null)
            {
                Console.Error.WriteLine("no button " + words[1]);
                return;
            }
            button.Invoke(buttons, null);
            // One frame runs after the click so that its effects show in the status line,
            // including a scene load, which the engine applies at the end of a frame.
            Engine.Frame();
        }
        else if (verb == "hold" && words.Length == 3)
        {
            // Keys are letters in any case, optionally separated by dashes: "w-d" becomes W and D.
            // A letter that KeyCode lacks makes Enum.Parse throw.
            Engine.keys.UnionWith(words[1].ToUpperInvariant().Where(k => k != '-').Select(k => Enum.Parse<KeyCode>(k.ToString())));
            // The invariant culture makes "0.5" parse the same on every machine; Run turns it into
            // Math.Round(0.5 / 0.02) = 25 frames.
            Engine.Run(float.Parse(words[2], CultureInfo.InvariantCulture));
            // Clearing afterwards means the keys are held only for this one command.
            Engine.keys.Clear();
        }
        else if (verb == "gizmos")
        {
            Engine.Broadcast("OnDrawGizmosSelected");
        }
        else
        {
            Console.Error.WriteLine("unknown command: " + line);
        }
    }

    //What the screen would show
    public static string Status()
    {
        // The trail test scene has no Player, so its Trail object stands in. With neither, the
        // origin is used as the position that distances are measured from.
        GameObject player = GameObject.Find("Player") ?? GameObject.Find("Trail");
        Vector3 here = player == null ? new Vector3() : player.transform.position;
        GameObject canvas = GameObject.Find("Canvas");
        GameObject bar = GameObject.Find("HungerBar");
        GameObject highscore = GameObject.Find("Highscore");
        GameObject loading = GameObject.Find("Loading");
        GameObject model = GameObject.Find("PlayerObj");
        GameObject[] veggies = GameObject.FindGameObjectsWithTag("Veggie"), traps = GameObject.FindGameObjectsWithTag("Trap");
        // Vegetables and traps are ranked together by distance from that position, so nearest is
        // the closest object of either kind.
        GameObject nearest = veggies.Concat(traps).OrderBy(o => (o.transform.position - here).magnitude).FirstOrDefault();
        // Only direct children of the Canvas that are set active themselves are listed, by name in
        // child order, for example "Highscore,TutorialUI,HungerBar,Loading".
        string ui = canvas == null ? "" : string.Join(",", Enumerable.Range(0, canvas.transform.childCount)
            .Select(canvas.transform.GetChild).Where(c => c.gameObject.activeSelf).Select(c => c.name));
        // Each missing object prints as "-". When no Highscore object is found, the null chain
        // makes the text empty quotes.
        return "scene " + Engine.loadedScene + " time " + Number(Engine.time)
            + " player " + (player == null ? "-" : Number(here.x) + " " + Number(here.y) + " " + Number(here.z))
            + " hunger " + Number(StaticController.hunger) + " bar " + (bar == null ? "-" : Number(bar.transform.localScale.x))
            + " score " + StaticController.score + " text \"" + highscore?.GetComponent<TextMeshProUGUI>().text + "\""
            + " loading " + (loading == null ? "-" : Number(loading.GetComponent<Slider>().value))
            + " trapped " + Flag(StaticController.trapped) + " pull " + Flag(StaticController.pull)
            + " invincible " + Flag(StaticController.invincible) + " crown " + Flag(GameObject.Find("Crown") != null)
            + " ui " + (ui == "" ? "-" : ui)
            + " veggies " + veggies.Length + " traps " + traps.Length
            + " moles " + GameObject.FindGameObjectsWithTag("Mole").Length
            + " nearest " + (nearest == null ? "-" : nearest.name + " " + Number(nearest.transform.position.x) + " " + Number(nearest.transform.position.z))
            + " facing " + (model == null ? "-" : Number(model.transform.forward.x) + " " + Number(model.transform.forward.z));
    }

    private static string Number(double value)
    {
        // At most two decimals, trailing zeros dropped, and a dot as separator: 1.236 gives "1.24"
        // and 3.0 gives "3".
        return value.ToString("0.##", CultureInfo.InvariantCulture);
    }

    private static string Flag(bool value)
    {
        // Lower case, unlike bool.ToString, which gives "True".
        return value ? "true" : "false";
    }
}
