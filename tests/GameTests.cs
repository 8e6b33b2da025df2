/*
 * Drives the game with the console's own commands through Program.Load and Program.Run, then
 * checks Engine.objects, the screen and the counts saved in playerprefs.txt. Engine, Screen and
 * the prefs file are static and outlive each test, so each test loads a scene first and saves any
 * key it later reads back. Fire broadcasts Fire through the map and returns the pool's first
 * object; Find takes the newest object with a given name.
 */
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class GameTests {
    static GameController Game() {
        Program.Load(1);
        return Singleton<GameController>.Instance;
    }

    static GameObject Find(string name) => Engine.objects.Last(g => g.name == name);

    static GameObject Fire() {
        Singleton<GameController>.Instance.map.BroadcastMessage("Fire");
        return NewObjectPoolScript.current.pooledObjects[0];
    }

    static void Run(params string[] commands) { foreach (string command in commands) Program.Run(command); }

    static void Save(string key, int value) { PlayerPrefs.SetInt(key, value); }

    /// <summary>
    /// Tests save Month 0, which no date matches, so this is true only once the game has stored
    /// today's date.
    /// </summary>
    static bool SavedToday() => PlayerPrefs.GetInt("Month") == DateTime.Now.Month && PlayerPrefs.GetInt("Day") == DateTime.Now.Day;

    [Fact]
    public void TitleEntersGameUnlessPlayedToday() {
        Save("Month", 0);
        Program.Load(0);
        Run("up");
        Assert.Equal(1, Engine.level);
        Save("Month", DateTime.Now.Month);
        Save("Day", DateTime.Now.Day);
        Program.Load(0);
        Run("tap 10 10");
        Assert.Equal(3, Engine.level);
    }

    [Fact]
    public void StepsMoveMonstersAndRoad() {
        GameController game = Game();
        GameObject monster = Fire(), road = Find("road1");
        Run("up");
        // Each step moves the monster and the road 1.5 units, with up lowering them, and counts
        // totalCount down by one.
        Assert.Equal((1.5f, -1.5f, 29), (monster.transform.position.y, road.transform.position.y, game.totalCount));
        Assert.Equal("move", game.hero.GetComponent<Animator>().trigger);
        // A high tap is expected to step like up, and a low one like down.
        Run("tap 225 700");
        Assert.Equal((0f, 28), (monster.transform.position.y, game.totalCount));
        Run("down", "tap 225 100");
        Assert.Equal((3f, 26), (monster.transform.position.y, game.totalCount));
        game.gameOver = true;
        Run("up", "tap 225 700");
        Assert.Equal((3f, 26), (monster.transform.position.y, game.totalCount));
    }

    [Fact]
    public void PoolGrowsOnlyWhenAllowed() {
        Game();
        NewObjectPoolScript pool = NewObjectPoolScript.current;
        Assert.Equal((true, 3f), (Fire().activeInHierarchy, pool.pooledObjects[0].transform.position.y));
        while (pool.pooledObjects.Count == 20) Fire();
        Run("down");
        Assert.Equal(4.5f, pool.pooledObjects[20].transform.position.y);
        pool.willGrow = false;
        int count = pool.pooledObjects.Count;
        Fire();
        Assert.Equal(count, pool.pooledObjects.Count);
    }

    [Fact]
    public void MonsterMarksEveryThirdStepThenLeaves() {
        Game();
        GameObject monster = Fire(), mark = monster.GetComponent<MonsterController>().attackMark;
        // With setTurn 3 the mark shows on steps 3 and 6 only; destoryTurn 8 ends the monster on
        // the next step.
        for (int step = 1; step < 8; step++) {
            Run("down");
            Assert.Equal(step % 3 == 0, mark.activeInHierarchy);
        }
        Run("down"); // gone, or fired again from the pool
        Assert.True(!monster.activeInHierarchy || monster.transform.position.y == 3f);
        Fire();
        Run("down");
        Assert.False(mark.activeInHierarchy);
    }

    [Fact]
    public void HeroKillsMonsterUnlessItAttacks() {
        Save("brickkills", 0);
        Save("Month", 0);
        GameController game = Game();
        GameObject monster = Fire();
        // Four up steps bring the monster from 3 to the hero at -3; it is not attacking, so it
        // dies and counts as a kill, staying active with its renderer and collider off.
        Run("up", "up", "up", "up");
        Assert.Equal(("{001}}", true, false), (game.kill.text, monster.activeInHierarchy, game.gameOver));
        Assert.False(monster.GetComponent<SpriteRenderer>().enabled || monster.GetComponent<BoxCollider2D>().enabled);
        Run("up", "up", "up", "up");
        Fire();
        Assert.True(monster.GetComponent<SpriteRenderer>().enabled && monster.GetComponent<BoxCollider2D>().enabled);
        game = Game();
        Fire();
        // The monster goes up to 4.5, then down to -3 on the sixth step, a multiple of 3 where the
        // mark shows, so meeting the hero ends the run and saves today's date.
        Run("down", "up", "up", "up", "up", "up");
        Assert.True(game.gameOver && game.gameover.activeInHierarchy && game.end.activeInHierarchy);
        Assert.True(game.clock.activeInHierarchy && SavedToday());
    }

    [Fact]
    public void RunEndsAfterTotalCountSteps() {
        Save("brickdays", 4);
        Save("brickkills", 2);
        Save("Month", 0);
        GameController game = Game();
        game.totalCount = 14;
        Run("down");
        Assert.False(game.bg2.activeInHierarchy);
        Run("down");
        Assert.True(game.bg2.activeInHierarchy && !game.bg1.activeInHierarchy);
        game.totalCount = 1;
        Run("down");
        // The last step ends the run: brickdays goes from 4 to 5 while brickkills stays 2.
        Assert.Equal((5, 2), (PlayerPrefs.GetInt("brickdays"), PlayerPrefs.GetInt("brickkills")));
        Assert.True(game.end.activeInHierarchy && game.clock.activeInHierarchy && SavedToday());
    }

    [Fact]
    public void CoolTimeShowsSavedCountsAndClock() {
        Save("brickdays", 7);
        Save("brickkills", 12);
        Program.Load(3);
        Run("wait 0");
        string[] texts = { "day", "kill", "date" };
        // The wait 0 frame runs Start; the counts read back as three braced digits and the date as
        // yyyy/MM/dd.
        Assert.Equal(new[] { "{007}}", "{012}}", DateTime.Now.ToString("yyyy/MM/dd") }, texts.Select(name => Find(name).GetComponent<Text>().text));
        Run("down");
        Assert.Equal(0, Engine.level);
    }

    [Fact]
    public void ButtonsResetDataAndRestart() {
        Save("brickdays", 3);
        Save("brickkills", 3);
        Game().gameOver = true;
        Run("reset");
        Assert.Equal((0, 0), (PlayerPrefs.GetInt("brickdays"), PlayerPrefs.GetInt("brickkills")));
        Run("restart", "down");
        // One step after restart leaves 29, one below the scene's 30.
        Assert.Equal(29, Singleton<GameController>.Instance.totalCount);
    }

    [Fact]
    public void BackgroundHidesOneSecondAfterEachShow() {
        GameObject background = Game().bg1;
        // Engine.time is never reset, so times here are offsets: bg1, shown at +0.5, is expected
        // to be still up 0.6 later and gone 1.1 later.
        Run("wait 0", "wait 0.5");
        background.SetActive(false);
        background.SetActive(true);
        Run("wait 0.6");
        Assert.True(background.activeInHierarchy);
        Run("wait 0.5");
        Assert.False(background.activeInHierarchy);
    }

    [Fact]
    public void StartUpSetsScreenKeepsObjectAndSortsParticles() {
        // A different size and orientation set first show that the title's own load sets 451x800
        // portrait.
        Screen.SetResolution(1, 1, false, 0);
        Screen.orientation = ScreenOrientation.AutoRotation;
        Program.Load(0);
        Assert.Equal((451, 800, ScreenOrientation.Portrait), (Screen.width, Screen.height, Screen.orientation));
        GameObject keep = Find("keep");
        Game();
        Run("wait 0");
        Assert.Contains(keep, Engine.objects);
        Assert.Equal(2, Find("particle").GetComponent<Renderer>().sortingOrder);
    }

    [Fact]
    public void RoadTileWrapsAtBothEnds() {
        Game();
        GameObject road = Find("road1");
        // From near the lower end, one up step must wrap the tile to the top and one down step
        // back to the bottom.
        road.transform.position = new Vector3(0, -13.5f, 0);
        Run("up");
        Assert.Equal(13f, road.transform.position.y);
        Run("down");
        Assert.Equal(-14.4f, road.transform.position.y);
    }

    [Fact]
    public void SingletonLogsWhenNoGameControllerIsActive() {
        Program.Load(0);
        var error = new StringWriter();
        // The stub's Debug.LogError writes to Console.Error, so the captured text holds what
        // Instance logs.
        Console.SetError(error);
        Assert.Null(Singleton<GameController>.Instance);
        Assert.Contains("no active GameController", error.ToString());
    }
}
