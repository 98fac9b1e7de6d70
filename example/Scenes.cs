// The scenes, as Unity would load them: the game's components with their fields wired.
using TMPro;
using UnityEngine;
using UnityEngine.AI;
using UnityEngine.Audio;
using UnityEngine.UI;

public static class Scenes
{
    // An asset: one for every scene.
    public static readonly AudioMixer mixer = new AudioMixer();

    /// <summary>
    /// Index 0 builds the menu, and every other index, 2 and 3 included, builds the same level.
    /// </summary>
    public static void Build(int index) => (index == 0 ? (System.Action)Menu : Level)();

    static void Menu()
    {
        var menu = Add<MenuManager>("MainMenu");
        Add<Button>("Level1").onClick = menu.PlayLevel1;
        // Level2 needs a score of 2 and Level3 a score of 4. With a saved best of 3, the tests
        // find Level2 unlocked and Level3 still refused.
        Locked("Level2", 2).onClick = menu.PlayLevel2;
        Locked("Level3", 4).onClick = menu.PlayLevel3;
        Add<Button>("Exit").onClick = menu.ExitGame;
        var reset = Add<ResetProgress>("ResetProgress");
        reset.bestScoreText = Add<TextMeshProUGUI>("Record");
        // RecordHolder and ResetProgress both write to the one Record text on this object.
        reset.bestScoreText.gameObject.AddComponent<RecordHolder>().bestScoreText = reset.bestScoreText;
        reset.volumeSettings = Volume();
        Add<Button>("ResetRecord").onClick = reset.ResetRecord;
        Add<Button>("ResetVolume").onClick = reset.ResetVolumeSettings;
    }

    static void Level()
    {
        var hud = new GameObject("HUD");
        var killCheck = Add<KillCheck>("KillCheck");
        killCheck.killText = Add<TextMeshProUGUI>("Kills");
        var manager = Add<GameManager>("GameManager");
        manager.deathPanel = new GameObject("DeathPanel");
        killCheck.showKills = Add<TextMeshProUGUI>("DeathKills");
        manager.scoreText = Add<TextMeshProUGUI>("DeathScore");
        manager.bestText = Add<TextMeshProUGUI>("DeathBest");
        manager.killCheck = killCheck;
        // This is the live kill counter's object, which the tests see hidden once the player dies.
        manager.showScoreText = killCheck.killText.gameObject;
        manager.audioSource = manager.gameObject.AddComponent<AudioSource>();
        manager.soundClip = new AudioClip { name = "death" };
        Add<Button>("Restart").onClick = manager.RestartGame;
        Add<Button>("Menu").onClick = manager.GoToMenu;

        // The medkit sits 0.5 from the player and their radii add to 0.8, so the two overlap in
        // the scene's first frame.
        var player = Body("Player", 0f, 0f, 0.5f);
        player.tag = "Player";
        // Layer 3 makes the sight's mask 1 << 3 = 8, so its raycast sees only the player.
        player.layer = 3;
        var health = player.AddComponent<PlayerHealth>();
        health.gameManager = manager;
        health.healthText = Add<TextMeshProUGUI>("Health");
        health.deathPanel = manager.deathPanel;
        health.killCheck = killCheck;
        var shoot = player.AddComponent<PlayerShoot>();
        shoot.firePoint = player.transform;
        // Prefabs stay out of Engine.objects, so only their clones are found, counted or sent
        // messages.
        shoot.bulletPrefab = Bullet("Bullet");
        Body("Medkit", 0f, 0.5f, 0.3f).AddComponent<MedkitConsume>();

        // The enemy is a prefab too, so none is in the scene until the spawner clones it; at speed
        // 1 a clone closes 1 unit per second.
        var enemy = Body("Enemy", 0f, 0f, 0.5f, true);
        var ai = enemy.AddComponent<EnemyAI>();
        ai.enemy = enemy.AddComponent<NavMeshAgent>();
        ai.enemy.speed = 1f;
        enemy.AddComponent<Health>().explosionPrefab = new GameObject("Explosion", true);
        var sight = enemy.AddComponent<RaycastExample>();
        sight.layer = new LayerMask { value = 1 << player.layer };
        sight.enemyBulletPrefab = Bullet("EnemyBullet");
        sight.firepoint = enemy.transform;
        // A 5-unit ray from the enemy's centre can reach the player's circle of radius 0.5 only
        // once the two centres are within 5.5 of each other.
        sight.distance = 5f;
        var shooter = enemy.AddComponent<EnemyShooter>();
        // Sight and shooter clone the same prefab, so both kinds of shot are counted as
        // EnemyBullet.
        shooter.enemyBulletPrefab = sight.enemyBulletPrefab;
        shooter.firePoint = enemy.transform;
        var spawner = Add<EnemySpawner>("EnemySpawner");
        // Instantiate points a clone's own fields, such as ai.enemy and sight.firepoint, at the
        // clone. The explosion and bullet prefabs are other objects, so every clone shares them.
        spawner.enemy = enemy;
        // A radius of 0 gives bare points with no collider, 0.6 apart at y 8.5.
        spawner.spawnPoint = new[] { Body("SpawnPoint", -0.3f, 8.5f, 0f).transform, Body("SpawnPoint", 0.3f, 8.5f, 0f).transform };

        var pause = Add<PauseController>("PauseController");
        pause.HUDCanvas = hud;
        pause.pauseMenu = new GameObject("PauseMenu");
        pause.settingsCanvas = new GameObject("SettingsCanvas");
        pause.settingsCanvas.SetActive(false);
        pause.settingsPanel = new GameObject("SettingsPanel");
        // The level gets its own volume controls, set on the same static mixer.
        Volume();
        Add<Button>("Pause").onClick = pause.TogglePause;
        // This MenuManager sits on the pause menu, so Restart and Menu come from it and not from
        // the menu scene's MenuManager.
        var menu = pause.pauseMenu.AddComponent<MenuManager>();
        Add<Button>("PauseRestart").onClick = menu.Restart;
        Add<Button>("PauseToMenu").onClick = menu.Menu;

        // The earlier death panel and its score counter, for the scene's buttons.
        var counter = Add<ScoreCounter>("Score");
        // The counter's text is a separate component on the counter's own object, which the tests
        // read as Score and see hidden by the panel.
        counter.gameObject.AddComponent<TextMeshProUGUI>();
        var panel = Add<DeathPanel>("EarlierKills");
        panel.scoreText = panel.gameObject.AddComponent<TextMeshProUGUI>();
        panel.scoreCounter = counter;
        panel.showScoreText = counter.gameObject;
        panel.deathPanel = new GameObject("EarlierDeathPanel");
        panel.deathPanel.SetActive(false);
        panel.showKills = Add<TextMeshProUGUI>("EarlierShowKills");
        panel.bestText = Add<TextMeshProUGUI>("EarlierBest");
        Add<Button>("AddScore").onClick = counter.AddScore;
        Add<Button>("AddKill").onClick = panel.AddKill;
        Add<Button>("ShowDeathText").onClick = panel.ShowDeathText;
        Add<Button>("KillsPerGameCount").onClick = panel.KillsPerGameCount;
        Add<Button>("ShowDeathPanel").onClick = panel.ShowDeathPanel;
    }

