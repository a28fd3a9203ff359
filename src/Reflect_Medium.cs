/*
 * Bouncing obstacle with a hardcoded 0.07 step per frame, between the easy and hard variants. It
 * moves in a random direction, reflects off "Border" and ends the round when it touches "Ball" or
 * "Ball2".
 */
using UnityEngine;
public class Reflect_Medium : MonoBehaviour {
	RectTransform ball;
	Rigidbody2D rigidBody;
	Vector2 dislocator;
	float speed;
	void Start () {
		ball = GetComponent<RectTransform>();
		rigidBody = GetComponent<Rigidbody2D>();
		speed = 0.07f;
		// With components from [-1, 1], a draw such as (0.02, 0.01) moves only about 0.022 per
		// frame, since MoveTowards never passes its target.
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
			// The contact normal from the physics engine decides the bounce. The new direction
			// replaces the old one rather than being added to it.
			dislocator  = Vector2.Reflect(dislocator, collision.GetContact(0).normal);
			SoundController.Instance.PlaySound("hit");
		}
		// Ball deaths are reported only before the game is over.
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
