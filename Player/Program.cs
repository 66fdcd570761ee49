// The start: does the host's part that Unity would do. It registers the scenes, loads the Menu, runs
// frames and turns each line of standard input into what a player does; README.md lists the commands.
// An optional first argument seeds Random, so that a session can be repeated.
using System;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public static class Program
{
    private const float FrameLength = 0.02f;

    public static void Main(string[] args)
    {
        if (args.Length > 0)
        {
            UnityEngine.Random.InitState(int.Parse(args[0]));
        }
        Start();
        string line;
        while (!Host.QuitRequested && (line = Console.ReadLine()) != null)
        {
            Run(line);
        }
    }

    public static void Start()
    {
        Scenes.Register();
        SceneManager.LoadScene("Menu");
        Host.Frame(FrameLength);
    }

    // Every command but wait, show and shot is followed by one frame, in which the game sees it.
    public static void Run(string line)
    {
        string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        try
        {
            switch (words.FirstOrDefault())
            {
                case null:
                    return;
                case "call":
                    Call(Find(words[1]), words[2], words.Length > 3 ? words[3] : null);
                    break;
                case "slide":
                    Find(words[1]).GetComponent<Slider>().value = Number(words[2]);
                    break;
                case "mouse":
                    Host.SetPointer(new Vector3(Number(words[1]), Number(words[2]), 0));
                    break;
                case "click":
                    Host.PressMouse(int.Parse(words[1]));
                    break;
                case "key":
                    Host.PressKey(Enum.Parse<KeyCode>(words[1]));
                    break;
                case "inspect":
                    Host.Inspect(Find(words[1]), string.Join(" ", words.Skip(2)));
                    break;
                case "wait":
                    for (int frames = (int)Math.Round(Number(words[1]) / FrameLength); frames > 0; frames--)
                    {
                        Host.Frame(FrameLength);
                    }
                    return;
                case "show":
                    Show();
                    return;
                case "shot":
                    Shot(words[1]);
                    return;
                default:
                    throw new ArgumentException("Unknown command: " + line);
            }
            Host.Frame(FrameLength);
        }
        catch (TargetInvocationException e)
        {
            Console.WriteLine(e.InnerException);
        }
        catch (Exception e)
        {
            Console.WriteLine(e.Message);
        }
    }

    private static GameObject Find(string name)
    {
        return GameObject.Find(name) ?? throw new ArgumentException("No active object named " + name);
    }

    private static float Number(string text)
    {
        return float.Parse(text, CultureInfo.InvariantCulture);
    }

    // As a UI control wired to a script's method: a button (no argument), an input field (its text)
    // or a toggle (its number).
    private static void Call(GameObject target, string method, string argument)
    {
        foreach (MonoBehaviour script in target.GetComponentsInChildren<MonoBehaviour>().Where(s => s.gameObject == target))
        {
            MethodInfo info = script.GetType().GetMethod(method);
            if (info != null)
            {
                info.Invoke(script, argument == null ? null : new[] { Convert.ChangeType(argument, info.GetParameters()[0].ParameterType, CultureInfo.InvariantCulture) });
                return;
            }
        }
        throw new ArgumentException($"No {method} on {target.name}");
    }

    // Each Text that a player would see: on an active object, under no disabled Canvas.
    private static void Show()
    {
        foreach (Text text in Find("UI").GetComponentsInChildren<Text>().Where(t => Seen(t.transform)))
        {
            Console.WriteLine($"{text.gameObject.name}: {text.text}");
        }
    }

    private static bool Seen(Transform t)
    {
        Canvas canvas = t.GetComponent<Canvas>();
        return t.gameObject.activeSelf && (canvas == null || canvas.enabled) && (t.parent == null || Seen(t.parent));
    }

    // The map texture's first row holds the map's top row, which a PNG would draw last: flip it.
    private static void Shot(string file)
    {
        Texture2D map = Find("TileMap").GetComponent<MeshRenderer>().sharedMaterials[0].mainTexture;
        Texture2D picture = new Texture2D(map.width, map.height);
        for (int y = 0; y < map.height; y++)
        {
            picture.SetPixels(0, map.height - 1 - y, map.width, 1, map.GetPixels(0, y, map.width, 1));
        }
        File.WriteAllBytes(file, picture.EncodeToPNG());
    }
}
