// The start: loads the menu, then runs each line of standard input as held input for N frames.
using System;
using System.Linq;
using UnityEngine;

Scenes.Start();
string line;
while ((line = Console.ReadLine()) != null)
{
    // Input is cleared for every line, so a key held on one line is released on the next unless it
    // is named again.
    Input.horizontal = Input.vertical = 0;
    Input.jump = Input.mouseDown = false;
    bool play = false;
    int frames = 1;
    string unknown = null;
    foreach (string word in line.Split(' ', StringSplitOptions.RemoveEmptyEntries))
        switch (word)
        {
            case "left": Input.horizontal = -1; break;
            case "right": Input.horizontal = 1; break;
            case "up": Input.vertical = 1; break;
            case "jump": Input.jump = true; break;
            case "click": Input.mouseDown = true; break;
            case "play": play = true; break;
            // A number sets how many frames to run, and the last one wins; any other word fails
            // TryParse, and only the first such word is kept for the message.
            default: if (!int.TryParse(word, out frames)) unknown ??= word; break;
        }
    if (unknown != null)
    {
        Console.WriteLine($"unknown word: {unknown}");
        // A line with an unknown word runs no frames, though its input stays reset.
        continue;
    }
    if (play) // As the menu's Play button's onClick would, while the menu shows.
        Engine.roots.Select(g => g.GetComponent<MainMenu>()).FirstOrDefault(m => m != null)?.PlayGame();
    for (int i = 0; i < frames; i++)
        Engine.RunFrame();
    Console.WriteLine($"t={Time.time:0.00} | " + string.Join(" | ", Engine.roots.Select(Describe)));
}

static string Describe(GameObject g)
{
    Vector3 p = g.transform.position;
    // A Character's health is used first and an EnnemyAI's otherwise; an object with neither
    // prints no health.
    float? health = g.GetComponent<Character>()?.health ?? g.GetComponent<EnnemyAI>()?.health;
    return $"{g.name} ({p.x:0.00}, {p.y:0.00})" + (health == null ? "" : $" health {health}")
        + (g.GetComponent<AudioSource>()?.isPlaying == true ? " playing" : "");
}
