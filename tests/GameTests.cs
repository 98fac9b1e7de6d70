// The game played through the example's scenes and input: a test a feature, with its rules.
using System;
using System.IO;
using System.Linq;
using TMPro;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

public class GameTests
{
    /// <summary>
    /// This holds the index of the last scene built since Load reset it. It stays -1 when no scene
    /// was asked for, as after a refused click.
    /// </summary>
    int loaded = -1;

    public GameTests()
    {
        // Each test gets an empty temp file, and PlayerPrefs rereads whenever the path changes, so
        // saved scores and volumes don't carry over between tests.
        PlayerPrefs.path = Path.GetTempFileName();
        // A test that pauses or exits leaves these statics changed, so every test resets them.
        Time.timeScale = 1f;
        Application.quit = false;
        Engine.build = index => Scenes.Build(loaded = index);
    }

    void Load(int index)
    {
        SceneManager.LoadScene(index);
        // This runs two frames. The first ends by building the scene, and the second runs Start
        // and the first Update of its objects; resetting loaded afterwards leaves only later loads
        // to check.
        Play("0.04");
        loaded = -1;
    }

    static void Play(params string[] lines) => Array.ForEach(lines, Program.Play);
    /// <summary>
    /// This searches live and hidden scene objects but no prefabs. A destroyed object has left the
    /// list, so it gives null.
    /// </summary>
    static GameObject Find(string name) => Engine.objects.FirstOrDefault(o => o.name == name);
    static int Count(string name) => Engine.objects.Count(o => o.name == name);
    static string Text(string name) => Find(name).GetComponent<TMP_Text>().text;
    static bool Shown(string name) => Find(name).activeSelf;

    static void Until(Func<bool> done)
    {
        // This runs at most 2000 frames, or 40 s of game time. If the condition never holds, the
        // loop just stops and the next assertion fails.
        for (int frame = 0; frame < 2000 && !done(); frame++)
        {
            Engine.Frame(Program.Step);
        }
    }

    [Fact]
    public void PlayerShootsOncePerCooldownAndBulletsFlyForTheirLifetime()
    {
        Load(1);
        // The second press falls within the cooldown, so one bullet flies. Health reads 4 because
        // the medkit touched the player on load.
        Play("G", "G 0.5");
        var bullet = Find("Bullet");
        Assert.Equal((1, 6f, "Здоровье:4"), (Count("Bullet"), MathF.Round(bullet.transform.position.y), Text("Health")));
        Play("0.5", "G 2.5");
        // The first bullet's lifetime has run out, so it equals null through Object's ==. The one
        // bullet now counted comes from the new press.
        Assert.True(bullet == null && Count("Bullet") == 1);
    }

    [Fact]
    public void EnemiesAppearAtASpawnPointEachCooldown()
    {
        Load(1);
        Play("3.1");
        Assert.True(Find("Enemy").transform.position.y > 8.3f);
        Play("3");
        Assert.Equal(2, Count("Enemy"));
    }

    [Fact]
    public void EnemiesHeadForThePlayerFacingWhereTheyGo()
    {
        Load(1);
        Play("3.1");
        var enemy = Find("Enemy").transform;
        Find("Player").transform.position = new Vector3(4f, 4f);
        float distance = (new Vector3(4f, 4f) - enemy.position).magnitude;
        Play("1");
        var way = new Vector3(4f, 4f) - enemy.position;
        Assert.Equal(1f, distance - way.magnitude, 0.05f);
        // Closing 1 unit in 1 s matches the agent's speed. A dot product of 1 between up and the
        // unit way means the enemy faces the player.
        Assert.Equal(1f, (enemy.up.x * way.x + enemy.up.y * way.y) / way.magnitude, 0.01f);
    }

    [Fact]
    public void EnemiesFireOnlyWhenTheirRayMeetsThePlayerThenWait()
    {
        Load(1);
        Play("5");
        // At 5 s, an enemy spawned near 3 s is still at least 6.5 from the player, beyond its
        // ray's reach of 5.5.
        Assert.Equal(0, Count("EnemyBullet"));
        Play("2");
        Assert.Equal(("Здоровье:3", 3), (Text("Health"), Find("Enemy").GetComponent<Health>().health));
    }

