/*
 * Moves an obstacle in a random fixed direction while the game runs, and mirrors that direction
 * off anything named "Border". Touching "Ball" or "Ball2" reports that ball's death through its
 * singleton.
 */
using UnityEngine;
public class Reflect_Easy : MonoBehaviour {
	RectTransform ball;
	Rigidbody2D rigidBody;
	Vector2 dislocator;
	public float speed;
	void Start () {
		ball = GetComponent<RectTransform>();
		rigidBody = GetComponent<Rigidbody2D>();
		// A speed left at 0 in the inspector falls back to 0.06.
		if(speed == 0){
			speed = 0.06f;
		}
		// Each component is in [-1, 1] and is not normalized. MoveTowards steps min(speed,
		// |dislocator|) each frame, so a near-zero direction barely moves the obstacle.
		float randomX = Random.Range(-1.0f, 1.0f);
		float randomY = Random.Range(-1.0f, 1.0f);
		dislocator = new Vector2(randomX, randomY);
		
	}
	 void Update () {
		 if(!GameController.Instance.gameIsOver){
		   rigidBody.position = Vector2.MoveTowards(rigidBody.position, rigidBody.position + dislocator, speed);
		 }
	}
	public void OnCollisionEnter2D(Collision2D collision){
		if(collision.gameObject.name == "Border"){
			Vector2 normal = collision.contacts[0].point;
			Vector2 incomingVector = ((Vector2)ball.localPosition - normal).normalized;
			// Reflecting over the contact normal mirrors the travel direction, so the obstacle
			// bounces back into the field.
			dislocator  = Vector2.Reflect(dislocator, collision.GetContact(0).normal);
			SoundController.Instance.PlaySound("hit");
		}
		// The death is reported only while the game is not over, so a second touch after it ends
		// does nothing.
		if(collision.gameObject.name == "Ball"){
			if(GameController.Instance.gameIsOver == false){
				BallControlScript.Instance.BallIsDead();
				rigidBody.velocity = Vector2.zero;
			}
		}
		else if(collision.gameObject.name == "Ball2"){
			if(!GameController.Instance.gameIsOver){
			Ball2MovingScript.Instance.BallIsDead();
			rigidBody.velocity = Vector2.zero;
			}
		}
	}
}
