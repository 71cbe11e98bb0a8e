using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using TMPro;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

var (player, ui) = Build();
// Shared cursor into args; roll and move read their arguments by advancing it, so "roll Stealth
// 14" consumes three words.
int i = 0;
var commands = new Dictionary<string, Action>
{
    ["roll"] = () => { ui.ShowRollUI(args[i++]); player.RollDice(int.Parse(args[i++])); },
    ["move"] = () => player.MovePlayerToNode(int.Parse(args[i++])),
    ["end"] = player.MoveToEnd,
    ["credits"] = ui.RollCredits,
    ["gameover"] = ui.GameOver,
    ["restart"] = ui.Restart,
    ["quit"] = ui.Quit,
};
string shown = null;
while (i < args.Length)
{
    Console.WriteLine($"> {args[i]}");
    try
    {
        // The cursor is already past the word, so an unknown word, a missing argument or a bad
        // number is printed and the next word still runs.
        commands[args[i++]]();
    }
    catch (Exception e)
    {
        Console.WriteLine(e);
    }
    // Until the screen stands still for two seconds.
    for (int still = 0; still < 2 && player != null; still++)
    {
        // Once a scene load has destroyed the player, it compares equal to null in the loop's
        // check and time stops advancing.
        Engine.Run(1);
        string now = Screen();
        if (now != shown)
        {
            Console.WriteLine($"{Time.time:0}s {shown = now}");
            // Set to -1 so the increment brings it to 0, and two unchanged seconds must follow
            // this change.
            still = -1;
        }
    }
}

public partial class Program
{
    static readonly List<GameObject> screen = new();

    public static (PlayerManager, UIManager) Build()
    {
        // Loading a scene first destroys every object left from an earlier Build, which gives each
        // test a fresh scene.
        SceneManager.LoadScene("Chapter1");
        new GameObject("DialogueManager").AddComponent<DialogueManager>();
        new GameObject("DialogueTrigger").AddComponent<DialogueTrigger>().nextScene = "Chapter2";
        var player = Show("Player", true).AddComponent<PlayerManager>();
        player.dice = Show("Dice", true, -2).AddComponent<Rigidbody>();
        player.dice.isKinematic = true;
        player.choiceNodes = new List<GameObject> { Place("Node0", 4, 1, 4), Place("Node1", -4, 1, 6) };
        player.chapterEnd = Place("ChapterEnd", 0, 1, 12);
        player.fade = Show("chapterFade", false).AddComponent<Image>();
        var ui = new GameObject("Canvas").AddComponent<UIManager>();
        ui.rollUI = Show("rollUI", false).AddComponent<TextMeshProUGUI>();
        ui.diceResult = Show("diceResult", false);
        ui.diceResult.AddComponent<TextMeshProUGUI>();
        // As Unity's serializer does.
        foreach (var field in typeof(UIManager).GetFields(BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly))
        {
            // Fills each private field that UIManager declares: Image fields get an Image and the
            // rest get the GameObject, so each field must be one of these types or SetValue
            // throws; only fade starts active.
            var shown = Show(field.Name, field.Name == "fade");
            field.SetValue(ui, field.FieldType == typeof(Image) ? shown.AddComponent<Image>() : shown);
        }
        // fade2 starts fully opaque; other images keep the default alpha of 0.
        screen.Last(o => o.name == "fade2").GetComponentInChildren<Image>().color.a = 1;
        Engine.Run(1 / 60f);
        return (player, ui);
    }

    static GameObject Place(string name, float x, float y, float z) => new GameObject(name) { transform = { position = new Vector3(x, y, z) } };

    static GameObject Show(string name, bool active, float x = 0)
    {
        var shown = Place(name, x, 0, 0);
        shown.SetActive(active);
        screen.Add(shown);
        return shown;
    }

    static string Screen() => string.Join(", ", screen.Where(o => o.activeSelf).Select(o => $"{o.name} " + (o.GetComponentInChildren<TextMeshProUGUI>() is { } text
        ? text.text : o.GetComponentInChildren<Image>() is { } image ? $"alpha {image.color.a:0.00}" : $"{o.transform.position} {o.transform.eulerAngles}")));
}
