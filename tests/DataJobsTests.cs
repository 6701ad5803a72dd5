/*
 * Tests for loading settings, strings and tutorials. Each test gets its own temp folder as
 * Application.persistentDataPath and builds a SettingsManager with an AudioManager; for a level it
 * also adds a RefCollection, device info and a LevelManager. The test then runs a few frames and
 * reads settings.xml back with Saved to check the seven stored values.
 */
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

public class DataJobsTests : EngineTest, System.IDisposable
{
    /// <summary>
    /// xUnit creates a new instance for each test, so every test gets a fresh random folder, which
    /// Dispose deletes with its contents.
    /// </summary>
    readonly string dir = Path.Combine(Path.GetTempPath(), "h4-" + Path.GetRandomFileName());
    string SaveFile { get { return Path.Combine(dir, "settings.xml"); } }
    AudioSource sfx, music;

    public DataJobsTests()
    {
        Directory.CreateDirectory(dir);
        Application.persistentDataPath = dir;
    }

    public void Dispose() { Directory.Delete(dir, true); }

    // the saved values in file order: Joy, Sfx, Music, LastLevel, LastEp, iCloud, Language
    float[] Saved() { return XmlParser.Read<Setting>(SaveFile, false, false).Select(s => s.value).ToArray(); }

    // a SettingsManager that loads on wake, with an AudioManager of one sfx and one music source
    SettingsManager Settings(GameObject go)
    {
        var audio = go.GetComponent<AudioManager>() ?? Add<AudioManager>("audio");
        sfx = Add<AudioSource>("sfx");
        music = Add<AudioSource>("music");
        // Volumes start at 0, so the asserts can tell the values came from the settings.
        sfx.volume = music.volume = 0f;
        audio.sfxSources = new[] { sfx };
        audio.musicSources = new[] { music };
        var set = go.AddComponent<SettingsManager>();
        set.settingsText = Resources.Load<TextAsset>("settings");
        set.LoadOnWake = true;
        return set;
    }

    static LevelManager Levels(GameObject go)
    {
        var levels = go.AddComponent<LevelManager>();
        levels.levels = new[] { "L1", "L2" };
        levels.episodes = new[] { 1, 2 };
        return levels;
    }

    // level L2 (episode 2): RefCollection first, then the device, levels, audio and the HUD's SettingsManager
    SettingsManager Level()
    {
        // L2 is the second level and belongs to episode 2, which is why a save stores LastLevel 2
        // and LastEp 2.
        SceneManager.activeSceneName = "L2";
        Add<RefCollection>("refs");
        Add<GetDeviceInfo>("device");
        Levels(new GameObject("levels"));
        return Settings(new GameObject("Ingame_GUI"));
    }

    [Fact]
    public void SettingsManagerCreatesLoadsSavesAndResets()
    {
        var set = Level();
        Engine.Run(0.3f);
        // Within 0.3 s the missing file is created from the defaults (Music 0.8, LastEp 1), and
        // the volumes are applied.
        Assert.Equal(new[] { 1f, 1f, 0.8f, 0f, 1f, 0f, 0f }, Saved());
        Assert.Equal(1f, sfx.volume);
        Assert.Equal(0.8f, music.volume);

        set.Set_Music(0.5f);
        set.SwitchCloud();
        set.ChangeLanguage("German");
        set.SetLastEp(9);
        Assert.Equal(9f, set.GetLastEp());
        Assert.Equal(5f, set.ReturnLanguageFloat());
        Assert.Equal(new[] { "German", "Deutsch", "DE" }, new[] { set.ReturnLanguageID(), set.ReturnLanguage(), set.ReturnLanguageExt() });
        set.Save();
        // Save stores the scene's level and episode, 2 and 2, not the 9 set with SetLastEp. It
        // also keeps iCloud 1 and German's 5.
        Assert.Equal(new[] { 1f, 1f, 0.5f, 2f, 2f, 1f, 5f }, Saved());

        music.volume = 0f;
        set.settingsText = new TextAsset(set.settingsText.text.Replace("<orig>0.8", "<orig>0.7"));
        // ResetAll returns Joy, Sfx, Music and iCloud to their defaults, while LastLevel, LastEp
        // and Language stay. The edited <orig> text is written out, but the value stays 0.8, which
        // is also put back on the music source.
        set.ResetAll();
        Assert.Equal(new[] { 1f, 1f, 0.8f, 2f, 2f, 0f, 5f }, Saved());
        Assert.Contains("<orig>0.7</orig>", File.ReadAllText(SaveFile));
        Assert.Equal(0.8f, music.volume);
    }

