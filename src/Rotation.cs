/*
 * Spins around z by the inspector speed, in degrees per frame, while the game runs.
 */
using UnityEngine;
public class Rotation : MonoBehaviour {
	public float speed;
	 void Update () {
		 if(!GameController.Instance.gameIsOver){
			transform.Rotate(0 , 0 , speed);
		 }
	}
}
