/*
 * Each frame, copies the player's medicine count from PlayerInformation into the Text on this
 * object as a bare number.
 */
using UnityEngine;
using UnityEngine.UI;

public class MedicineNumber : MonoBehaviour {

    public Text MedicineText;
    public int CurrentMedicineNum;

    void Start () {
        MedicineText = GetComponent<Text>();
    }

    void Update () {
        CurrentMedicineNum = FindObjectOfType<PlayerInformation>().MedicineNumber_Player;
        MedicineText.text = CurrentMedicineNum.ToString();
    }
}
