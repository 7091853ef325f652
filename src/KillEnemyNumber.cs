/*
 * Each frame, reads EnemyCreate's DeadEnemyNumber and writes it into this object's Text as a
 * labelled kill count.
 */
using UnityEngine;
using UnityEngine.UI;

public class KillEnemyNumber : MonoBehaviour {

	public Text KillText;
    public int KillNum;

	void Start () {
		KillText = GetComponent<Text> ();
	}
	
	void Update () {
        KillNum = FindObjectOfType<EnemyCreate>().DeadEnemyNumber;
        KillText.text = "敌人击杀数：" + KillNum.ToString();

    }
}
