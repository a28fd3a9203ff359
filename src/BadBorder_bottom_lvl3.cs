/*
 * Slides a hazard bar sideways by 0.05 units per frame, starting leftward, and reverses it when
 * its local x reaches -325 or 325. Touching the Ball while the game runs kills the ball.
 */
using UnityEngine;

public class BadBorder_bottom_lvl3 : MonoBehaviour
{
    #region Objects
    private RectTransform badBorder;

    private Vector3 temporaryPosition;
    private float speed;
    #endregion

    #region MonoBehaviour

    private void Start()
    {
        badBorder = GetComponent<RectTransform>();
        // The position is kept in temporaryPosition and written back whole, because
        // transform.position returns a struct copy whose x can't be set in place.
        temporaryPosition = transform.position;
        speed = -0.05f;
    }

    private void Update()
    {
        if (!GameController.Instance.gameIsOver)
        {
            if (badBorder.localPosition.x <= -325)
                speed = -speed;
            else if (badBorder.localPosition.x >= 325)
                speed = -speed;

            temporaryPosition.x += speed;
            transform.position = temporaryPosition;
        }
        
    }

    #endregion

    private void OnTriggerEnter2D(Collider2D collision)
    {
        if (collision.gameObject.name == "Ball" && !GameController.Instance.gameIsOver)
        {
            BallControlScript.Instance.BallIsDead();
        }
    }
}