    [Fact]
    public void FKeyMakesEnemiesFireOncePerCooldown()
    {
        Load(1);
        // Separate lines press F in frames 0.1 s apart, and the second press falls within the
        // cooldown.
        Play("3.1", "F", "F");
        Assert.Equal(1, Count("EnemyBullet"));
    }

    [Fact]
    public void PlayerBulletsWoundAndKillEnemies()
    {
        Load(1);
        Play("3.1", "G");
        var enemy = Find("Enemy");
        Until(() => enemy.GetComponent<Health>().health == 2);
        Assert.Equal((Color.red, 0), (enemy.GetComponent<SpriteRenderer>().color, Count("Bullet")));
        Play("0.3", "G 1.1", "G");
        // This clones a live bullet at the origin with no rotation, as if shot from the player's
        // position.
        GameObject.Instantiate(Find("Bullet"), default, default);
        Until(() => enemy == null);
        Assert.True(Text("Kills") == "Убийств:1" && enemy.transform.localScale.x > 1.5f && Find("Explosion") != null);
    }

    [Fact]
    public void EnemyBulletsKillThePlayerAndTheDeathPanelOpens()
    {
        Load(1);
        var player = Find("Player");
        Play("3.1", "G 1.1", "G 1.1", "G 1.1");
        Until(() => Text("Health") == "Здоровье:0");
        Assert.False(player.GetComponent<PlayerShoot>().enabled);
        Until(() => Shown("DeathPanel"));
        Assert.True(player == null && player.transform.localScale.x > 1.5f && !Shown("Kills"));
        // The record is saved as 1 because a score of 1 beats the missing record, which reads as
        // 0.
        Assert.Equal("Убийств:1 Счёт:1 Рекорд:1 1", $"{Text("DeathKills")} {Text("DeathScore")} {Text("DeathBest")} {PlayerPrefs.GetInt("BestScore")}");
        Assert.Equal("death", Find("GameManager").GetComponent<AudioSource>().played.Single().name);
    }

    [Fact]
    public void MedkitGivesTheTouchingPlayerOneHealthAndGoes()
    {
        Load(1);
        // The medkit already overlaps the player when the scene loads, so Load's frames use it up.
        Assert.Equal("Здоровье:4", Text("Health"));
        Assert.Null(Find("Medkit"));
    }

    [Fact]
    public void QTogglesTheSettingsOverlayAndPauseStopsGameTime()
    {
        Load(1);
        Play("Q");
        Assert.True(Shown("SettingsCanvas") && !Shown("HUD") && !Shown("PauseMenu"));
        Play("Q");
        Assert.True(!Shown("SettingsCanvas") && !Shown("SettingsPanel") && Shown("HUD") && Shown("PauseMenu"));
        // G and the Pause click both act before the first frame, so the bullet is fired with the
        // game already paused.
        Play("G Pause");
        var bullet = Find("Bullet").transform.position;
        Play("5");
        // While paused, the bullet stays put and no enemy spawns in 5 s.
        Assert.Equal((bullet, 0), (Find("Bullet").transform.position, Count("Enemy")));
        Play("Pause");
        Assert.NotEqual(bullet, Find("Bullet").transform.position);
    }

    [Fact]
    public void DeathPanelButtonsRestartOrLeaveAndALowerScoreKeepsTheRecord()
    {
        // A best score of 1 is saved first, and the lower score of this run leaves it.
        PlayerPrefs.SetInt("BestScore", 1);
        Load(1);
        Until(() => Shown("DeathPanel"));
        Assert.Equal((1, "Рекорд:1"), (PlayerPrefs.GetInt("BestScore"), Text("DeathBest")));
        Play("Restart");
        Assert.Equal(1, loaded);
        Until(() => Shown("DeathPanel"));
        Play("Menu");
        Assert.Equal(0, loaded);
    }

