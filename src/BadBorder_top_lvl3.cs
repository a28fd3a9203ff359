/*
 * Slides a hazard bar sideways by 0.05 units per frame, starting rightward, between local x limits
 * of 325 and -325. Touching the Ball while the game runs kills the ball.
 */
using UnityEngine;

public class BadBorder_top_lvl3 : MonoBehaviour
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
        temporaryPosition = transform.position;
        speed = 0.05f;
    }

    private void Update()
    {
        // Once gameIsOver is set, the bar stops where it is.
        if (!GameController.Instance.gameIsOver)
        {
            if (badBorder.localPosition.x >= 325)
                speed = -speed;
            else if (badBorder.localPosition.x <= -325)
                speed = -speed;

            // The step changes world x while the limits test local x, so the turn points follow
            // the parent's scale and offset.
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
