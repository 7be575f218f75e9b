/*
 * Checks the camera letterboxing, the window resizing and the menus in StartScene, SampleScene and
 * BadEndingScene by loading each scene and driving it with Game.Run commands. Button clicks and
 * pointer events go through the same command path that the host uses. UIManager is tested on a
 * bare object with no scene.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>
/// The camera, the window and the menus: Aspect, ResolutionManager, MainMenuManager, MenuManager,
/// TRYAGAIN and UIManager.
/// </summary>
public class MenuTests
{
    [Fact]
    public void AspectLetterboxesANarrowWindowAndPillarboxesAWideOne()
    {
        Rect narrow = RectAtLoad(1000, 1000);
        Rect wide = RectAtLoad(2000, 1000);

        // In a square window the camera keeps its full width and loses height. The height is
        // centred, so y = (1 − 0.6353) / 2 ≈ 0.1824.
        Assert.Equal((0f, 1f), (narrow.x, narrow.width));
        Assert.Equal(0.6353f, narrow.height, 3);
        Assert.Equal(0.1824f, narrow.y, 3);
        // In a 2:1 window it keeps its full height, and the width is centred: x = (1 − 0.7870) / 2
        // ≈ 0.1065.
        Assert.Equal((0f, 1f), (wide.y, wide.height));
        Assert.Equal(0.7870f, wide.width, 3);
        Assert.Equal(0.1065f, wide.x, 3);
    }

    private static Rect RectAtLoad(int width, int height)
    {
        // Else the old scene's ResolutionManager would reshape the window in the frame of the load.
        Game.Load("StartScene");
        // The camera is disabled before the window is resized.
        GameObject.Find("Main Camera").SetActive(false);
        Screen.SetResolution(width, height, true);
        // Reloading the scene gives a fresh camera, and its rect is worked out for the new window.
        Game.Load("StartScene");
        return Camera.main.rect;
    }

    [Fact]
    public void ResolutionManagerKeepsTheWindowAtSixteenByNine()
    {
        Game.Load("StartScene");
        Assert.Equal((1920, 1080), (Screen.width, Screen.height));
        // Resizing to 1280×1000 keeps the width and sets the height to 720.
        Game.Run("resize 1280 1000");
        Game.Run("run 1");
        Assert.Equal((1280, 720), (Screen.width, Screen.height));
        // A change to the height alone, from 720 to 900, keeps the height instead and widens the
        // window to 1600.
        Game.Run("resize 1280 900");
        Game.Run("run 1");
        Assert.Equal((1600, 900), (Screen.width, Screen.height));
    }

    [Fact]
    public void MainMenuHoversPlaysQuitsAndKeepsOneSoundtrack()
    {
        Game.Load("StartScene");
        Transform play = GameObject.Find("PlayButton").transform;
        // Entering twice must still give a scale of 1.1, so the hover scale does not compound.
        Game.Run("enter PlayButton");
        Game.Run("enter PlayButton");
        Assert.Equal(1.1f, play.localScale.x, 4);
        Game.Run("exit PlayButton");
        Assert.Equal(1f, play.localScale.x);

        bool quit = false;
        System.Action onQuit = () => quit = true;
        // The handler is removed before the assert so it can't outlive this test.
        Application.quitting += onQuit;
        Game.Run("click QuitButton");
        Application.quitting -= onQuit;
        Assert.True(quit);

        Game.Run("click PlayButton");
        // LoadScene only marks the scene as pending, so one frame must run before the active scene
        // changes.
        Game.Run("run 1");
        Assert.Equal("SampleScene", Game.Scene);
        Assert.Single(Soundtracks());
        Game.Load("StartScene");
        // The soundtrack survives scene loads, and going back to StartScene must not add a second
        // one.
        Assert.Single(Soundtracks());
    }

    private static AudioSource[] Soundtracks()
    {
        return Object.FindObjectsOfType<AudioSource>().Where(source => source.gameObject.name == "PersistentSoundtrack").ToArray();
    }

    [Fact]
    public void IntroShowsOneSlidePerContinueThenHidesTheMenu()
    {
        Game.Load("SampleScene");
        MenuManager intro = Game.Find<MenuManager>("IntroManager");
        // Each slide is shown as "1" if it is active and "0" if not, in order.
        string Shown() => string.Concat(intro.images.Select(image => image.activeSelf ? "1" : "0"));

        Assert.Equal("100", Shown());
        Game.Run("click ContinueButton");
        Assert.Equal("010", Shown());
        Game.Run("click ContinueButton");
        Assert.Equal("001", Shown());
        Assert.True(intro.menu.activeSelf);
        Game.Run("click ContinueButton");
        Assert.False(intro.menu.activeSelf);
    }

    [Fact]
    public void TryAgainLoadsTheStartScene()
    {
        Game.Load("BadEndingScene");
        // The click only requests the load, so the following frame completes it.
        Game.Run("click TryAgainButton");
        Game.Run("run 1");
        Assert.Equal("StartScene", Game.Scene);
    }

    [Fact]
    public void UIManagerShowsThePearlTotalItIsGiven()
    {
        UIManager ui = new GameObject("UI").AddComponent<UIManager>();
        ui.pearlCountText = ui.gameObject.AddComponent<Text>();
        ui.UpdatePearlCountUI(7);
        Assert.Equal("Pearls: 7", ui.pearlCountText.text);
    }
}
