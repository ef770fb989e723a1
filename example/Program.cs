// The start: does the Unity host's part. It builds the game's scenes as Unity would load them,
// runs one frame of 1/50 s per typed line and prints what the screen and the speakers would show.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

public static class Game
{
    /// <summary>
    /// Builds the status line for the scene now loaded; Title and Level each replace it, and Step
    /// returns its result once the frames have run.
    /// </summary>
    static Func<string> show;

    public static void Main(string[] args)
    {
        // With no argument the title scene is built first.
        Start(args.Length > 0 ? args[0] : "title");
        // The loop below runs one Step per input line and ends at end of input or once a frame or
        // a click has set Host.quit.
        string line;
        while (!Host.quit && (line = Console.ReadLine()) != null) Console.WriteLine(Step(line));
    }

    public static void Start(string scene)
    {
        // Cleared first so that a scene built after an Exit click, as the tests do, is not stopped
        // at once.
        Host.quit = false;
        // Must be set before Load, which takes the previous scene's objects out, clears behaviours
        // and coroutines, and then calls this hook with the name.
        Host.load = Build;
        Host.Load(scene);
    }

    // "N*item, item, Axis=value, click:NAME": N frames with these buttons held and axes set.
    public static string Step(string line)
    {
        // Splits at the first star only: "20*" gives 20 frames and an empty item list, and "Esc"
        // gives one frame holding Esc. A prefix that is not a whole number makes int.Parse throw.
        var parts = line.Split('*', 2);
        int times = parts.Length == 2 ? int.Parse(parts[0]) : 1;
        var buttons = new List<string>();
        var axes = new Dictionary<string, float>();
        // Sounds are collected per typed line, so the status line lists only what played during
        // these frames.
        Host.sounds.Clear();
        foreach (var item in parts[^1].Split(',', StringSplitOptions.RemoveEmptyEntries | StringSplitOptions.TrimEntries))
        {
            // "Mouse X=1" splits into two parts and sets that axis; an item with no '=', or with
            // more than one, counts as a held button.
            var pair = item.Split('=');
            // A click runs the button's handler at once, before any frame of this line. A name
            // with no live object, or an object with no Button, does nothing. A scene change asked
            // for by the handler only happens at the end of the first frame.
            if (item.StartsWith("click:")) Host.Live().Find(o => o.name == item[6..])?.GetComponent<Button>()?.onClick?.Invoke();
            else if (pair.Length == 2) axes[pair[0]] = float.Parse(pair[1], CultureInfo.InvariantCulture);
            else buttons.Add(item);
        }
        // Stops early once a frame sets quit, so frames after Exit or an unknown scene are
        // skipped.
        for (int i = 0; i < times && !Host.quit; i++)
        {
            // The same buttons are set again for every frame, and Input remembers the previous
            // frame's set. A button-down is therefore seen only in the first frame of a line, and
            // not at all if the previous line also held that button.
            Input.Set(buttons, axes);
            Host.Frame(0.02f);
        }
        return show();
    }

    static void Build(string scene)
    {
        // Load hook. An unknown name prints a note and sets quit, building nothing.
        if (scene == "title") Title();
        else if (scene == "level") Level();
        else
        {
            Console.WriteLine("no scene " + scene);
            Host.quit = true;
        }
    }

