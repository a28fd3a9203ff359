/*
 * Moves a UI obstacle down the screen while bouncing it sideways between XMin and XMax, wraps it
 * from below -700 back up to 800, and kills whichever ball it touches while the game is running.
 */
using UnityEngine;

public class LeftRight_lvl19 : MonoBehaviour
{
    private RectTransform badBall;
    private Vector3 temporaryPosition;

    public float speed;
    public float speedX;
    public float XMin;
    public float XMax;
    void Start()
    {
        badBall = GetComponent<RectTransform>();
        temporaryPosition = badBall.localPosition;
        // A zero speed falls back to -7 per frame, so the obstacle moves downward; the steps are
        // per frame, not scaled by time.
        if (speed == 0)
        {
            speed = -7f;
        }
    }

    // Update is called once per frame
    void Update()
    {
        if (!GameController.Instance.gameIsOver)
        {
            if (badBall.localPosition.x >= XMax)
            {
                // Example: with XMax 300 and speedX 5, reaching x 300 flips speedX to -5, so the
                // next frame moves to 295.
                speedX = -speedX;
            }
            else if (badBall.localPosition.x <= XMin)
            {
                speedX = -speedX;
            }

            if (badBall.localPosition.y <= (-700f))
            {
                // Only y is reset, so the obstacle reappears at the top at its current x.
                temporaryPosition.y = 800f;
            }

            temporaryPosition.x += speedX;
            temporaryPosition.y += speed;
            badBall.localPosition = temporaryPosition;
        }
      
    }

    private void OnCollisionEnter2D(Collision2D collision)
    {
        // Balls are told apart by object name, so renaming them breaks this check.
        if (collision.gameObject.name == "Ball")
        {
            if (!GameController.Instance.gameIsOver)
            {
                BallControlScript.Instance.BallIsDead();
            }
           
        }
        else if (collision.gameObject.name == "Ball2")
        {
            if (!GameController.Instance.gameIsOver)
            {
                Ball2MovingScript.Instance.BallIsDead();
            }

        }
    }
}
