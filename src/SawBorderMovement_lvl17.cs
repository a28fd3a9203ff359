/*
 * Moves a saw border up and down between local y 560 and -560 by speed per frame, reversing at
 * each limit. A "Ball" entering its trigger dies while the game runs.
 */
using UnityEngine;
public class SawBorderMovement_lvl17 : MonoBehaviour {
	RectTransform sawBoder;
	Vector3 temporaryPosition;
	public float speed;
	void Start () {
		sawBoder = GetComponent<RectTransform>();
		// Movement writes the world position, while the turn-around test reads the local y.
		temporaryPosition = transform.position;
		if(speed == 0){
			speed = 0.05f;
		}
	}
	 void Update () {
		 if(!GameController.Instance.gameIsOver){
			// Flipping the sign at either limit reverses direction; a speed of 0 in the inspector
			// becomes 0.05.
			if(sawBoder.localPosition.y >=560){
				speed = -speed;
			} 
			else if(sawBoder.localPosition.y <=-560){
				speed = -speed;
			}
			temporaryPosition.y += speed;
			transform.position = temporaryPosition;
		}
	}
	 void OnTriggerEnter2D(Collider2D collision) {
		 if(collision.gameObject.name == "Ball"){
			 if(!GameController.Instance.gameIsOver){
				 BallControlScript.Instance.BallIsDead();
			 }
		 }
	 }
}
