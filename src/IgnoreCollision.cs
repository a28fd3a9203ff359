/*
 * Each frame, tells 2D physics to ignore contacts between this object's collider and the collider
 * on Wall.
 */
using UnityEngine;

public class IgnoreCollision : MonoBehaviour {
    private Collider2D BallCollider;
    public GameObject Wall;

    void Start () {
        BallCollider = GetComponent<Collider2D>();
    }

    void Update () {
        Physics2D.IgnoreCollision(BallCollider, Wall.GetComponent<Collider2D>());
    }
}
