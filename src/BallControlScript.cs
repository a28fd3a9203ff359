using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The player ball, steered by the joystick. Each level load brings a new ball, which takes over
/// Instance in Awake; obstacles call Instance.BallIsDead() on contact.
/// </summary>
public class BallControlScript : MonoBehaviour
{
    public static BallControlScript Instance;
    public Joystick joystick;
    public float speed = 0.1f;
    private Rigidbody2D rigidBody;

    private void Awake()
    {
        Instance = this;
    }

    private void Start()
    {
        rigidBody = GetComponent<Rigidbody2D>();
        // Shows the ball chosen in the shop: numbers below 15 are price balls, the rest task balls.
        int ballNumber = PlayerPrefs.GetInt("availableBallNumber");
        PurchaseController chosenBall = ballNumber < (PurchaseController.numberOfBalls / 2)
            ? PurchaseController.PriceBalls[ballNumber]
            : PurchaseController.TaskBalls[ballNumber - (PurchaseController.numberOfBalls / 2)];
        GetComponent<Image>().sprite = Resources.Load<Sprite>(chosenBall.getBallName());
    }

    private void Update()
    {
        // The step is the joystick's direction, each axis in -1..1, times speed per frame.
        if (!GameController.Instance.gameIsOver)
            rigidBody.position = rigidBody.position + joystick.Direction * speed;
    }

    /// <summary>
    /// Ends the round. The survival time is kept first, since Die resets it and a continue
    /// restores it.
    /// </summary>
    public void BallIsDead()
    {
        SoundController.Instance.PlaySound("death");
        GameController.Instance.gameIsOver = true;
        GameController.Instance.previousTimeOfSurvival = GameController.Instance.timeOfSurvival;
        GameController.Instance.Die();
    }
}
