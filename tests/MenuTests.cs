/*
 * Checks the menu scene: the loading text built from the ad status and a character book, the
 * TestAds reset, the message for a missing book, how SceneSwaper moves between scenes, which
 * AdsCounter names log an ad, and SoundMng playing by id. Each test reads the loading text, the
 * scene index or the captured log.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

public class MenuTests : GameTest
{
    [Fact]
    public void LoadingPanelShowsTheAdsAndTheBookThenCloses()
    {
        Program.Start(0);
        string text = Text("LoadingText");
        Assert.StartsWith("Загрузка данных..\n", text);
        Assert.Contains("Не загружены данные по Crosspromo и Youtube", text);
        // Both entries of the book must appear in order, and the first one shows its value in red.
        Assert.Contains("Загружены данные из <b>файла</b>\n0 - Anna (27) <color=red>100</color>\n1 - Boris (41)", text);
        Assert.False(Shown("LoadingPanel"));

        // Reward replaces the whole text, and Restart reopens the panel, which closes again after
        // 0.1 seconds with the book text back.
        Run("call TestAds Reward");
        Assert.Equal("Reward\n", Text("LoadingText"));
        Run("call TestAds Restart");
        Assert.True(Shown("LoadingPanel"));
        Run("wait 0.1");
        Assert.False(Shown("LoadingPanel"));
        Assert.Contains("Anna", Text("LoadingText"));
    }

    [Fact]
    public void MissingBookSaysThereIsNoData()
    {
        // bookId is static and shared by all tests, so the finally block puts the default back
        // even when an assertion fails.
        Scenes.bookId = "missing";
        try
        {
            Program.Start(0);
            Assert.Contains("Данных в файле нет", Text("LoadingText"));
        }
        finally
        {
            Scenes.bookId = "characters";
        }
    }

    [Fact]
    public void PlayLoadsTheDrivingSceneAndTheLastSceneWrapsToTheMenu()
    {
        Program.Start(0);
        Run("call SceneSwaper NextScene");
        Assert.Equal(1, SceneManager.GetActiveScene().buildIndex);
        Assert.NotNull(GControler.Instance);
        // NextScene from the last scene wraps to scene 0, where GControler.Instance is null.
        Run("call SceneSwaper NextScene");
        Assert.Equal(0, SceneManager.GetActiveScene().buildIndex);
        Assert.Null(GControler.Instance);
    }

    [Fact]
    public void OnlyPauseAndMenuShowAnAd()
    {
        Program.Start(0);
        Run("call AdsCounter CountAds pause", "call AdsCounter CountAds menu", "call AdsCounter CountAds shop");
        // Carriage returns are stripped so the comparison holds with either line ending; shop logs
        // nothing.
        Assert.Equal("Ad: pause\nAd: menu\n", log.ToString().Replace("\r", ""));
    }

    [Fact]
    public void SoundsPlayByIdAndNothingWithoutASourceOrClip()
    {
        Program.Start(0);
        // Id 3 logs the Win sound and id 5 logs nothing; with the audio source set to null, id 1
        // adds no line either.
        Run("call SoundMng PlaySoundById 3", "call SoundMng PlaySoundById 5");
        Assert.Equal("Sound Win plays on SoundMng\n", log.ToString().Replace("\r", ""));
        SoundMng sound = Get<SoundMng>("SoundMng");
        sound.audioSource = null;
        Run("call SoundMng PlaySoundById 1");
        Assert.Equal("Sound Win plays on SoundMng\n", log.ToString().Replace("\r", ""));
    }
}
