// The host example: lays out the scene's part (the UI camera and the game's start object), runs
// the frames, reads commands from standard input and prints the screen. Log lines go to standard
// error, the screen to standard output.
using System;
using System.Globalization;
using UnityEngine;
using UnityEngine.EventSystems;

new GameObject("UICamera", typeof(Camera)).GetComponent<Camera>().orthographicSize = 3.75f;
new GameObject("GameMain", typeof(GameMain));
EngineHost.Run(0.1f);

string line;
while ((line = Console.ReadLine()) != null)
{
    var words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
    if (words.Length == 0)
    {
        continue;
    }
    switch (words[0])
    {
        case "screen":
            Console.Write(UIDump.Screen());
            break;
        case "click":
            if (words.Length < 2 || !EventSystem.ClickByName(words[1]))
            {
                Console.WriteLine("nothing visible to click: " + line);
            }
            // A screen opened by the click starts in the next frame and its rows in the one after.
            EngineHost.Run(2f / 60);
            break;
        case "press":
        case "release":
            // Canvas point, origin at the screen's centre, to screen pixels from the bottom left.
            var x = float.Parse(words[1], CultureInfo.InvariantCulture) + Screen.width / 2f;
            var y = float.Parse(words[2], CultureInfo.InvariantCulture) + Screen.height / 2f;
            Input.SetPointer(new Vector3(x, y, 0), words[0] == "press");
            EngineHost.Step();
            break;
        case "wait":
            EngineHost.Run(float.Parse(words[1], CultureInfo.InvariantCulture));
            break;
        case "background":
        case "foreground":
            EngineHost.Broadcast("OnApplicationPause", words[0] == "background");
            EngineHost.Step();
            break;
        default:
            Console.WriteLine("commands: screen, click NAME, press X Y, release X Y, wait SECONDS, background, foreground");
            break;
    }
}
