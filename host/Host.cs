// The start: does the engine's part for the game. It sets the platform settings, registers the two
// scenes, loads "Menu" and then reads commands, one a line:
//   click NAME        taps the named button (a path such as FigureContainer12/0/0 reaches objects
//                     the code made), then runs one frame
//   type NAME TEXT    types into the named input field and ends the edit
//   wait SECONDS      runs frames for that much game time
//   show              prints each shown text and placeholder sprite with its object's path
//   set FIELD VALUE   sets a StaticData field (showMovesOfAI true, playerProfil 2,3, ...)
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;

public static class Host
{
    public const string DefaultPrefsFile = "dicegame-prefs.json";
    public const string TrackingHost = "track.studio.example";

    public static void Main(string[] args)
    {
        Boot(args.Length > 0 ? args[0] : DefaultPrefsFile);
        string line;
        while ((line = Console.ReadLine()) != null)
        {
            // Like the engine's console, a fault in the game is printed and the game goes on.
            try
            {
                string answer = Execute(line);
                if (answer.Length > 0) { Console.WriteLine(answer); }
            }
            catch (Exception e) { Console.WriteLine(e); }
        }
    }

    /// <summary>Sets the platform up as a phone would, with the tracking stand-in, and loads the
    /// menu.</summary>
    public static void Boot(string prefsFile)
    {
        Application.identifier = "com.dicestudio.dicegame";
        Application.version = "1.0";
        Screen.width = 1080;
        Screen.height = 1920;
        Screen.dpi = 480;
        PlayerPrefs.UseFile(prefsFile);
        // The tracking server's stand-in answers for its host; an address set before (a test's)
        // stays.
        if (!WWW.addresses.ContainsKey(TrackingHost)) { WWW.addresses[TrackingHost] = TrackingServer.Start(); }
        Scenes.Register();
        Engine.LoadScene("Menu");
    }

    public static string Execute(string line)
    {
        string[] words = line.Trim().Split(new[] { ' ' }, 3, StringSplitOptions.RemoveEmptyEntries);
        if (words.Length == 0) { return string.Empty; }
        string arg = words.Length > 1 ? words[1] : string.Empty;
        switch (words[0])
        {
            case "click": return Click(arg) ? string.Empty : "cannot tap " + arg;
            case "type": return Type(arg, words.Length > 2 ? words[2] : string.Empty) ? string.Empty : "no input field " + arg;
            case "wait": Engine.Run(float.Parse(arg, CultureInfo.InvariantCulture)); return string.Empty;
            case "show": return string.Join(Environment.NewLine, Show());
            case "set": return Set(arg, words.Length > 2 ? words[2] : string.Empty) ? string.Empty : "no field " + arg;
            default: return "commands: click NAME, type NAME TEXT, wait SECONDS, show, set FIELD VALUE";
        }
    }

    /// <summary>A tap lands only on a shown button: active, enabled, with its image drawn.</summary>
    public static bool Click(string path)
    {
        GameObject go = Find(path);
        Button button = go == null ? null : go.GetComponentsInChildren<Button>().FirstOrDefault();
        Image image = button == null ? null : Own<Image>(button.gameObject);
        bool tapped = button != null && button.isActiveAndEnabled && image != null && image.enabled;
        if (tapped) { button.onClick.Invoke(); }
        Engine.Frame();
        return tapped;
    }

    public static bool Type(string path, string text)
    {
        GameObject go = Find(path);
        InputField field = go == null ? null : Own<InputField>(go);
        if (field == null || !field.isActiveAndEnabled) { return false; }
        field.text = text;
        field.onEndEdit.Invoke(text);
        Engine.Frame();
        return true;
    }

    /// <summary>Each active object's text and shown placeholder sprite, with its path.</summary>
    public static List<string> Show()
    {
        var lines = new List<string>();
        foreach (GameObject go in Engine.Objects.Where(o => o.activeInHierarchy))
        {
            Text text = Own<Text>(go);
            if (text != null && text.enabled && text.text.Length > 0) { lines.Add(PathOf(go) + ": " + text.text); }
            Image image = Own<Image>(go);
            if (image != null && image.enabled && image.sprite != null) { lines.Add(PathOf(go) + ": [" + image.sprite.name + "]"); }
        }
        return lines;
    }

    public static bool Set(string field, string value)
    {
        FieldInfo info = typeof(StaticData).GetField(field, BindingFlags.Public | BindingFlags.Static);
        if (info == null) { return false; }
        Type type = info.FieldType;
        object parsed = type == typeof(int[])
            ? value.Split(',').Select(v => int.Parse(v, CultureInfo.InvariantCulture)).ToArray()
            : Convert.ChangeType(value, type, CultureInfo.InvariantCulture);
        info.SetValue(null, parsed);
        return true;
    }

    /// <summary>The first segment names any live object (an active one first); the next ones
    /// name a child, or give its index.</summary>
    public static GameObject Find(string path)
    {
        string[] parts = path.Split('/');
        GameObject go = Engine.Objects.Where(o => o.name == parts[0]).OrderBy(o => o.activeInHierarchy ? 0 : 1).FirstOrDefault();
        foreach (string part in parts.Skip(1))
        {
            if (go == null) { return null; }
            Transform child = go.transform.Cast<Transform>().FirstOrDefault(t => t.name == part);
            int index;
            if (child == null && int.TryParse(part, out index) && index < go.transform.childCount) { child = go.transform.GetChild(index); }
            go = child == null ? null : child.gameObject;
        }
        return go;
    }

    static string PathOf(GameObject go)
    {
        return go.transform.parent == null ? go.name : PathOf(go.transform.parent.gameObject) + "/" + go.name;
    }

    /// <summary>A component the object itself holds, without growing one.</summary>
    static T Own<T>(GameObject go) where T : Component
    {
        return go.GetComponentsInChildren<T>().FirstOrDefault(c => c.gameObject == go);
    }
}
