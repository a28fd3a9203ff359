/*
 * Chases Ball and kills Ball or Ball2 on contact, the same way as the easy chaser, but its speed
 * grows over time.
 */
using System.Collections;
using System.Collections.Generic;

using UnityEngine;

public class BadBallChase_Hard : MonoBehaviour
{
    private Rigidbody2D rigidBody;
    public RectTransform Ball;
    public float speed;

    private void Start()
    {
        rigidBody = GetComponent<Rigidbody2D>();
        speed = 0.02f;
        StartCoroutine(SpeedIncreasing(5));
    }

    void Update()
    {
        if (!GameController.Instance.gameIsOver)
            rigidBody.position = Vector2.MoveTowards(rigidBody.position, Ball.position, speed);
    }

    public void OnCollisionEnter2D(Collision2D collision)
    {
        if (collision.gameObject.name == "Ball" && !GameController.Instance.gameIsOver)
        {
            BallControlScript.Instance.BallIsDead();
            rigidBody.velocity = Vector2.zero;
        }

        if (collision.gameObject.name == "Ball2")
        {
            if(!GameController.Instance.gameIsOver)
            {
                Ball2MovingScript.Instance.BallIsDead();
                rigidBody.velocity = Vector2.zero;
            }
        }
    }

    /// <summary>
    /// Adds 0.0005 to the per-frame step after each wait until the game ends; with the 5 passed
    /// from Start, 0.02 becomes 0.021 after 10 seconds. gameIsOver is checked only after a wait, so
    /// one last increase can follow the game's end.
    /// </summary>
    public IEnumerator SpeedIncreasing(float seconds)
    {
        do
        {
            yield return new WaitForSeconds(seconds);
            speed += 0.0005f;
        } while (!GameController.Instance.gameIsOver);
        
    }
}
