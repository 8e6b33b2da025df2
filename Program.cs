// The start: does the engine's part. Builds the scenes in code, loads the title, then runs one
// frame for each typed command and prints what is on screen.
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

public static class Program {
    /// <summary>
    /// Loads the title, then reads standard input until it ends (ReadLine gives null), running one
    /// frame and one print for each line, blank lines included.
    /// </summary>
    public static void Main() {
        Load(0);
        for (string line; (line = Console.ReadLine()) != null; ) {
            Run(line);
            Print();
        }
    }

    // Registers the scene builders by their LoadLevel index and loads one of them.
    public static void Load(int level) {
        // Index 0 is the title, 1 the game, 2 an empty scene and 3 the Cool scene; Engine.Load
        // drops every object not kept before it builds the chosen one.
        Engine.scenes = new Action[] { Title, Game, () => { }, Cool };
        Engine.Load(level);
    }

    // up, down, tap X Y, wait S, reset or restart: one frame with that input.
    public static void Run(string line) {
        // The padding gives every command at least three words, so a bare wait runs a zero-second
        // frame and tap 5 clicks at (5, 0); an empty line splits to 0 0 and runs a plain frame.
        string[] word = (line + " 0 0").Split(' ', StringSplitOptions.RemoveEmptyEntries);
        Input.key = word[0] == "up" || word[0] == "down" ? word[0] : null;
        Input.click = word[0] == "tap";
        // Only a tap sets the mouse position; otherwise it keeps its last value.
        if (Input.click) Input.mousePosition = new Vector3(float.Parse(word[1]), float.Parse(word[2]), 0);
        // With no GameController active, reset and restart do nothing, but the frame still runs.
        if (word[0] == "reset") Singleton<GameController>.Instance?.ResetData();
        if (word[0] == "restart") Singleton<GameController>.Instance?.ReStert();
        // Only wait advances the clock; every other command runs a zero-second frame.
        Engine.Frame(word[0] == "wait" ? float.Parse(word[1]) : 0);
    }

    static void Print() {
        Console.WriteLine($"scene {Engine.level}, screen {Screen.width}x{Screen.height} {Screen.orientation}");
        foreach (GameObject shown in Engine.objects.Where(g => g.activeInHierarchy)) {
            Renderer renderer = shown.GetComponent<Renderer>();
            Text text = shown.GetComponent<Text>();
            Vector3 at = shown.transform.position;
            // && binds tighter than ||, so an object with a Text is always listed and shows its
            // text rather than its order, while a sprite is listed only while its renderer is
            // enabled.
            if (text != null || renderer != null && renderer.enabled)
                Console.WriteLine($"  {shown.name} ({at.x:0.0}, {at.y:0.0}) " + (text != null ? $"\"{text.text}\"" : $"order {renderer.sortingOrder}"));
        }
    }

    /// <summary>
    /// The parent is set before the position, so y is a world height: under a parent at -1, y 1
    /// becomes a local offset of 2.
    /// </summary>
    static GameObject Make(string name, GameObject parent = null, float y = 0, bool active = true) {
        GameObject made = new GameObject(name);
        if (parent != null) made.transform.parent = parent.transform;
        made.transform.position = new Vector3(0, y, 0);
        made.SetActive(active);
        return made;
    }

    static GameObject Sprite(string name, GameObject parent = null, float y = 0, bool active = true) =>
        Make(name, parent, y, active).AddComponent<SpriteRenderer>().gameObject;

    static Text Label(string name, GameObject parent = null, float y = 0) => Make(name, parent, y).AddComponent<Text>();

    /// <summary>
    /// Both labels are children and hide with the clock, but they sit at world heights 1 and 0
    /// wherever the clock stands.
    /// </summary>
    static void Clock(GameObject clock) {
        Clock control = clock.AddComponent<Clock>();
        control.date = Label("date", clock, 1);
        control.timeText = Label("time", clock);
    }

    public static void Title() {
        Make("camera").AddComponent<Camera>();
        Make("resolution").AddComponent<SetResolution2>();
        Make("keep").AddComponent<DontDestory>();
        Make("dateChecker").AddComponent<DateChecker>();
    }

    public static void Game() {
        Make("camera").AddComponent<Camera>();
        GameController game = Make("game").AddComponent<GameController>();
        game.totalCount = 30;
        game.spawnCount = 3;
        game.road = Make("road");
        Sprite("road1", game.road).AddComponent<MapScroller>();
        Sprite("road2", game.road, 13.7f).AddComponent<MapScroller>();

        GameObject monster = Sprite("monster");
        MonsterController control = monster.AddComponent<MonsterController>();
        control.setTurn = 3;
        control.destoryTurn = 8;
        monster.AddComponent<Animator>();
        monster.AddComponent<BoxCollider2D>();
        // The mark starts inactive, one unit above the monster.
        control.attackMark = Sprite("attackMark", monster, 1, false);
        Engine.objects.Remove(monster); // a prefab is in no scene
        // The GameObject constructor also put the child in the scene list, so it is taken out too.
        Engine.objects.Remove(control.attackMark);

        game.map = Make("map");
        Make("spawn", game.map, 3).AddComponent<BulletFireScript>();
        Make("pool", game.map).AddComponent<NewObjectPoolScript>().pooledObject = new[] { monster };

        game.bg1 = Sprite("bg1", null, 0, false);
        game.bg1.AddComponent<BulletDestroyScript>();
        game.bg2 = Sprite("bg2", null, 0, false);
        game.hero = Sprite("hero", null, -3);
        game.hero.AddComponent<HeroController>();
        game.hero.AddComponent<Animator>();
        game.hero.AddComponent<BoxCollider2D>();
        GameObject particle = Make("particle", null, -3);
        particle.AddComponent<ParticleSystem>();
        particle.AddComponent<Renderer>();
        particle.AddComponent<SortingLayer>();
        game.end = Sprite("end", null, 0, false);
        // Index 3 is the Cool scene in the table that Load builds; the changer at the end of Cool
        // uses 0, the title.
        game.end.AddComponent<SceneChanger>().loadLevel = 3;
        game.gameover = Sprite("gameover", null, 1, false);
        game.dateChecker = Make("dateChecker");
        game.dateChecker.AddComponent<DateSave>();
        // Hidden at first, and its labels with it.
        game.clock = Make("clock", null, -1, false);
        Clock(game.clock);
        game.day = Label("day", null, 4.5f);
        game.kill = Label("kill", null, 4);
    }

    public static void Cool() {
        Make("camera").AddComponent<Camera>();
        CoolController cool = Make("cool").AddComponent<CoolController>();
        cool.day = Label("day", null, 1);
        cool.kill = Label("kill");
        Clock(Make("clock", null, -1));
        Make("changer").AddComponent<SceneChanger>().loadLevel = 0;
    }
}
