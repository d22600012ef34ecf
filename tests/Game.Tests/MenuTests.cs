/*
 * Tests of the box_menu and more_games screens: language choice, return and exit, credits paging,
 * story fighter selection, quick play and one screen's button layout. Each test starts the level,
 * presses named buttons through Play.Run and checks which objects Shown can find, plus the
 * preferences read back through boxMenu, boxing and comicStory.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class MenuTests
{
    static bool Shown(string name)
    {
        return GameObject.Find(name) != null;
    }

    [Fact]
    public void LanguageButtonShowsThatLanguagesTitle()
    {
        Play.Start("box_menu");
        Play.Run("wait 0.1", "tap buttonSpanish");
        Assert.True(Shown("buttonStorySpanish"));
        // Choosing Spanish removes both the English story button and the language buttons, and
        // boxMenu.Language reads 1.
        Assert.False(Shown("buttonStoryEnglish") || Shown("buttonEnglish"));
        Assert.Equal(1, boxMenu.Language());
    }

    [Fact]
    public void ReturnStepsBackAndExitQuits()
    {
        Play.Start("box_menu");
        Play.Run("wait 0.1", "tap buttonEnglish", "tap buttonStoryEnglish", "tap buttonReturn");
        // Each return goes back one screen: first to the story screen with startSong playing, then
        // to the language screen. Exit then sets Engine.quit.
        Assert.True(Shown("buttonStoryEnglish"));
        Assert.False(Shown("buttonMex"));
        Assert.Equal("sounds/Menu/startSong", Camera.main.audio.clip.name);
        Play.Run("tap buttonReturn");
        Assert.True(Shown("buttonEnglish"));
        Assert.False(Shown("buttonStoryEnglish"));
        Play.Run("tap buttonExit");
        Assert.True(Engine.quit);
    }

    [Fact]
    public void CreditsStepThroughFourPagesToTheTitle()
    {
        string[] pages = { "Credits1", "Credits2", "Credits3", "Credits4" };
        Play.Start("box_menu");
        Play.Run("wait 0.1", "tap buttonEnglish", "tap buttonAboutEnglish");
        foreach (string page in pages)
        {
            // Exactly one credits page may be found at a time, so each page must replace the
            // previous one. After the fourth tap none is left and the title returns.
            Assert.Equal(new[] { page }, pages.Where(Shown));
            Play.Run("tap buttonBackground");
        }
        Assert.DoesNotContain(pages, Shown);
        Assert.True(Shown("buttonStoryEnglish"));
    }

    [Fact]
    public void FighterButtonStoresTheStoryAndLoadsTheComic()
    {
        // The preferences start out non-zero. Picking the fighter must set playerNum to 3 and the
        // name to The Knight, and reset the other five values to 0.
        Play.Start("box_menu", "OpponentNum 5", "czyVs 1", "IntroOutro 1", "Master 1", "Num 4");
        Play.Run("wait 0.1", "tap buttonSpanish", "tap buttonStorySpanish");
        Assert.Equal("sounds/Menu/charSelect", Camera.main.audio.clip.name);
        Assert.True(Shown("characterSelectSpanish"));
        Assert.False(Shown("characterSelectEnglish"));
        Play.Run("tap buttonEng");
        Assert.Equal("comic_story", Engine.LevelName);
        Assert.Equal("The Knight", boxMenu.PlayerName());
        Assert.Equal(new[] { 3, 0, 0, 0, 0, 0 },
            new[] { boxMenu.playerNum(), boxMenu.OpponentNum(), boxMenu.czyVs(), comicStory.IntroOutro(), boxing.Master(), boxMenu.Num() });
    }

    [Fact]
    public void QuickPlayDrawsTwoFightersAndLoadsTheMatch()
    {
        Play.Start("box_menu");
        Play.Run("wait 0.1", "tap buttonEnglish", "tap buttonQuickPlayEnglish", "wait 0.2");
        Assert.Equal("box_test", Engine.LevelName);
        // OrderBy accepts the two numbers in either order; together they must be 1 and 2.
        Assert.Equal(new[] { 1, 2 }, new[] { boxMenu.playerNum(), boxMenu.OpponentNum() }.OrderBy(n => n));
        Assert.Equal(new[] { 1, 1 }, new[] { boxing.Master(), boxMenu.czyVs() });
        Play.Run("wait 0.1");
        Assert.True(Shown("arena2(Clone)"));
    }

    [Fact]
    public void BackgroundScreenShowsItsButtons()
    {
        Play.Start("more_games");
        Play.Run("wait 0.1");
        // buttonPaq is 384 wide at x 288, which leaves 288 pixels on each side of the 960-wide
        // screen, so it is centered horizontally.
        Assert.Equal(new Rect(288, 192, 384, 384), Play.Find<GUITexture>("buttonPaq").pixelInset);
        Assert.Equal(new Rect(0, 0, 960, 640), Play.Find<GUITexture>("buttonBackground").pixelInset);
    }
}
