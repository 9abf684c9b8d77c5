// The start of the game off-engine: builds and runs the main scene, then plays the presses given as
// arguments ("Class.method [arg]"), printing what the menu shows after the start and after each press.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;

public static class Program
{
    public static void Main(string[] args)
    {
        List<string> presses = new List<string>(args);
        // The PlayerPrefs file comes from GAME_PREFS, or else prefs.json; "--prefs path" overrides
        // both, and both words are removed so they are not played as presses.
        string prefs = Environment.GetEnvironmentVariable("GAME_PREFS") ?? "prefs.json";
        int p = presses.IndexOf("--prefs");
        if (p >= 0)
        {
            prefs = presses[p + 1];
            presses.RemoveRange(p, 2);
        }
        MainScene.Start(Path.GetFullPath(prefs));
        Console.WriteLine("== start\n" + MainScene.Show());
        for (int i = 0; i < presses.Count; i++)
        {
            List<string> words = new List<string>(presses[i].Split(' ', StringSplitOptions.RemoveEmptyEntries));
            while (i + 1 < presses.Count && !IsPress(presses[i + 1])) words.Add(presses[++i]);
            // "2" becomes int 2, "0.5" becomes float 0.5, and anything else stays a string; Press
            // then converts each to its parameter type.
            List<object> pressArgs = words.GetRange(1, words.Count - 1).ConvertAll(Parse);
            try
            {
                MainScene.Press(words[0], pressArgs.ToArray());
            }
            catch (Exception e)
            {
                // Invoke wraps the method's own exception, so the inner message is printed, and
                // the menu is still shown.
                Console.WriteLine("error: " + (e.InnerException ?? e).Message);
            }
            Console.WriteLine("== " + string.Join(" ", words) + "\n" + MainScene.Show());
        }
    }

    static bool IsPress(string s)
    {
        // "0.5" starts with a digit, so it stays an argument.
        return char.IsLetter(s[0]) && s.Contains('.');
    }

    static object Parse(string s)
    {
        int n;
        float f;
        if (int.TryParse(s, out n)) return n;
        if (float.TryParse(s, NumberStyles.Float, CultureInfo.InvariantCulture, out f)) return f;
        return s;
    }
}
