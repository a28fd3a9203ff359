using UnityEngine;

/// <summary>
/// The flapping player ball: while the screen is pressed it flies up. Obstacles call
/// Instance.BallIsDead() on contact.
/// </summary>
public class Ball2MovingScript : MonoBehaviour
{
    public static Ball2MovingScript Instance;
    public float speed = 5f;
    private Rigidbody2D rigidBody;

    private void Awake()
    {
        Instance = this;
    }

    private void Start()
    {
        rigidBody = GetComponent<Rigidbody2D>();
    }

    private void Update()
    {
        if (Input.GetMouseButton(0) && !GameController.Instance.gameIsOver)
        {
            rigidBody.velocity = new Vector2(0f, speed);
            SoundController.Instance.PlaySound("flappyBird");
        }
    }

    /// <summary>
    /// Ends the round as the other ball does, keeping the survival time for a continue.
    /// </summary>
    public void BallIsDead()
    {
        SoundController.Instance.PlaySound("death");
        GameController.Instance.gameIsOver = true;
        GameController.Instance.previousTimeOfSurvival = GameController.Instance.timeOfSurvival;
        GameController.Instance.Die();
    }
}
