/*
 * Exercises the built game through xUnit: each test gets a fresh instance whose constructor
 * captures console output and rebuilds the scene. Each test then drives PlayerManager and
 * UIManager directly and advances the engine with Engine.Run before checking transforms, texts,
 * active flags, image alpha and printed output. Engine time is never reset, so it keeps running
 * across tests.
 */
using System;
using System.Reflection;
using UnityEngine;
using Xunit;

// One class, as the engine's state is global.
public class GameTests
{
    readonly System.IO.StringWriter output = new();
    readonly PlayerManager player;
    readonly UIManager ui;

    public GameTests()
    {
        Console.SetOut(output);
        (player, ui) = Program.Build();
    }

    /// <summary>
    /// Reads a private UIManager field by name; dynamic lets callers use the members of either an
    /// Image or a GameObject.
    /// </summary>
    dynamic Field(string name) => typeof(UIManager).GetField(name, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(ui);

    [Fact]
    public void Roll()
    {
        ui.ShowRollUI("Stealth");
        Assert.Equal("Rolling for Stealth", ui.rollUI.text);
        // Set beforehand so that the later assertion shows the roll clears it.
        DialogueManager.instance._rolling = true;
        player.RollDice(14);
        Engine.Run(2.5f);
        var dice = player.dice.transform;
        Assert.Equal(new Vector3(-35, 180, 180), dice.eulerAngles);
        Assert.Equal(new Vector3(3, 0, 0), dice.position);
        Assert.Equal("14", ui.diceResult.GetComponentInChildren<TMPro.TextMeshProUGUI>().text);
        Assert.False(DialogueManager.instance._rolling);
        Engine.Run(2);
        Assert.False(ui.rollUI.gameObject.activeSelf || ui.diceResult.activeSelf);
        Engine.Run(1.5f);
        // The dice is back at x -2, where Build placed it.
        Assert.Equal(new Vector3(-2, 0, 0), dice.position);
        player.RollDice(5);
        Engine.Run(2.5f);
        Assert.Equal(Vector3.zero, dice.eulerAngles);
    }

    [Fact]
    public void MoveThenEndOfChapter()
    {
        // Only two choice nodes exist, so index 2 must throw and leave the player in place.
        Assert.Throws<ArgumentOutOfRangeException>(() => player.MovePlayerToNode(2));
        Engine.Run(1);
        Assert.Equal(Vector3.zero, player.transform.position);
        player.MovePlayerToNode(1);
        Engine.Run(1);
        Assert.Equal(new Vector3(-4, 0, 6), player.transform.position);
        player.MoveToEnd();
        Engine.Run(4);
        Assert.Equal(new Vector3(0, 0, 12), player.transform.position);
        Assert.True(player.fade.color.a >= 1);
        // Chapter2 is the nextScene that Build gave the DialogueTrigger.
        Assert.Contains("Loaded scene Chapter2", output.ToString());
    }

    [Fact]
    public void Credits()
    {
        ui.RollCredits();
        Engine.Run(6.5f);
        Assert.True(Field("fade2").gameObject.activeSelf && Field("toBeContinued").activeSelf);
        Engine.Run(34);
        Assert.False(Field("endButtons").activeSelf);
        Engine.Run(1);
        Assert.True(Field("credits").transform.position.y == 1000 && Field("endButtons").activeSelf);
    }

    [Fact]
    public void GameOverThenRestartAndQuit()
    {
        ui.GameOver();
        Engine.Run(2.5f);
        Assert.False(Field("gameOver").activeSelf);
        Engine.Run(1);
        Assert.True(Field("gameOver").activeSelf && Field("endButtons").activeSelf && Field("fade2").color.a == 1);
        Engine.Run(3);
        Assert.Equal(0, Field("fade2").color.a);
        ui.Restart();
        ui.Quit();
        Assert.EndsWith("Loaded scene IntroScene\nApplication quit\n", output.ToString());
    }

    [Fact]
    public void ASecondUIManagerIsDestroyed()
    {
        // Comparing equal to null means the new component is already marked destroyed when
        // AddComponent returns, which here can only come from its Awake, and the first instance
        // stays registered.
        Assert.True(new GameObject("Canvas2").AddComponent<UIManager>() == null);
        Assert.Same(ui, UIManager.instance);
    }
}
