/*
 * Runs a loop from Awake that, with 2 seconds, waits 2 s, turns Switch_Off off and on again, waits
 * 2 s, then plays the Animation found on the object named "Switch_Off". The loop ends after a
 * cycle in which the game is over, and Update hides Switch_Off once the game ends.
 */
using UnityEngine;
using System.Collections;
public class Switcher : MonoBehaviour {
	Animation switcherAnimation;
	public GameObject Switch_Off;
	void Awake () {
		switcherAnimation = GameObject.Find("Switch_Off").GetComponent<Animation>();
		StartCoroutine(Switch(2));
	}
	void Update () {
		if(GameController.Instance.gameIsOver){
			Switch_Off.SetActive(false);
		}
	}
	public IEnumerator Switch(float seconds){
		do{
			yield return new WaitForSeconds(seconds);
			// Deactivating then reactivating resets the object's enabled state within the same
			// frame.
			Switch_Off.SetActive(false);
			Switch_Off.SetActive(true);
			yield return new WaitForSeconds(seconds);
			switcherAnimation.Play();
		} while(!GameController.Instance.gameIsOver);
	}
}
