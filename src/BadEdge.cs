/*
 * Kills any ball that touches it, for both solid collisions and trigger overlaps, so it works with
 * either kind of collider. Ball is reported to BallControlScript and Ball2 to Ball2MovingScript,
 * and nothing happens once the game is over.
 */
using UnityEngine;

public class BadEdge : MonoBehaviour
{
    private void OnCollisionEnter2D(Collision2D collision)
    {
        if (collision.gameObject.name == "Ball")
        {
            if (!GameController.Instance.gameIsOver)
                BallControlScript.Instance.BallIsDead();
        }
        else if (collision.gameObject.name == "Ball2")
        {
            if (!GameController.Instance.gameIsOver)
                Ball2MovingScript.Instance.BallIsDead();
        }
    }

    private void OnTriggerEnter2D(Collider2D collision)
    {
        if (collision.gameObject.name == "Ball")
        {
            if (!GameController.Instance.gameIsOver)
                BallControlScript.Instance.BallIsDead();
        }
        else if (collision.gameObject.name == "Ball2")
        {
            if (!GameController.Instance.gameIsOver)
                Ball2MovingScript.Instance.BallIsDead();
        }
    }
}