    [Fact]
    public void ResetSceneSavesEpisodeThreeHalfASecondLater()
    {
        var set = Add<SettingsManager>("Ingame_GUI");
        set.settingsText = Resources.Load<TextAsset>("settings");
        set.resetScene = true;
        Engine.Run(0.4f);
        // Without a level, resetScene sets episode 3 at once but writes it to the file only
        // between 0.4 s and 0.6 s.
        Assert.Equal(3f, set.GetLastEp());
        Assert.Equal(1f, Saved()[4]);
        Engine.Run(0.2f);
        Assert.Equal(new[] { 1f, 1f, 0.8f, 0f, 3f, 0f, 0f }, Saved());
    }

    // the menu's own components; an existing file is read, not replaced; iCloud is on for any value but 0;
    // Save outside a level stores LastLevel 0 and keeps LastEp
    [Fact]
    public void MenuStartReadsExistingFileAndSavesOutsideALevel()
    {
        // The file exists before the first frame with music 0.3, LastLevel 4, LastEp 2 and iCloud
        // 2, each replacing a default.
        File.WriteAllText(SaveFile, Resources.Load<TextAsset>("settings").text.Replace(">0.8<", ">0.3<").Replace("LastLevel</id><value>0", "LastLevel</id><value>4").Replace("LastEp</id><value>1", "LastEp</id><value>2").Replace("iCloud</id><value>0", "iCloud</id><value>2"));
        SceneManager.activeSceneName = "MainMenu";
        var menu = new GameObject("Menu");
        menu.AddComponent<GetDeviceInfo>();
        Levels(menu);
        menu.AddComponent<AudioManager>();
        var set = Settings(menu);
        set.menuScene = true;
        Engine.Run(0.3f);
        Assert.Equal(0.3f, music.volume);
        Assert.Equal(4, set.lastLev);
        Assert.True(set.GetCloud());
        Assert.False(set.isGameLevel);
        set.Save();
        // Saved back outside a level, LastLevel drops to 0, LastEp 2 stays, and the iCloud value 2
        // is written as 1.
        Assert.Equal(new[] { 1f, 1f, 0.3f, 0f, 2f, 1f, 0f }, Saved());
    }

    [Fact]
    public void StringControllerFetchesFromTheDeviceLanguageFile()
    {
        var set = Level();
        var strings = Add<StringController>("strings");
        strings.gameLevel = true;
        Engine.Run(0.04f);
        Assert.Same(set, strings.setMan);
        // Language 0 selects the EN file, and an unknown key gives an empty string.
        Assert.Equal("stringsEN", strings.myFile);
        Assert.Equal("Continue", strings.Fetch("continue"));
        Assert.Equal("", strings.Fetch("nope"));
    }

    [Fact]
    public void TutorialControllerReadsPagesOfEachTutorial()
    {
        var tut = Add<TutorialController>("tutorials");
        tut.TutorialID = new[] { "basics", "gravgun", "quiz" };
        tut.textXml = Resources.Load<TextAsset>("tutorialsEN");
        Engine.Frame();
        // quiz has no pages. The gravgun tutorial has one page, so its second image slot is null.
        Assert.Equal(new[] { 2, 1, 0 }, tut.num_pages);
        Assert.Equal(3, tut.num_images);
        Assert.Equal("tut_elevator", tut.m_image[0, 1]);
        Assert.Equal("Hold on an object to lift it with the gravity gun.", tut.m_text[1, 0]);
        Assert.Equal("tut_gravgun", tut.tutImages[1, 0].name);
        Assert.Null(tut.tutImages[1, 1]);
        Assert.Equal(1, tut.FindTutorial("gravgun"));
        Assert.Equal(-1, tut.FindTutorial("none"));
    }
}
