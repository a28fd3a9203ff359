/*
 * Saw obstacle that alternates between resting and moving. A coroutine, started on the first
 * running frame, flips turnOn and picks a new random direction with a "saw" sound each time
 * movement begins. It bounces off "Border" and kills "Ball" or "Ball2" on contact while the game
 * is running.
 */
using UnityEngine;
using System.Collections;
public class SawBall : MonoBehaviour {
	RectTransform ball;
	Rigidbody2D rigidBody;
	float randomX;
	float randomY;
	public float speed;
	Vector2 dislocator;
	/// <summary>
	/// Starts false, so the saw stays still until the coroutine's first rest period ends.
	/// </summary>
	bool turnOn;
	bool coroutineStarted;
	
	void Start () {
		ball = GetComponent<RectTransform>();
		rigidBody = GetComponent<Rigidbody2D>();
		if(speed == 0){
			speed = 0.06f;
		}	
	}
	 void Update () {
		 if(!GameController.Instance.gameIsOver){
			 // The flag ensures only one cycling coroutine is started, and only once the game is
			 // running.
			 if(!coroutineStarted){
				 StartCoroutine(TurnOn_TurnOff(2f));
				 coroutineStarted = true;
			 }
			 if(turnOn){
				 rigidBody.position = Vector2.MoveTowards(rigidBody.position, rigidBody.position + dislocator, speed);
			 }
		 }
	}
	 public void OnCollisionEnter2D(Collision2D collision){
		if(collision.gameObject.name == "Border"){
			Vector2 normal = collision.contacts[0].point;
			Vector2 incomingVector = ((Vector2)ball.localPosition - normal).normalized;
			// Before the first move, dislocator is zero, and reflecting zero leaves it zero.
			dislocator  = Vector2.Reflect(dislocator, collision.GetContact(0).normal);
		}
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
	 /// <summary>
	 /// With seconds = 2, each cycle rests 1 second and then moves for 2 seconds. The game-over
	 /// check happens only at the top of the loop, so the cycle finishes before the loop exits and
	 /// leaves turnOn false.
	 /// </summary>
	 IEnumerator TurnOn_TurnOff(float seconds){
		 while(true){ 
		 if(GameController.Instance.gameIsOver){
			 break;
		 }
		 turnOn = false;
		 yield return new WaitForSeconds(seconds/2);
		 turnOn = true;
		 randomX = Random.Range(-1.0f, 1.0f); 
		 randomY = Random.Range(-1.0f, 1.0f); 
		 SoundController.Instance.PlaySound("saw");
		 dislocator = new Vector2(randomX, randomY);
		 yield return new WaitForSeconds(seconds);
		 }
		 turnOn = false;
	 }
}