    static void Title()
    {
        var music = Add<MusicManager>("music");
        music.radio = Add<AudioSource>("radio");
        // Three clips of 3, 4 and 5 seconds, each matched by index to a song name, an artist and a
        // cover sprite named "<song> cover".
        music.SongNames = new[] { "Rust Belt", "Night Shift", "Breakout" };
        music.ArtistNames = new[] { "The Wardens", "Lockdown", "Cell Nine" };
        music.MusicClips = music.SongNames.Select((song, i) => new AudioClip { name = song, length = 3 + i }).ToArray();
        music.AlbumArts = music.SongNames.Select(song => new Sprite { name = song + " cover" }).ToArray();
        music.TitlePhotoManager = new GameObject("TitlePhotoManager");
        // Three photo objects hang under TitlePhotoManager; the status line names whichever of
        // them are live.
        for (int i = 1; i <= 3; i++) Add<Image>("photo " + i, music.TitlePhotoManager);
        music.songTextBox = Label("song", "");
        music.artistTextBox = Label("artist", "");
        music.songAlbumArt = Add<Image>("album art");
        var fade = Add<UITextFade>("fade");
        fade.objector1 = Label("title", "ESCAPER");
        fade.objector2 = Label("subtitle", "Press Esc");
        var menu = Add<TitleScreenButton>("menu");
        menu.SceneName = "level";
        menu.campaign = Add<Button>("campaign");
        menu.exit = Add<Button>("exit");
        // The buttons' handlers are the menu's own SceneChange and Close methods, which a click:
        // item invokes.
        menu.campaign.onClick = menu.SceneChange;
        menu.exit.onClick = menu.Close;
        // The titles part prints both fading labels' colours, so their alpha shows how far the
        // fade has gone.
        show = () => $"title | song: {music.songTextBox.text} | artist: {music.artistTextBox.text} | art: {music.songAlbumArt.sprite?.name}" +
            $" | photo: {string.Join(", ", Host.Live().Where(o => o.transform.parent == music.TitlePhotoManager.transform).Select(o => o.name))}" +
            $" | titles: {fade.objector1.color} {fade.objector2.color}" + Sounds();
    }

    static void Level()
    {
        // Two ground slabs, each 60 wide and 30 deep with tops at y 0. They span z from -28 to 2
        // and from 2 to 32, meeting at z 2.
        foreach (var z in new[] { -13, 17 }) Box("ground", "ground", new Vector3(0, -0.5f, z), new Vector3(60, 1, 30));
        // The player is 2 tall and starts at y 1.2, so gravity drops it 0.2 until its base rests
        // on the ground at y 1.
        var player = Box("player", "Player", new Vector3(0, 1.2f, 0), new Vector3(1, 2, 1)).gameObject;
        player.AddComponent<Rigidbody>();
        var move = player.AddComponent<NewPlayerMovement>();
        player.AddComponent<PlayerGravityScript>().gravityScale = 1;
        move.scaler = 5;
        move.rotatscaler = 90;
        move.jumpscaler = 250;
        move.health = 10;
        // The camera is a child of the player and the gun a child of the camera, so both move and
        // turn with the player.
        var view = Add<Camera>("camera", player);
        view.transform.localPosition = new Vector3(0, 0.5f, 0);
        var clamp = view.gameObject.AddComponent<CameraClamp>();
        clamp.view = view;
        clamp.UpperRange = 50;
        clamp.LowerRange = -50;
        var gun = Add<GunScript>("gun", view.gameObject);
        // The gun starts at its default position, and the camera's default is taken from its own
        // starting position.
        gun.transform.localPosition = gun.defaultPos = new Vector3(0.4f, -0.3f, 0.8f);
        gun.aimPos = new Vector3(0, -0.2f, 0.6f);
        gun.cameraDefaultPos = view.transform.localPosition;
        gun.cameraAimPos = new Vector3(0, 0.5f, 0.3f);
        gun.aimSpeed = 10;
        gun.shottime = 1;
        gun.ammo = 4;
        gun.reloadstart = new Color(1, 0, 0, 1);
        gun.reloadend = new Color(0, 1, 0, 1);
        gun.shotsounder = Sound("gun shot");
        gun.reloadsounder = Sound("gun click");
        // Template for smoke. Its copies are named "smoke(Clone)" and counted by the status line,
        // while the template itself is not counted.
        gun.smokeobject = new GameObject("smoke");
        gun.playerview = view.gameObject;
        gun.reticle = Add<Image>("reticle");
        gun.ammoreloadbar = Add<Image>("reload bar");
        gun.ammocounter = Label("ammo", "");
        move.playercam = view.gameObject;
        move.gun = gun.gameObject;
        move.healthCounter = Label("health", "");
        move.itemIndicate = Label("item", "");
        // The door sits at z 6, between the player at z 0 and the enemy at z 12. It spans x from
        // -2 to 2 and y from 0 to 3.
        Box("door", "door", new Vector3(0, 1.5f, 6), new Vector3(4, 3, 0.5f));
        var enemy = Box("enemy", "enemy", new Vector3(0, 1, 12), new Vector3(1, 2, 1)).gameObject.AddComponent<EnemyScript>();
        // Turned 180 degrees about y, so the enemy faces toward -z, where the player stands.
        enemy.transform.localRotation = Quaternion.Euler(0, 180, 0);
        enemy.health = 2;
        enemy.internalReloadTime = 1;
        enemy.smokeasset = gun.smokeobject;
        enemy.shotsounder = Sound("enemy shot");
        enemy.emptysounder = Sound("enemy click");
        // Both boxes get the same component with a Value: ammo 10 here and health 5 below. Only
        // their tags tell them apart.
        Box("ammo box", "ammobox", new Vector3(3, 1, 0), new Vector3(1, 2, 1)).gameObject.AddComponent<ammoBoxManager>().Value = 10;
        Box("health box", "healthbox", new Vector3(-3, 1, 0), new Vector3(1, 2, 1)).gameObject.AddComponent<ammoBoxManager>().Value = 5;
        // Trigger box spanning z -7.5 to -4.5, behind the player's start.
        var zone = Box("capture zone", "Untagged", new Vector3(0, 1, -6), new Vector3(3, 2, 3));
        zone.isTrigger = true;
        // The chained assignment leaves capture holding the label, not the zone's script.
        var capture = zone.gameObject.AddComponent<CaptureZoneScript>().capturerate = Label("capture", "0");
        // The status line's left list names which of these are still in Host.objects.
        string[] things = { "door", "enemy", "ammo box", "health box" };
        // Pitch goes through DeltaAngle, so a stored angle of 330 shows as -30.0. The item label's
        // text shows only while its object is active.
        show = () => $"level | {move.healthCounter.text} | {gun.ammocounter.text} | {(move.itemIndicate.gameObject.activeSelf ? move.itemIndicate.text : "no item")}" +
            $" | capture {capture.text} | pos {player.transform.position} yaw {player.transform.localEulerAngles.y:F0}" +
            $" pitch {Mathf.DeltaAngle(0, view.transform.localEulerAngles.x):F1} {(move.grounded ? "grounded" : "airborne")}" +
            $" | cam {view.transform.localPosition} gun {gun.transform.localPosition} | reticle {(gun.reticle.gameObject.activeSelf ? "on" : "off")}" +
            $" | bar {gun.ammoreloadbar.color} | left: {string.Join(", ", things.Where(n => Host.objects.Exists(o => o.name == n)))}" +
            $" | smoke {Host.objects.Count(o => o.name == "smoke(Clone)")}" + Sounds();
    }

