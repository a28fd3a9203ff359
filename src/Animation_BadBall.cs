/*
 * Drifts a ball in a random direction and bounces it off objects named Border or BadBall. Start
 * picks an offset with both components in -10..10. Each frame, Update moves the body toward its
 * position plus that offset by at most speed units, so the offset sets the direction and speed
 * sets the pace.
 */
using UnityEngine;

public class Animation_BadBall : MonoBehaviour
{
    #region Objects
    private RectTransform ball;
    private Rigidbody2D rigidBody;
    private Vector2 dislocator;
    public float speed;
    #endregion

    // Use this for initialization
    private void Start()
    {
        ball = GetComponent<RectTransform>();
        rigidBody = GetComponent<Rigidbody2D>();
        float x = Random.Range(-10f, 10f);
        float y = Random.Range(-10f, 10f);
        dislocator = new Vector2(x, y);
    }

    // Update is called once per frame
    private void Update()
    {
        rigidBody.position = Vector2.MoveTowards(rigidBody.position, rigidBody.position + dislocator, speed);
        
    }

    public void OnCollisionEnter2D(Collision2D collision)
    {
        if (collision.gameObject.name == "Border" || collision.gameObject.name == "BadBall")
        {
            Vector2 point = collision.contacts[0].point;
            Vector2 direction = ((Vector2)ball.localPosition - point).normalized;

            // Reflecting across the first contact normal flips the part facing the surface; for
            // example, (5, -3) hitting a normal of (0, 1) becomes (5, 3).
            dislocator = Vector2.Reflect(dislocator, collision.GetContact(0).normal);
        }
    }
}
