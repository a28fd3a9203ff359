/*
 * While the game runs, moves its body straight toward Ball's position by up to 0.02 units per
 * frame. On touching the object named Ball or Ball2, it tells that ball's controller the ball died
 * and zeroes its own velocity.
 */
using UnityEngine;

public class BadBallChase_Easy : MonoBehaviour
{
    private Rigidbody2D rigidBody;
    public RectTransform Ball;
    public float speed;
    
    void Start()
    {
        rigidBody = GetComponent<Rigidbody2D>();
        // Start overwrites any speed set in the Inspector.
        speed = 0.02f;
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
            if (!GameController.Instance.gameIsOver)
            {
                Ball2MovingScript.Instance.BallIsDead();
                rigidBody.velocity = Vector2.zero;
            }
        }
    }
}
