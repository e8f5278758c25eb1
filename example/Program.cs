using System;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The host: starts in the first scene, then reads a player's commands from standard input,
/// passes them to the engine stand-in's device and runs the frames.
/// </summary>
public static class Program
{
    public static void Main(string[] args)
    {
        Application.isMobilePlatform = args.Contains("--mobile");
        Scenes.Register();
        Host.Load("First");
        // GameSettings moves on to "rule" in the first frame; the second draws it
        Host.Frame();
        Host.Frame();
        string line;
        while ((line = Console.ReadLine()) != null)
        {
            Do(line);
        }
    }

    /// <summary>One command: click, down, drag, up, touch, key, wait, knock or show.</summary>
    public static void Do(string line)
    {
        string[] word = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        string scene = Host.Scene;
        try
        {
            switch (word.FirstOrDefault())
            {
                case null:
                    return;
                case "click":
                    Button button = Host.Live<Button>().FirstOrDefault(b => b.name == word[1]);
                    if (button == null)
                    {
                        Console.WriteLine("no active button " + word[1]);
                        return;
                    }
                    Click(button);
                    Host.Frame();
                    break;
                case "down":
                case "drag":
                case "up":
                    Point(word, 1);
                    Input.Hold(KeyCode.Mouse0, word[0] != "up");
                    Host.Frame();
                    break;
                case "touch":
                    Point(word, 2);
                    Input.HoldTouch(word[1] != "up");
                    Host.Frame();
                    break;
                case "key":
                    KeyCode key = Enum.Parse<KeyCode>(word[1]);
                    Input.Hold(key, true);
                    Host.Run(word.Length > 2 ? float.Parse(word[2]) : Host.Step);
                    Input.Hold(key, false);
                    break;
                case "wait":
                    Host.Run(float.Parse(word[1]));
                    break;
                case "knock":
                    Knock(int.Parse(word[1]));
                    Host.Frame();
                    break;
                case "show":
                    Show();
                    return;
                default:
                    Console.WriteLine("unknown command: " + line);
                    return;
            }
            // a newly loaded scene draws its first frame before the player acts
            if (Host.Scene != scene)
            {
                Host.Frame();
            }
        }
        catch (Exception e) when (e is FormatException || e is ArgumentException || e is IndexOutOfRangeException)
        {
            Console.WriteLine("cannot read: " + line);
        }
    }

    /// <summary>The UI event system's part: a click invokes the button's onClick.</summary>
    static void Click(Button button)
    {
        try
        {
            button.onClick.Invoke();
        }
        catch (Exception e)
        {
            Host.Errors.Add(e);
            Debug.Log(e);
        }
    }

    static void Point(string[] word, int at)
    {
        if (word.Length > at + 1)
        {
            // a press starts where the pointer already is
            Input.Move(float.Parse(word[at]), float.Parse(word[at + 1]), word[at - 1] == "down");
        }
    }

    /// <summary>The physics' part: the ball hits N standing pins, which tip over.</summary>
    static void Knock(int count)
    {
        GameObject ball = GameObject.Find("MainBall");
        foreach (pinScript pin in Host.Live<pinScript>().Where(p => p.GetStandFlag()).Take(count))
        {
            pin.transform.rotation = Quaternion.Euler(90, 0, 0);
            Host.Collide(pin.gameObject, ball);
        }
    }

    /// <summary>The renderer's part: what the screen shows.</summary>
    static void Show()
    {
        Console.WriteLine("scene: " + Host.Scene);
        foreach (Text text in Host.Live<Text>())
        {
            Console.WriteLine("  " + text.name + ": " + text.text?.Replace("\n", " | "));
        }
        Console.WriteLine("  images: " + string.Join(", ", Host.Live<Image>().Select(i => i.name)));
        foreach (string label in GUI.labels)
        {
            Console.WriteLine("  gui: " + label);
        }
    }
}
