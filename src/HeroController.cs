using UnityEngine;

/// <summary>
/// Plays its animations on each step and meets the monsters that reach it.
/// </summary>
public class HeroController : MonoBehaviour {
    private Animator anim;

	void Start () {
        anim = GetComponent<Animator>();
    }

    void GameStart() {
        anim.SetTrigger("start");
    }

    void Move() {
        anim.SetTrigger("move");
    }

    /// <summary>
    /// A monster that reaches the hero is killed, unless it is attacking, which ends the run.
    /// </summary>
    void OnTriggerEnter2D(Collider2D other) {
        MonsterController monster = other.GetComponent<MonsterController>();

        if (monster.attack) {
            Singleton<GameController>.Instance.GameOver();
        } else {
            monster.gameObject.SendMessage("Die");
            Singleton<GameController>.Instance.AddKill();
        }
    }
}
