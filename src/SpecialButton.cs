/*
 * Pressing the X input stores the both-characters choice in GameData and loads the same scene that
 * the menu's character picks load.
 */
using UnityEngine;

public class SpecialButton : MonoBehaviour
{

    /// <summary>
    /// 预留按钮（特殊的按钮，用于进入并列模式）
    /// </summary>

    void Start()
    {

    }
    
    void Update()
    {
        if (Input.GetButtonDown("X"))
        {
            GameData.Instance.MenuChoiceCharacter = "Amiya+Skadi";//确定GameData类中的变量为并列模式
            Menu_SoundManager.ButtonVoicePlay();
            UnityEngine.SceneManagement.SceneManager.LoadScene("【Elden Ark】Demo Scenes1");
        }
    }
}
