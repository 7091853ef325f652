/*
 * Carries the menu's character choice into later scenes through one instance kept alive across
 * scene loads.
 */
using UnityEngine;

public class GameData : MonoBehaviour
{
    public static GameData Instance { get; private set; }

    public string MenuChoiceCharacter { get; set; } = "选择的角色";//接收菜单界面的角色选择值

    private void Awake()
    {
        // Later copies destroy themselves, so the first instance keeps its value.
        if (Instance == null)
        {
            Instance = this;
            DontDestroyOnLoad(gameObject);
        }
        else
        {
            Destroy(gameObject);
        }
    }
}