    [Fact]
    public void MenuButtonsLoadTheirScenesAndExitQuits()
    {
        PlayerPrefs.SetInt("BestScore", 4);
        foreach (var (button, scene) in new[] { ("Level1", 1), ("Level2", 2), ("Level3", 3), ("PauseRestart", 1), ("PauseToMenu", 0) })
        {
            // Pause buttons live in the level and the rest in the menu, and a best of 4 unlocks
            // both locked levels. The last pass leaves the menu loaded for Exit.
            Load(button.StartsWith("Pause") ? 1 : 0);
            Play(button);
            Assert.Equal(scene, loaded);
        }
        Play("Exit");
        Assert.True(Application.quit);
    }

    [Fact]
    public void LevelButtonsUnlockAtTheirNeededScoreOnly()
    {
        PlayerPrefs.SetInt("BestScore", 3);
        Load(0);
        Assert.True(Find("Level2").GetComponent<Button>().interactable);
        Play("Level3");
        // Level3 needs 4, so the click is refused and no scene loads.
        Assert.Equal(-1, loaded);
    }

    [Fact]
    public void RecordShowsTheBestScoreSavedByAnEarlierRun()
    {
        // This is written in PlayerPrefs' own format, a key, a tab and a number, before anything
        // reads this path.
        File.WriteAllText(PlayerPrefs.path, "BestScore\t7");
        Load(0);
        Assert.Equal("Рекорд: 7", Text("Record"));
    }

    [Fact]
    public void ResetRecordDeletesTheBestScore()
    {
        PlayerPrefs.SetInt("BestScore", 5);
        Load(0);
        Play("ResetRecord");
        Assert.Equal((false, "Рекорд: 0"), (PlayerPrefs.HasKey("BestScore"), Text("Record")));
    }

    [Fact]
    public void VolumeControlsSetTheMixerAndAreRestoredOnStart()
    {
        Load(0);
        var mixer = Scenes.mixer.values;
        Play("MusicVolume=-10");
        Assert.Equal(-10f, mixer["MusicVolume"]);
        Play("MusicToggle=off");
        // Turning music off sets its mixer value to -80, and turning it back on restores the
        // slider's -10.
        Assert.Equal(-80f, mixer["MusicVolume"]);
        Play("MusicToggle=on SFXToggle=off");
        Assert.Equal(-10f, mixer["MusicVolume"]);
        Load(0);
        // A new menu restores the saved slider value and applies the SFX toggle that was left off.
        Assert.Equal((-10f, -80f), (Find("MusicVolume").GetComponent<Slider>().value, mixer["SFXVolume"]));
    }

    [Fact]
    public void ResetVolumeSettingsBringsTheControlsAndTheMixerBack()
    {
        Load(0);
        Play("SFXVolume=-5 SFXToggle=off", "ResetVolume");
        var toggle = Find("SFXToggle").GetComponent<Toggle>();
        // Reset brings the toggle back on and returns both the slider and the mixer to the
        // starting -30.
        Assert.Equal((true, -30f, -30f), (toggle.isOn, Find("SFXVolume").GetComponent<Slider>().value, Scenes.mixer.values["SFXVolume"]));
    }

    [Fact]
    public void ScoreCounterCountsUpFromZero()
    {
        Load(1);
        Assert.Equal("0", Text("Score"));
        Play("AddScore AddScore");
        Assert.Equal("2", Text("Score"));
    }

    [Fact]
    public void EarlierDeathPanelCountsKillsAndSavesABeatenScore()
    {
        Load(1);
        Play("AddKill AddKill ShowDeathText");
        Assert.Equal("Убийств:2", Text("EarlierShowKills"));
        Play("KillsPerGameCount");
        Assert.Equal("2", Text("EarlierKills"));
        Play("AddScore ShowDeathPanel");
        // One AddScore beats the missing record of 0, so the panel saves 1 as the best.
        Assert.Equal("Счёт: 1 Рекорд: 1", Text("EarlierKills") + " " + Text("EarlierBest"));
        Assert.True(Shown("EarlierDeathPanel") && !Shown("Score") && PlayerPrefs.GetInt("BestScore") == 1);
    }
}
