/*
 * Lets menu scripts play the button click statically through this object's AudioSource, which is
 * cached in Start.
 */
using UnityEngine;

public class Menu_SoundManager : MonoBehaviour {

	public static AudioSource audioSrc;

	public static AudioClip ButtonVoice;

	void Start () {
		audioSrc = GetComponent<AudioSource>();
		ButtonVoice = Resources.Load<AudioClip> ("Button_Voice");
	}


	void Update () {
	}

	public static void ButtonVoicePlay () {
		audioSrc.PlayOneShot(ButtonVoice);
	}
}
