/*
 * Places an obstacle at a random x in [XMin, XMax]. Once survival time reaches 35, it rises speed
 * units per frame, and after passing y 700 it jumps back to y -800 at a new random x, unless the
 * game is over.
 */
using UnityEngine;
public class RisingObstacle : MonoBehaviour {
	RectTransform obstacle;
	Vector3 temporaryPosition;
	public float speed;
	public float XMin = -166f;
	public float XMax = 365f;

	void Start () {
		obstacle = GetComponent<RectTransform>();
		temporaryPosition = obstacle.localPosition;
		if(speed == 0){
			speed = 4.0f;
		}
		temporaryPosition.x = Random.Range(XMin, XMax);
		
	}
	 void Update () {
		// The stored position is applied before it is advanced, so the wrap test at 700 reads the
		// previous frame's height.
		obstacle.localPosition = temporaryPosition;
		if(GameController.Instance.timeOfSurvival >= 35){
			temporaryPosition.y += speed;
			if(obstacle.localPosition.y >= 700){
				if(!GameController.Instance.gameIsOver){
					temporaryPosition.y = -800;
					temporaryPosition.x = Random.Range(XMin, XMax);
				} 
			 }
		}
	}
	
}
