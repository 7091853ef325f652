/*
 * Runs the menu scene: it switches between the main and character-select panels, quits the
 * application, and on a character pick stores the choice in GameData before loading the gameplay
 * scene. Every public action plays the menu button sound.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class MenuControll : MonoBehaviour {

    public GameObject MainMenu;
    public GameObject SelectMenu;

    void Start () {
        // Starts with only the main panel visible, so the two panels are never shown together.
        MainMenu.SetActive(true);
        SelectMenu.SetActive(false);
    }
	

	void Update () {
	
	}

    public void GoToSelectMenu() {
        Menu_SoundManager.ButtonVoicePlay();
        MainMenu.SetActive(false);
        SelectMenu.SetActive(true);
    }

    public void GoToMainMenu()
    {
        Menu_SoundManager.ButtonVoicePlay();
        MainMenu.SetActive(true);
        SelectMenu.SetActive(false);
    }

    public void QuitGame() {
        Menu_SoundManager.ButtonVoicePlay();
        Application.Quit();
    }

    public void ChoicAmiya() {
        // Set before the load so the persistent GameData carries it into the next scene.
        GameData.Instance.MenuChoiceCharacter = "Amiya";//确定GameData类中的变量为阿米娅
        Menu_SoundManager.ButtonVoicePlay();
        UnityEngine.SceneManagement.SceneManager.LoadScene("【Elden Ark】Demo Scenes1");
    }

    public void ChoicSkadi() {
        GameData.Instance.MenuChoiceCharacter = "Skadi";//确定GameData类中的变量为斯卡蒂
        Menu_SoundManager.ButtonVoicePlay();
        UnityEngine.SceneManagement.SceneManager.LoadScene("【Elden Ark】Demo Scenes1");
    }
}