    /// <summary>
    /// Each component gets an object of its own, named as given; a null parent leaves it at the top
    /// level.
    /// </summary>
    static T Add<T>(string name, GameObject parent = null) where T : Component, new()
    {
        var o = new GameObject(name);
        o.transform.parent = parent?.transform;
        return o.AddComponent<T>();
    }

    /// <summary>
    /// Labels start opaque white.
    /// </summary>
    static Text Label(string name, string text)
    {
        var label = Add<Text>(name);
        label.text = text;
        label.color = new Color(1, 1, 1, 1);
        return label;
    }

    /// <summary>
    /// The clip takes the object's name, which is what Play records into Host.sounds.
    /// </summary>
    static AudioSource Sound(string name)
    {
        var source = Add<AudioSource>(name);
        source.clip = new AudioClip { name = name };
        return source;
    }

    /// <summary>
    /// Size is the full extent about the position, so a box at y -0.5 with height 1 has its top at
    /// y 0.
    /// </summary>
    static Collider Box(string name, string tag, Vector3 position, Vector3 size)
    {
        var box = Add<Collider>(name);
        box.gameObject.tag = tag;
        box.transform.localPosition = position;
        box.size = size;
        return box;
    }

    /// <summary>
    /// Repeats are grouped, so 45 clicks show as "enemy click x45". Names appear in order of first
    /// play, and with none played the whole part is left out.
    /// </summary>
    static string Sounds() => Host.sounds.Count == 0 ? "" :
        " | sounds: " + string.Join(", ", Host.sounds.GroupBy(s => s).Select(g => g.Count() > 1 ? $"{g.Key} x{g.Count()}" : g.Key));
}
