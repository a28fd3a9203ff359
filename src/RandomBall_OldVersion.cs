/*
 * Drifts an obstacle in a random direction at a step chosen by level, reflects it off four named
 * borders, and kills whichever ball it hits while the game is running.
 */
using UnityEngine;

public class RandomBall_OldVersion : MonoBehaviour
{
    private Rigidbody2D rigidBody;
    private Vector2 dislocator;
    private float speed;


    private void Start()
    {
        rigidBody = GetComponent<Rigidbody2D>();

        // Only levels 1 to 5 set a speed; any other level leaves it at 0, and MoveTowards with a
        // step of 0 keeps the body in place.
        if (GameController.Instance.level == 1)
        {
            speed = 0.07f;
        }
        else if (GameController.Instance.level == 2)
        {
            speed = 0.06f;
        }
        else if (GameController.Instance.level == 3)
        {
            speed = 0.06f;
        }
        else if (GameController.Instance.level == 4)
        {
            speed = 0.06f;
        }
        else if (GameController.Instance.level == 5)
        {
            speed = 0.06f;
        }

        // The direction is not normalized: the target is one dislocator length away and
        // MoveTowards caps the step at speed. Example: (0.03, 0.04) has length 0.05, which is
        // under 0.07, so the body moves 0.05 per frame.
        float r1 = Random.Range(-1f, 1f);
        float r2 = Random.Range(-1f, 1f);
        dislocator = new Vector2(r1, r2);
    }

    private void Update()
    {
        if (!GameController.Instance.gameIsOver)
        {
            // Sets the position directly each rendered frame, so speed is per frame and not scaled
            // by time.
            rigidBody.position = Vector2.MoveTowards(rigidBody.position, rigidBody.position + dislocator, speed);
        }
    }

    public void OnCollisionEnter2D(Collision2D collision)
    {

        // Side borders negate x and keep y; both sign branches produce the same reflection.
        if (collision.gameObject.name == "Border_left")
        {
            if (dislocator.y <= 0f)
            {
                dislocator = new Vector2(-dislocator.x, dislocator.y);
                
            }
            else if (dislocator.y > 0f)
            {
                dislocator = new Vector2(-dislocator.x, dislocator.y);
            }
            if (!GameController.Instance.gameIsOver)
            {
                SoundController.Instance.PlaySound("hit");
            }
        }
        else if (collision.gameObject.name == "Border_right")
        {
            if (dislocator.y <= 0f)
            {
                dislocator = new Vector2(-dislocator.x, dislocator.y);
                
            }
            else if (dislocator.y > 0f)
            {
                dislocator = new Vector2(-dislocator.x, dislocator.y);
            }
            if (!GameController.Instance.gameIsOver)
            {
                SoundController.Instance.PlaySound("hit");
            }
        }
        else if (collision.gameObject.name == "Border_top")
        {
            // Top and bottom borders negate y and keep x, whatever the sign of x.
            if (dislocator.x <= 0f)
            {
                dislocator = new Vector2(dislocator.x, -dislocator.y);
                
            }
            else if (dislocator.x > 0f)
            {
                dislocator = new Vector2(dislocator.x, -dislocator.y);
            }
            if (!GameController.Instance.gameIsOver)
            {
                SoundController.Instance.PlaySound("hit");
            }
        }
        else if (collision.gameObject.name == "Border_bottom")
        {
            if (dislocator.x <= 0f)
            {
                dislocator = new Vector2(dislocator.x, -dislocator.y);
                
            }
            else if (dislocator.x > 0f)
            {
                dislocator = new Vector2(dislocator.x, -dislocator.y);
            }
            if (!GameController.Instance.gameIsOver)
            {
                SoundController.Instance.PlaySound("hit");
            }
        }

        // A separate chain from the borders, so hitting a ball is checked whatever else matched.
        if (collision.gameObject.name == "Ball")
        {
            if (!GameController.Instance.gameIsOver)
            {
                BallControlScript.Instance.BallIsDead();
                // Zeroes the body's physics velocity; the movement in Update is driven through
                // position, not velocity.
                rigidBody.velocity = Vector2.zero;

            }

        }
        else if (collision.gameObject.name == "Ball2")
        {
            if (!GameController.Instance.gameIsOver)
            {
                Ball2MovingScript.Instance.BallIsDead();
                rigidBody.velocity = Vector2.zero;
            }
        }
    }

}
