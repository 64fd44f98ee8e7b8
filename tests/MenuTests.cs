/*
 * Drives the menu scene through clicks: the credits screen and back, Play loading the main scene
 * with its player, and Quit setting the engine's quit request.
 */
using UnityEngine;
using Xunit;

public class MenuTests : SceneTest
{
    [Fact]
    public void MenuShowsCreditsAndStartsTheGame()
    {
        Host.Load("menu");
        // The three buttons must be drawn in exactly this order.
        Assert.Equal(new[] { "[Play!]", "[Credits]", "[Quit]" }, GUI.Drawn);
        Host.Click("Credits");
        Assert.Contains("[Back to Menu]", GUI.Drawn);
        Host.Click("Back to Menu");
        Assert.Contains("[Play!]", GUI.Drawn);
        Host.Click("Play!");
        Assert.Equal("main", Engine.LoadedScene);
        Assert.NotNull(Find("Player"));
    }

    [Fact]
    public void MenuQuitEndsTheProgram()
    {
        Host.Load("menu");
        Host.Click("Quit");
        Assert.True(Engine.QuitRequested);
    }
}
