// The start: loads the game's scene into the stand-in host, then plays the commands read from
// standard input, one a line (see README), into it.
using System;
using System.Globalization;
using System.Reflection;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public static class Program {
    public static void Main() {
        Scene.Start();
        string line;
        while ((line = Console.ReadLine()) != null) Do(line);
    }

    public static void Do(string line) {
        string[] words = line.Trim().Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
        if (words.Length == 0 || words[0].StartsWith("#")) return;
        Console.WriteLine("> " + line.Trim());
        switch (words[0]) {
            case "swipe": Swipe(words[1]); break;
            case "tap": Touch(Center, 1); Touch(Center, 0); break;
            case "press": Press(words[1], words[2], words.Length > 3 ? words[3] : null); break;
            case "key": Input.PressKey((KeyCode)Enum.Parse(typeof(KeyCode), words[1], true)); Host.Frame(); break;
            case "wait": Host.Run(float.Parse(words[1], CultureInfo.InvariantCulture)); break;
            case "screen": Console.Write(Screen()); break;
            default: Console.WriteLine("unknown command: " + words[0]); break;
        }
    }

    static readonly Vector3 Center = new Vector3(540, 960, 0);

    // held = 1: the finger touches the screen for a frame; 0: it has left it
    static void Touch(Vector3 position, int held) {
        Input.SetMouse(position, held == 1);
        Host.Frame();
    }

    static void Swipe(string direction) {
        Vector3 step = direction == "up" ? new Vector3(0, 60, 0) : direction == "down" ? new Vector3(0, -60, 0)
            : direction == "left" ? new Vector3(-60, 0, 0) : new Vector3(60, 0, 0);
        for (int i = 0; i < 4; i++) Touch(Center + step * i, 1);
        Touch(Center + step * 3, 0);
    }

    // a UI button's click: the public method of that name on the scene's active component of that class,
    // handled after the new scripts' Start, as in a frame; refused while the button that carries it can't be pressed
    static void Press(string component, string method, string argument) {
        Host.StartScripts();
        Button button;
        if (Scene.buttons.TryGetValue(component + " " + method, out button)
            && !(button.gameObject.activeInHierarchy && button.interactable && Drawn(button.transform))) {
            Console.WriteLine("press refused: " + button.name + " is hidden or greyed out");
            return;
        }
        foreach (Component c in UnityEngine.Object.FindObjectsOfType<Component>()) {
            if (c.GetType().Name != component) continue;
            MethodInfo m = c.GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.Public);
            if (m == null) { Console.WriteLine("no public method " + method + " on " + component); return; }
            ParameterInfo[] ps = m.GetParameters();
            object[] args = ps.Length == 0 ? new object[0] : new[] { Argument(ps[0].ParameterType, argument) };
            m.Invoke(c, args);
            Host.Frame();
            return;
        }
        Console.WriteLine("no active " + component + " in the scene");
    }

    static object Argument(Type type, string argument) {
        if (type == typeof(PointerEventData)) return new PointerEventData();
        if (type == typeof(int)) return int.Parse(argument);
        if (type == typeof(float)) return float.Parse(argument, CultureInfo.InvariantCulture);
        if (type == typeof(bool)) return bool.Parse(argument);
        if (type == typeof(GameObject)) return GameObject.Find(argument);
        return argument;
    }

    // what the screen shows: each active UI text, and where the snake's head is
    public static string Screen() {
        string shown = "";
        foreach (Text t in UnityEngine.Object.FindObjectsOfType<Text>())
            if (t.isActiveAndEnabled && t.text != "" && Drawn(t.transform)) shown += t.name + ": " + t.text.Replace("\n", " ") + "\n";
        GameObject head = GameObject.FindWithTag("Player");
        if (head != null) shown += "Snake head: " + head.transform.position + "\n";
        return shown;
    }

    // a disabled canvas draws nothing of what it holds
    static bool Drawn(Transform t) {
        for (; t != null; t = t.parent)
            if (t.GetComponent<Canvas>() != null && !t.GetComponent<Canvas>().enabled) return false;
        return true;
    }
}
