// The start: an optional first argument seeds Random. It loads "Start", then runs one frame per line of
// standard input, holding the keys named on it (an optional last word xN holds them N frames). When the
// input ends it prints what is on screen: each live object with a Renderer, its name, tag and position.
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;

if (args.Length > 0)
{
    Random.InitState(int.Parse(args[0]));
}
Scenes.Register();
SceneManager.LoadScene("Start");
Engine.Step();
string line;
while ((line = System.Console.ReadLine()) != null)
{
    string[] words = line.Split(' ', System.StringSplitOptions.RemoveEmptyEntries);
    bool repeat = words.Length > 0 && words[^1][0] == 'x';
    int frames = repeat ? int.Parse(words[^1].Substring(1)) : 1;
    KeyCode[] keys = words.Take(words.Length - (repeat ? 1 : 0)).Select(w => System.Enum.Parse<KeyCode>(w, true)).ToArray();
    for (int i = 0; i < frames; i++)
    {
        Engine.Step(keys);
    }
}
foreach (Renderer shown in Object.FindObjectsOfType<Renderer>())
{
    System.Console.WriteLine(shown.gameObject.name + " " + shown.tag + " " + shown.transform.position);
}
