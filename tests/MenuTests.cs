/*
 * Test the main menu's settings fields, how they are corrected and then saved when the menu is
 * destroyed, and how a game scene's player and music read them back. Other tests cover the reset
 * suggestion for a save from another version, the seed changes that delete the Saves folder, and
 * the delays between music tracks. Tests that need stored settings pass JSON to SaveSettings
 * before building the scene, and the scene's first step runs the Starts that read it.
 */
using System.IO;
using UnityEngine;
using Xunit;

public class MenuTests : SavesTest {
    [Fact]
    public void SettingsAreSavedOnDestroyAndReadByThePlayer() {
        MainMenuController menu = Scenes.MainMenu();
        EngineLoop.Run(1);
        Assert.Equal("2", menu.XZ.text);
        menu.XZ.text = "9";
        menu.up.text = "0";
        menu.DN.text = "deep";
        // Entries are corrected on update: 9 becomes 6, and both 0 and "deep" become 1.
        menu.UpdateRenderDistance();
        Assert.Equal(new[] { "6", "1", "1" }, new[] { menu.XZ.text, menu.up.text, menu.DN.text });
        menu.seed.text = "42";
        menu.UpdateSeed();
        menu.musicSlider.value = 0.25f;
        menu.UpdateAudio();
        Assert.Equal(0.25f, menu.musicSource.volume);
        // The settings are written when the menu's OnDestroy runs at the end of the next step.
        Object.Destroy(menu.gameObject);
        EngineLoop.Run(1);

        COFPlayerData PD = Scenes.GameScene().player.PD;
        Assert.Equal(new Vector3Int(6, 1, 1), PD.renderDis);
        Assert.Equal(42, PD.seed);
        Assert.Equal(0.25f, PD.musicVolume);
    }

    [Fact]
    public void SavedSettingsShowAndAnOldVersionSuggestsAReset() {
        // The version "old" differs from Application.version, which makes the menu suggest a
        // reset.
        SaveSettings("{\"version\":\"old\",\"renderDis\":{\"x\":4,\"y\":2,\"z\":3},\"seed\":7}");
        MainMenuController menu = Scenes.MainMenu();
        EngineLoop.Run(1);
        Assert.Equal(new[] { "4", "2", "3", "7" }, new[] { menu.XZ.text, menu.up.text, menu.DN.text, menu.seed.text });
        Assert.True(menu.resetSuggestion.activeInHierarchy);

        // Deleting the data removes the Saves folder and hides the suggestion, yet destroying the
        // menu afterwards still writes the shown settings back, with the current version.
        menu.DeleteData();
        Assert.False(Directory.Exists(SavesPath));
        Assert.False(menu.resetSuggestion.activeInHierarchy);
        Object.Destroy(menu.gameObject);
        EngineLoop.Run(1);
        COFPlayerData PD = JsonUtility.FromJson<COFPlayerData>(new FileEditor().Read(SavesPath, "PlayerData.txt"));
        Assert.Equal(new Vector3Int(4, 2, 3), PD.renderDis);
        Assert.Equal(7, PD.seed);
        Assert.Equal(Application.version, PD.version);
    }

    [Fact]
    public void OnlyANewSeedDeletesTheSaves() {
        SaveSettings("{\"version\":\"0.1\",\"seed\":7}");
        MainMenuController menu = Scenes.MainMenu();
        EngineLoop.Run(1);
        Assert.False(menu.resetSuggestion.activeInHierarchy);
        // Entering the same seed changes nothing, an unreadable seed puts the field back to 7, and
        // the saves stay.
        menu.seed.text = "7";
        menu.UpdateSeed();
        menu.seed.text = "seven";
        menu.UpdateSeed();
        Assert.Equal("7", menu.seed.text);
        Assert.True(Directory.Exists(SavesPath));
        menu.seed.text = "8";
        menu.UpdateSeed();
        Assert.False(Directory.Exists(SavesPath));
        // A second new seed finds no Saves folder and still resets.
        menu.resetSuggestion.SetActive(true);
        menu.seed.text = "9";
        menu.UpdateSeed();
        Assert.False(menu.resetSuggestion.activeInHierarchy);
    }

    [Fact]
    public void MusicPlaysAtTheSavedVolumeAfterADelayBeforeEachTrack() {
        SaveSettings("{\"renderDis\":{\"x\":1,\"y\":0,\"z\":0},\"musicVolume\":0.75}");
        BGMController music = Scenes.GameScene().music;
        EngineLoop.Run(1);
        Assert.Equal(0.75f, music.musicSource.volume);
        // The first delay is drawn from 2 to 4 seconds: 100 to 200 steps.
        EngineLoop.Run(98);
        Assert.False(music.musicSource.isPlaying);
        // The first track must start within 105 more steps, by step 204 (4.08 seconds).
        int steps = 0;
        while (!music.musicSource.isPlaying && steps++ < 105) EngineLoop.Run(1);
        Assert.True(music.musicSource.isPlaying);
        // The playing track is taken out of musicTracks.
        Assert.DoesNotContain(music.musicSource.clip, music.musicTracks);
        steps = 0;
        while (music.musicSource.isPlaying && steps++ < 205) EngineLoop.Run(1);
        // The next delay is 1 to 4 seconds, counted only while nothing plays; then the ended
        // track is returned and the next one drawn.
        EngineLoop.Run(49);
        // 49 steps after the track ends are 0.98 seconds, still under the 1 second minimum delay.
        Assert.False(music.musicSource.isPlaying);
        steps = 0;
        while (!music.musicSource.isPlaying && steps++ < 155) EngineLoop.Run(1);
        Assert.True(music.musicSource.isPlaying);
        // The ended track was put back before the draw, so two stay in the pool while one plays.
        Assert.Equal(2, music.musicTracks.Count);
        Assert.DoesNotContain(music.musicSource.clip, music.musicTracks);
    }
}
