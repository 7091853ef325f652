/*
 * Passes on-screen button presses to whichever playable characters are in the scene, and returns
 * to the menu on the Reset input. Each action looks up a scene GameObject named Amiya or Skadi.
 * When one is found, it calls the matching method on the controller of the inspector-assigned
 * reference, so if both characters are present, one press drives both.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class ButtonControll : MonoBehaviour {

    /// <summary>
    /// These inspector references are used only for the controller calls; whether a character is
    /// present is checked by scene name lookup instead.
    /// </summary>
    public GameObject Amiya;
    public GameObject Skadi;
    public Transform CreatePos;

    /// <summary>
    /// Polled every frame so the Reset input works alongside the UI buttons.
    /// </summary>
    public void Update () {
        Reset();
    }

    void Reset()
    {
        if (Input.GetButtonDown("Reset"))
        {
            ResetGame();
        }
    }


    public void Drink_Button() {
        // The name lookup returns null for an absent or inactive object, so that character is
        // skipped instead of being called.
        if (GameObject.Find("Amiya") != null)
        {
            Amiya.GetComponent<Amiya_Controller>().Drinking();
        }
        if (GameObject.Find("Skadi") != null)
        {
            Skadi.GetComponent<Skadi_Controller>().Drinking();
        }
    }

    public void Attack_Button() {
        if (GameObject.Find("Amiya") != null)
        {
            Amiya.GetComponent<Amiya_Controller>().Attacking();
        }
        if (GameObject.Find("Skadi") != null)
        {
            Skadi.GetComponent<Skadi_Controller>().Attacking();
        }
    }

    public void Attacking_Heavy_Button() {
        if (GameObject.Find("Amiya") != null)
        {
            Amiya.GetComponent<Amiya_Controller>().Attacking_Heavy();
        }
        if (GameObject.Find("Skadi") != null)
        {
            Skadi.GetComponent<Skadi_Controller>().Attacking_Heavy();
        }
    }

    public void Jump_Button()
    {
        if (GameObject.Find("Amiya") != null)
        {
            Amiya.GetComponent<Amiya_Controller>().Jumping();
        }
        if (GameObject.Find("Skadi") != null)
        {
            Skadi.GetComponent<Skadi_Controller>().Jumping();
        }
    }

    public void Sit_Button() {
        if (GameObject.Find("Amiya") != null)
        {
            Amiya.GetComponent<Amiya_Controller>().Sitting();
        }
        if (GameObject.Find("Skadi") != null)
        {
            Skadi.GetComponent<Skadi_Controller>().Sitting();
        }
    }

    public void Roll_Button() {
        if (GameObject.Find("Amiya") != null)
        {
            Amiya.GetComponent<Amiya_Controller>().Rolling();
        }
        if (GameObject.Find("Skadi") != null)
        {
            Skadi.GetComponent<Skadi_Controller>().Rolling();
        }
    }

    public void Posture_Button() {
        if (GameObject.Find("Amiya") != null)
        {
            Amiya.GetComponent<Amiya_Controller>().Postureing();
        }
        if (GameObject.Find("Skadi") != null)
        {
            Skadi.GetComponent<Skadi_Controller>().Postureing();
        }
    }

    public void CreateEmemyEgg_Button() {
        // Enemies spawn at the CreatePos transform's position, handed to the EnemyCreate component
        // on the scene object named EnemyCreate.
        Vector3 _Pos = CreatePos.position;
        GameObject.Find("EnemyCreate").GetComponent<EnemyCreate>().CreateEnemyEgg(_Pos);
    }

    public void ResetGame() {
        // Loads the scene named Menu and plays the button sound through the static SoundManager
        // source.
        UnityEngine.SceneManagement.SceneManager.LoadScene("Menu");
        SoundManager.ButtonVoicePlay();
    }

    public void SendMessager() {
        Debug.Log ("点击信息");
    }
}
