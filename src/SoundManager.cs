/*
 * Plays game sound effects through one shared source. Start caches this object's AudioSource and
 * loads each clip by name from a Resources folder into static fields. Each static Play method then
 * fires its clip as a one-shot on that source. Because everything is static, other scripts call
 * these methods without a reference, but only after Start has run; overlapping one-shots play
 * together rather than cutting each other off.
 */
using UnityEngine;

public class SoundManager : MonoBehaviour {

	/// <summary>
	/// Shared by all play methods; a second SoundManager's Start would overwrite this source and
	/// every clip.
	/// </summary>
	public static AudioSource audioSrc;

	public static AudioClip  RollVoice;
	public static AudioClip  ButtonVoice;
	public static AudioClip  HitVoice;
	public static AudioClip  HitDieVoice;
	public static AudioClip  YouDieVoice;
	public static AudioClip  MedicineVoice;
	public static AudioClip  SitVoice;
	public static AudioClip  Skadi_AttackVoice;
	public static AudioClip  Skadi_TouchVoice;
	public static AudioClip  Skadi_FootStepVoice;

	/// <summary>
	/// The Amiya clips mirror the Skadi set but replace the single attack with a heavy attack and
	/// two light attack variants.
	/// </summary>
	public static AudioClip  Amiya_AttackHeavyVoice;
	public static AudioClip  Amiya_AttackLight1Voice;
	public static AudioClip  Amiya_AttackLight2Voice;
	public static AudioClip  Amiya_TouchVoice;
	public static AudioClip  Amiya_FootStepVoice;

	void Start () {
		audioSrc = GetComponent<AudioSource>();
		// Resources.Load returns null when no clip of that name exists under a Resources folder.
		RollVoice = Resources.Load<AudioClip> ("Roll_Voice");
		ButtonVoice = Resources.Load<AudioClip> ("Button_Voice");
		HitVoice = Resources.Load<AudioClip> ("Hit_Voice");
		HitDieVoice = Resources.Load<AudioClip> ("Hit_Die_Voice");
		YouDieVoice = Resources.Load<AudioClip> ("YouDie_Voice");
		MedicineVoice = Resources.Load<AudioClip> ("Medicine_Voice");
		SitVoice = Resources.Load<AudioClip> ("Sit_Voice");
		Skadi_AttackVoice = Resources.Load<AudioClip> ("Skadi_Attack_Voice");
		Skadi_TouchVoice = Resources.Load<AudioClip> ("Skadi_Touch_Voice");
		Skadi_FootStepVoice = Resources.Load<AudioClip> ("Skadi_FootStep_Voice");

		Amiya_AttackHeavyVoice = Resources.Load<AudioClip> ("Amiya_AttackHeavy_Voice");
		Amiya_AttackLight1Voice = Resources.Load<AudioClip> ("Amiya_AttackLight1_Voice");
		Amiya_AttackLight2Voice = Resources.Load<AudioClip> ("Amiya_AttackLight2_Voice");
		Amiya_TouchVoice = Resources.Load<AudioClip> ("Amiya_Touch_Voice");
		Amiya_FootStepVoice = Resources.Load<AudioClip> ("Amiya_FootStep_Voice");
	}


	void Update () {
	}

	/// <summary>
	/// PlayOneShot leaves the source's own assigned clip untouched, so repeated calls can layer.
	/// </summary>
	public static void RollVoicePlay () {
		audioSrc.PlayOneShot(RollVoice);
	}

	public static void ButtonVoicePlay () {
		audioSrc.PlayOneShot(ButtonVoice);
	}

	public static void HitVoicePlay () {
		audioSrc.PlayOneShot(HitVoice);
	} 
	public static void HitDieVoicePlay () {
		audioSrc.PlayOneShot(HitDieVoice);
	}

	public static void YouDieVoicePlay () {
		audioSrc.PlayOneShot(YouDieVoice);
	}

	public static void MedicineVoicePlay () {
		audioSrc.PlayOneShot(MedicineVoice);
	}

	public static void SitVoicePlay () {
		audioSrc.PlayOneShot(SitVoice);
	}

	public static void Skadi_AttackVoicePlay () {
		audioSrc.PlayOneShot(Skadi_AttackVoice);
	}

	public static void Skadi_TouchVoicePlay () {
		audioSrc.PlayOneShot(Skadi_TouchVoice);
	}

	public static void Skadi_FootStepVoicePlay () {
		audioSrc.PlayOneShot(Skadi_FootStepVoice);
	}

	public static void Amiya_AttackHeavyVoicePlay () {
		audioSrc.PlayOneShot(Amiya_AttackHeavyVoice);
	}

	public static void Amiya_AttackLight1VoicePlay () {
		audioSrc.PlayOneShot(Amiya_AttackLight1Voice);
	}

	public static void Amiya_AttackLight2VoicePlay () {
		audioSrc.PlayOneShot(Amiya_AttackLight2Voice);
	}

	public static void Amiya_TouchVoicePlay () {
		audioSrc.PlayOneShot(Amiya_TouchVoice);
	}

	public static void Amiya_FootStepVoicePlay () {
		audioSrc.PlayOneShot(Amiya_FootStepVoice);
	}
}
