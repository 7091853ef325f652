/*
 * Reloads the first scene in build order, index 0, whenever the Reset input is pressed.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class GameController : MonoBehaviour {

	public static CameraShake camShake;

	public void Update () {

		Reset ();
	}

	void Reset(){

		if (Input.GetButtonDown ("Reset")) {
		
			Reseting ();
		}
	}

	void Reseting(){
		
		SceneManager.LoadScene(0);
	}

}