    static volumeSettings Volume()
    {
        var settings = Add<volumeSettings>("VolumeSettings");
        settings.myMixer = mixer;
        settings.masterSlider = Control<Slider>("MasterVolume", settings.SetMasterVolume);
        settings.musicSlider = Control<Slider>("MusicVolume", settings.SetMusicVolume);
        settings.SFXSlider = Control<Slider>("SFXVolume", settings.SetSFXVolume);
        settings.masterToggle = Control<Toggle>("MasterToggle", settings.SetMasterToggle);
        settings.musicToggle = Control<Toggle>("MusicToggle", settings.SetMusicToggle);
        settings.sfxToggle = Control<Toggle>("SFXToggle", settings.SetSFXToggle);
        return settings;
    }

    // A slider starts at -30, a toggle on.
    static T Control<T>(string name, System.Action set) where T : Selectable, new()
    {
        var control = Add<T>(name);
        (control as Slider)?.value = -30f;
        // The callback is hooked only after the slider's -30 is set, so that starting value fires
        // nothing and leaves the mixer unset. A toggle already starts on, so it changes nothing
        // either.
        control.onValueChanged = set;
        return control;
    }

    static Button Locked(string name, int needScore)
    {
        var button = Add<Button>(name);
        // Program.Use refuses a click on this button while interactable stays false.
        button.interactable = false;
        button.gameObject.AddComponent<LevelUnlocker>().needScore = needScore;
        return button;
    }

    static T Add<T>(string name) where T : Component, new()
    {
        // This makes a scene object holding its Transform and a T; both components take the
        // object's name.
        return new GameObject(name).AddComponent<T>();
    }

    // A sprite with a circle collider, or with a radius of 0 a bare point.
    static GameObject Body(string name, float x, float y, float radius, bool prefab = false)
    {
        var body = new GameObject(name, prefab);
        body.transform.position = new Vector3(x, y);
        if (radius > 0f)
        {
            body.AddComponent<SpriteRenderer>();
            body.AddComponent<Collider2D>().radius = radius;
        }
        return body;
    }

    static GameObject Bullet(string tag)
    {
        var bullet = Body(tag, 0f, 0f, 0.1f, true);
        // Name and tag are both the argument, and Instantiate copies both to each clone.
        bullet.tag = tag;
        bullet.AddComponent<Bullet>();
        return bullet;
    }
}
