/*
 * Runs a turn-based run in which each up/down key press or left click spends one turn from
 * totalCount, steps the hero, and broadcasts movement to the map and road. A second countdown,
 * drawn at random between 1 and spawnCount, broadcasts Fire when it reaches zero. Day and kill
 * counts are loaded from PlayerPrefs, with the day advanced by one, and are written back only when
 * the turns run out. Both running out of turns and GameOver show the end screen and clock and send
 * SaveDate to the date object.
 */
using UnityEngine;
using UnityEngine.UI;

public class GameController : Singleton<GameController> {
    public int totalCount;
    public int spawnCount;

    public bool gameOver;
    public bool gameStart;

    public GameObject road;
    public GameObject map;
    public GameObject bg1;
    public GameObject bg2;
    
    public GameObject hero;

    public GameObject end;
    public GameObject gameover;

    public GameObject dateChecker;
    public GameObject clock;

    public Text day;
    private int _day;

    public Text kill;
    private int _kill;

    private int checkSpawnCount;

    void Awake() {
        _day = PlayerPrefs.GetInt("brickdays");
        _kill = PlayerPrefs.GetInt("brickkills");
    }

    void Start() {
        // The raised day is saved only in Discount when turns reach zero, so a run ended by
        // GameOver does not add a day.
        _day += 1;
        day.text = "{" + _day.ToString("000") + "}}";
        kill.text = "{" + _kill.ToString("000") + "}}";
        
        // Integer Random.Range excludes its upper bound, so the +1 makes spawnCount reachable;
        // spawnCount 3 draws 1, 2 or 3.
        checkSpawnCount = Random.Range(1, spawnCount+1);
        bg1.SetActive(true);
	}

    /// <summary>
    /// Only the in-memory count and text change here; the total reaches PlayerPrefs in Discount.
    /// </summary>
    public void AddKill() {
        _kill += 1;
        kill.text = "{" + _kill.ToString("000") + "}}";
    }

    /// <summary>
    /// Clears the saved counts but not the values already loaded into this scene.
    /// </summary>
    public void ResetData() {
        PlayerPrefs.SetInt("brickdays", 0);
        PlayerPrefs.SetInt("brickkills", 0);
    }

	void Update () {
	    if(!Singleton<GameController>.Instance.gameOver)
        {
            // A press with no turns left does nothing; only the up key starts the game, while down
            // just moves.
            if (totalCount > 0 && Input.GetKeyDown("up")) {

                if(!gameStart) {
                    hero.SendMessage("GameStart");
                    gameStart = true;
                }
                hero.SendMessage("Move");

                map.BroadcastMessage("MoveDown");
                road.BroadcastMessage("Scroll");
                decreaseSpawnCount();
                Discount();
            } else if (totalCount > 0 && Input.GetKeyDown("down")) {
                
                hero.SendMessage("Move");

                map.BroadcastMessage("MoveUp");
                road.BroadcastMessage("ScrollUp");
                decreaseSpawnCount();
                Discount();
            }
        }
        // Mouse input is checked apart from the keys, so a key press and a click in the same frame
        // spend two turns.
        if (!Singleton<GameController>.Instance.gameOver && totalCount > 0 && Input.GetMouseButtonDown(0)) {
            if(!gameStart) {
                hero.SendMessage("GameStart");
                gameStart = true;
            }
            MovePlayer();
        }
    }

    void MovePlayer() {
        Vector3 mousePosition = Camera.main.ScreenToWorldPoint(Input.mousePosition);
        float value = mousePosition.y;

        // A click above world y 0 acts like the up key and any other click like the down key.
        if (value > 0)
        { 
            hero.SendMessage("Move");

            map.BroadcastMessage("MoveDown");
            road.BroadcastMessage("Scroll");
            decreaseSpawnCount();
            Discount();
        }
        else
        {
            
            hero.SendMessage("Move");

            map.BroadcastMessage("MoveUp");
            road.BroadcastMessage("ScrollUp");
            decreaseSpawnCount();
            Discount();
        }
    }

    void Discount() {
        totalCount -= 1;

        // decreaseSpawnCount runs before this each turn, so a bg1 it re-enables is switched off
        // again once 12 or fewer turns remain.
        if(totalCount <= 12) {
            bg1.SetActive(false);
            bg2.SetActive(true);
        }
        
        // The saved day includes the +1 from Start, and the kill count includes every AddKill of
        // this run.
        if(totalCount <= 0) {
            PlayerPrefs.SetInt("brickdays", _day);
            PlayerPrefs.SetInt("brickkills", _kill);

            end.SetActive(true);
            clock.SetActive(true);
            dateChecker.SendMessage("SaveDate");
        }
    }
    
    void decreaseSpawnCount() {
        checkSpawnCount -= 1;

        // With spawnCount 3 and a draw of 2, Fire is broadcast on the second turn and a new count
        // is drawn.
        if(checkSpawnCount <= 0) {
            map.BroadcastMessage("Fire");
            checkSpawnCount = Random.Range(1, spawnCount+1);
            bg1.SetActive(true);
        }
    }

    /// <summary>
    /// The gameOver flag stops all turn input, but unlike running out of turns no day or kill count
    /// is saved.
    /// </summary>
    public void GameOver() {
        gameOver = true;
        gameover.SetActive(true);

        end.SetActive(true);
        clock.SetActive(true);
        dateChecker.SendMessage("SaveDate");
    }
    public void ReStert() {
        Application.LoadLevel(1);
    }
}
