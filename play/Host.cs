/*
 * Runs the game scripts as a console program, one command a line, until input ends or
 * Application.Quit sets hasQuit. Load builds the scene of a build index, 0 without an argument. Do
 * turns a command into queued input or a button click, advances PlayerLoop and returns Screen's
 * text, or the command list for anything it doesn't know. The tests drive the game through these
 * same two methods.
 */
using System.Globalization;
using System.Text;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

// The start: does the engine player's part in a console, one typed command a line, the screen printed after each.
public static class Host
{
    const string Commands = "commands: wait SECONDS | key space | key escape | tap left | tap right | swipe up | swipe down | click BUTTON\n";

    static void Main(string[] args)
    {
        Console.Write(Commands + Load(args.Length > 0 ? int.Parse(args[0]) : 0));
        for (string line; !Application.hasQuit && (line = Console.ReadLine()) != null;)
            Console.Write(Do(line));
    }

    public static string Load(int buildIndex)
    {
        Scenes.Register();
        PlayerLoop.Load(buildIndex);
        return Screen();
    }

    public static string Do(string command)
    {
        // Splits at the first space only, so a button name after click may hold spaces; a blank
        // line gives an empty first word and falls to default, printing the command list.
        var words = command.Trim().Split(' ', 2);
        var arg = words.Length > 1 ? words[1] : "";
        switch (words[0])
        {
            case "wait" when float.TryParse(arg, NumberStyles.Float, CultureInfo.InvariantCulture, out var seconds):
                // One step per 0.02 seconds, rounded, whatever timeScale is: wait 5.1 gives 255
                // steps, and zero or less gives none.
                for (int i = (int)Math.Round(seconds / 0.02); i > 0; i--) PlayerLoop.Step();
                break;
            case "key" when arg is "space" or "escape":
                Input.Press(arg == "space" ? KeyCode.Space : KeyCode.Escape);
                PlayerLoop.Step();
                break;
            case "tap" when arg is "left" or "right":
                Touch(new Vector2(arg == "left" ? 270 : 810, 960), 0);
                break;
            case "swipe" when arg is "up" or "down":
                Touch(new Vector2(540, 960), arg == "up" ? 600 : -600);
                break;
            case "click" when GameObject.Find(arg)?.GetComponent<Button>() is Button button:
                button.onClick.Invoke();
                PlayerLoop.Step();
                break;
            default:
                return Commands;
        }
        return Screen();
    }

    static void Touch(Vector2 at, float up)
    {
        // Input hands out one queued frame per step, so the touch start and the touch end need a
        // step each.
        Input.Drag(at, new Vector2(at.x, at.y + up));
        PlayerLoop.Step();
        PlayerLoop.Step();
    }

    static string Screen()
    {
        var screen = new StringBuilder($"scene {SceneManager.GetActiveScene().buildIndex}\n");
        var shown = PlayerLoop.objects.Where(o => o.activeSelf).ToList();
        foreach (var o in shown)
        {
            if (o.GetComponent<Text>() is Text text && text.enabled) screen.Append($"{o.name}: {text.text}\n");
            if (o.GetComponent<Animator>() is Animator anim)
                screen.Append($"player: {o.transform.position} {anim.state}{string.Concat(anim.parameters.Select(p => $" {p.Key}={p.Value}"))}\n");
        }
        return screen.Append("buttons: " + string.Join(" ", shown.Where(o => o.GetComponent<Button>() != null).Select(o => o.name)) + "\n").ToString();
    }
}
