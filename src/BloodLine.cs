/*
 * Every frame, reads the player's current and max health from PlayerInformation and shows them as
 * a filled Image and a "current/max" label.
 */
using UnityEngine;
using UnityEngine.UI;

public class BloodLine : MonoBehaviour {

	private Image Blood_Line;
    public Text healthText;


    public int HealthCurrent;
    public int HealthMax;

    void Start () {
		Blood_Line = GetComponent<Image> ();
	}

	void Update () {
        HealthMax = FindObjectOfType<PlayerInformation>().MaxHealth_Player;
        HealthCurrent = FindObjectOfType<PlayerInformation>().CurrentHealth_Player;

        // The float casts keep integer division from truncating, so 30 of 120 health gives a
        // fillAmount of 0.25 instead of 0.
        Blood_Line.fillAmount = (float)HealthCurrent / (float)HealthMax;
        healthText.text = HealthCurrent.ToString()+"/"+HealthMax.ToString();
    }
}
