// Does the Unity editor's part and no more: builds the scene that the scripts expect, runs its
// frames, and turns typed commands into key presses and clicks.
using System;
using System.Text;
using UnityEngine;
using UnityEngine.UI;

public static class Program
{
    const string Help = "Commands: up, down, left, right, load, safe, restart";

    public static Canvas canvas;
    public static GameManager gm;
    public static MainMenu menu;

    public static void Main()
    {
        Start();
        Console.WriteLine(Help);
        for (string line; (line = Console.ReadLine()) != null;)
        {
            Command(line.Trim());
            Console.Write(Screen());
        }
    }

    /// <summary>Builds the scene anew and runs its first frame.</summary>
    public static void Start()
    {
        Engine.Clear();
        Make<Camera>("MainCamera");
        canvas = Make<Canvas>();
        canvas.gameObject.AddComponent<CameraUI>();
        gm = Make<GameManager>("GameManager");
        gm.startPosition = new GameObject();
        gm.zed = Prefab("Zed", true);
        gm.cil = Prefab("Cil", false);
        gm.pac_man = Prefab("Player", false);
        gm.pac_man.AddComponent<movment>();
        gm.jidlo = Prefab("Jidlo", true);
        gm.prazdno = Prefab("Prazdne", false);
        gm.bomba = Prefab("Bomba", true);
        gm.safe = Make<Toggle>();
        gm.Energy = Make<Text>();
        gm.Energy.enabled = false;
        gm.win_end = Make<Text>();
        gm.win_end.enabled = false;
        gm.restart = new GameObject();
        menu = Make<MainMenu>("MainMenu");
        Engine.Frame();
    }

    static T Make<T>(string tag = null) where T : Component, new() => new GameObject { tag = tag }.AddComponent<T>();

    /// <summary>A prefab is inactive, so it is not in the scene; its Instantiate copies are.</summary>
    static GameObject Prefab(string tag, bool label)
    {
        var prefab = new GameObject { tag = tag };
        if (label) prefab.AddComponent<TextMesh>();
        prefab.SetActive(false);
        return prefab;
    }

    /// <summary>One command, one frame: an arrow key pressed in it, or a click before it.</summary>
    public static void Command(string command)
    {
        if (Enum.TryParse(command + "Arrow", true, out KeyCode key))
        {
            Engine.Frame(key);
            return;
        }
        try
        {
            switch (command)
            {
                case "load" when menu.gameObject.activeSelf: menu.LoadMap(); break;
                case "safe": gm.safe.isOn = !gm.safe.isOn; break;
                case "restart": gm.Restart(); break;
                default: Console.WriteLine(Help); break;
            }
        }
        catch (Exception e)
        {
            Console.WriteLine(e);
        }
        Engine.Frame();
    }

    /// <summary>The board from the objects' positions, the player as @, then the shown texts.</summary>
    public static string Screen()
    {
        var screen = new StringBuilder();
        var map = gm.jsonmap;
        if (map != null)
        {
            var cells = new string[map.SIRKA, map.VYSKA];
            var start = gm.startPosition.transform.position;
            foreach (var tag in new[] { "Prazdne", "Jidlo", "Zed", "Bomba", "Cil", "Player" })
                foreach (var o in GameObject.FindGameObjectsWithTag(tag))
                {
                    int x = (int)Math.Round(o.transform.position.x - start.x), y = (int)Math.Round(start.y - o.transform.position.y);
                    cells[x, y] = tag == "Player" ? "@" + cells[x, y] : tag[0] + o.GetComponent<TextMesh>()?.text;
                }
            for (int y = 0; y < map.VYSKA; y++, screen.AppendLine())
                for (int x = 0; x < map.SIRKA; x++)
                    screen.Append((cells[x, y] ?? ".").PadLeft(4));
        }
        if (gm.Energy.enabled) screen.AppendLine(gm.Energy.text);
        if (gm.win_end.enabled) screen.AppendLine(gm.win_end.text);
        return screen.ToString();
    }
}
