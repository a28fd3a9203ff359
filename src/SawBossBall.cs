/*
 * Boss saw that moves every frame in a direction re-randomized by a coroutine each second and
 * bounces off "Border". It plays its Animation when entering a trigger named "Pike", but only once
 * survival time reaches 57.
 */
using UnityEngine;
using System.Collections;
public class SawBossBall : MonoBehaviour {
	RectTransform ball;
	Animation Death;
	Rigidbody2D rigidBody;
	float randomX;
	float randomY;
	public float speed;
	Vector2 dislocator;
	bool turnOn;
	bool coroutineStarted;
	void Start () {
		Death = GetComponent<Animation>();
		ball = GetComponent<RectTransform>();
		rigidBody = GetComponent<Rigidbody2D>();
		if(speed == 0){
			speed = 0.06f;
		}	
	}
	 void Update () {
		 if(!GameController.Instance.gameIsOver){
			 if(!coroutineStarted){
				 StartCoroutine(TurnOn_TurnOff(1f));
				 coroutineStarted = true;
			 }
				// Unlike SawBall there is no rest gate. The direction is zero until the
				// coroutine's first wait ends, so the boss stands still for the first second.
				rigidBody.position = Vector2.MoveTowards(rigidBody.position, rigidBody.position + dislocator, speed);
		 }
		}
	 /// <summary>
	 /// Waits, then draws a new direction whose components are in [-1, 1]. The loop exits at its
	 /// top once the game is over, and Update has stopped moving the boss by then.
	 /// </summary>
	 IEnumerator TurnOn_TurnOff(float seconds){
		while(true){ 
        if(GameController.Instance.gameIsOver){
		 break;
        }
        yield return new WaitForSeconds(seconds);
        randomX = Random.Range(-1.0f, 1.0f);
        randomY = Random.Range(-1.0f, 1.0f);
		dislocator = new Vector2(randomX, randomY);
      }
	 }
	 public void OnCollisionEnter2D(Collision2D collision){
		if(collision.gameObject.name == "Border"){
			Vector2 normal = collision.contacts[0].point;
			Vector2 incomingVector = ((Vector2)ball.localPosition - normal).normalized;
			dislocator  = Vector2.Reflect(dislocator, collision.GetContact(0).normal);
		}
	}
	void OnTriggerEnter2D(Collider2D collision) {
		if(collision.gameObject.name == "Pike"){
			// Contact with "Pike" before 57 seconds of survival is ignored.
			if(GameController.Instance.timeOfSurvival >= 57){
				Death.Play();
            }
		}
	}
}
