/*
 * Activates the character chosen in the menu and holds the health and medicine numbers for the
 * player. When the held health reaches zero, it shows the death screen and plays the death sound
 * once.
 */
using UnityEngine;

//UI界面+角色选择

public class PlayerInformation : MonoBehaviour
{
    public GameObject Amiya, Skadi, CurrentCharacter;//所有的角色目录

    public int MaxHealth_Player,CurrentHealth_Player, MedicineNumber_Player,MedicineRecovery_Player;

    YouDead DeadUI;

    public string ChoiceCharacter;

    public bool Alive=true;

    // Start is called before the first frame update
    void Start()
    {
        LoadCharacter();//角色选择

        DeadUI = GetComponent<YouDead>();

        Alive = true;
    }


    // Update is called once per frame
    void Update()
    {
        DeadEffect();
    }

    //选择不同的角色
    public void LoadCharacter()
    {
        // Only the exact strings "Amiya", "Skadi" and "Amiya+Skadi" activate anything; any other
        // value leaves both objects as they are.
        ChoiceCharacter = GameData.Instance.MenuChoiceCharacter;
   
        if(ChoiceCharacter.Equals("Amiya"))
        {
            AmiyaSeleting();
        }
        if(ChoiceCharacter.Equals("Skadi"))
        {
            SkadiSeleting();
        }
        if(ChoiceCharacter.Equals("Amiya+Skadi"))
        {
            Multiplayer();
        }
    }

    public void AmiyaSeleting()
    {
        Amiya.SetActive(true);
        Skadi.SetActive(false);

        CurrentCharacter = Amiya;
    }

    public void SkadiSeleting()
    {
        Amiya.SetActive(false);
        Skadi.SetActive(true);

        CurrentCharacter = Skadi;
    }

    public void Multiplayer()
    {
        Amiya.SetActive(true);
        Skadi.SetActive(true);

        // In two-player mode Amiya is treated as the current character.
        CurrentCharacter = Amiya;
    }

    //药水数量更新
    public void MedicineNumber_Updata(int num)
    {
        MedicineNumber_Player = num;
    }

    //血量更新
    public void Health_Updata(string Character,int MaxNumber,int CurrentNumber)
    {
        // While an active object named Amiya exists, Skadi's reports are dropped. In two-player
        // mode the held health is therefore Amiya's until she is gone.
        if(Character.Equals("Skadi")&&(GameObject.Find("Amiya"))!=null)
        {
            return;
        }

        MaxHealth_Player = MaxNumber;
        CurrentHealth_Player = CurrentNumber;
    }

    void DeadEffect()
    {
        if(CurrentHealth_Player==0&&Alive==true)
        {
            DeadUI.YouDeadUI();

            SoundManager.YouDieVoicePlay();
            // The flag makes the death UI and sound fire only once.
            Alive = false;
        }
    }

}
