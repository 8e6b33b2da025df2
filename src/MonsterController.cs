/*
 * Moves a monster 1.5 units on each MoveDown or MoveUp broadcast and runs two turn counters. While
 * alive, an attack counter sets attack and shows attackMark every setTurn turns. A lifetime
 * counter deactivates the object after destoryTurn turns. Die hides the sprite and collider and
 * stops the attack counter, but the monster keeps moving until its lifetime ends.
 */
using UnityEngine;

public class MonsterController : MonoBehaviour {
    private Animator anim;
    private SpriteRenderer sprite;
    private BoxCollider2D coll;

    public int setTurn;
    private int turn;

    public int destoryTurn; // 파괴될 턴수
    private int dTurn;

    public bool attack;
    private bool die;

    public GameObject attackMark;

	void Start () {
        anim = GetComponent<Animator>();
        sprite = GetComponent<SpriteRenderer>();
        coll = GetComponent<BoxCollider2D>();

        // Start runs only once per object, so later reuse depends on the reset in
        // DestroyTurnCount.
        turn = setTurn;
        dTurn = destoryTurn;
    }

    void MoveDown() {
        anim.SetTrigger("move");

        transform.Translate(Vector3.up * -1.5f);

        // A dead monster still moves and its lifetime still counts down.
        if (!die)
            TurnCount();
        DestroyTurnCount();
    }

    void MoveUp() {
        anim.SetTrigger("move");

        transform.Translate(Vector3.up * 1.5f);

        if (!die)
            TurnCount();
        DestroyTurnCount();
    }

    void TurnCount() {
        turn -= 1;

        // With setTurn 3, turns one and two clear attack and hide the mark, turn three sets both,
        // and the count restarts.
        if (turn <= 0) {
            AttackChange(true);
            attackMark.SetActive(true);
            turn = setTurn;
        } else {
            AttackChange(false);
            attackMark.SetActive(false);
        }
    }

    void DestroyTurnCount() {
        dTurn -= 1;

        // The counters and the dead state are reset before the object is pooled again, so reuse
        // starts with full counts and a live, visible monster.
        if (dTurn <= 0) {
            gameObject.SetActive(false);
            dTurn = destoryTurn;
            turn = setTurn;
            sprite.enabled = true;
            coll.enabled = true;
            die = false;
        }
    }

    void AttackChange(bool trigger) {
        attack = trigger;
    }

    /// <summary>
    /// attack and attackMark keep their values; with TurnCount skipped they stay so until the first
    /// live turn after reuse.
    /// </summary>
    void Die() {
        sprite.enabled = false;
        coll.enabled = false;
        die = true; // 죽음
    }
}
