/*
 * Spins the object 3 degrees per frame around z until the game ends.
 */
using UnityEngine;
public class RotatingBorder_lvl2 : MonoBehaviour {
	float speed;
	void Start () {
		speed = 3f;
	}
	 void Update () {
		 if(!GameController.Instance.gameIsOver){
			transform.Rotate(0 , 0 , speed);
		 }
	}
}
