/*
 * Tracks one character's health. Damage and healing keep it between 0 and the starting value and
 * push the numbers to PlayerInformation. They also drive the flash, shake, blink and the
 * controller's hurt or death state.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class PlayerHealth : MonoBehaviour
{
    public string character;

    public int health;

    private int blinks = 2;

    float time = .1f;

    /// <summary>
    /// Captured from the inspector value of health at Start; Recovery never raises health above it.
    /// </summary>
    int Maxhealth;

    Renderer myRender;//被攻击时闪烁

    private ScreenFlash sf;//被攻击时有一道闪光

    // Start is called before the first frame update
    void Start()
    {
        //初始化UI血量
        Maxhealth = health;
        GameObject.Find("Player").GetComponent<PlayerInformation>().Health_Updata(character,Maxhealth,health);

        myRender = GetComponent<Renderer>();//被攻击时闪烁

        sf = GameObject.Find("Player").GetComponent<ScreenFlash>();
    }

    // Update is called once per frame
    void Update()
    {
        GetDead();
    }

    //受伤后计算血量
    public void PlayerDamage(int damage)
    {
        // Once health is zero, further hits are ignored entirely.
        if(health<=0)
        {
            return;
        }

        sf.FlashScreen();

        
        health -= damage;

        // Clamps overkill: health 3 taking 5 becomes 0, not -2, which GetDead and
        // PlayerInformation test for with == 0.
        if (health < 0)
        {
            health = 0;
        }

        if(health ==0)
        {
            SoundManager.HitDieVoicePlay();
        }
        else
        {
            SoundManager.HitVoicePlay();
        }


        //更改UI血量
        GameObject.Find("Player").GetComponent<PlayerInformation>().Health_Updata(character, Maxhealth, health);

        GameController.camShake.Shake();//震动

        BlinkPlayer(blinks,time);//闪烁

        if (character.Equals("Amiya"))
        {
            GameObject.Find("Amiya").GetComponent<Amiya_Controller>().GetHurt();
        }

        if (character.Equals("Skadi"))
        {
            GameObject.Find("Skadi").GetComponent<Skadi_Controller>().GetHurt();
        }


    }


    public void Recovery(int RecoveryNumber)
    {
        health += RecoveryNumber;

        // Example: max 10, health 8, recovery 5 gives 13, clamped to 10.
        if(Maxhealth<health)
        {
            health = Maxhealth;
        }

        //更改UI血量
        GameObject.Find("Player").GetComponent<PlayerInformation>().Health_Updata(character, Maxhealth, health);
    }

    //判断角色死亡以及死亡后的效果控制
    void GetDead()
    {
        // Checked every frame, so while health is 0 the controller's Dead is called again each
        // frame.
        if (health == 0)
        {
            if(character.Equals("Amiya"))
            {
              GetComponent<Amiya_Controller>().Dead();
            }

            if(character.Equals("Skadi"))
            {
                GetComponent<Skadi_Controller>().Dead();
            }

        }
    }

    //闪烁效果
    void BlinkPlayer(int numBlinks, float seconds)
    {
        StartCoroutine(DoBlinks(numBlinks, seconds));
    }

    //闪烁效果
    IEnumerator DoBlinks(int numBlinks, float seconds)
    {
        // Each blink is two toggles: blinks 2 gives four toggles 0.1 s apart, about 0.4 s, before
        // the renderer is forced on.
        for (int i = 0; i < numBlinks * 2; i++)
        {
            myRender.enabled = !myRender.enabled;
            yield return new WaitForSeconds(seconds);
        }
        myRender.enabled = true; //make sure we always turn the renderer back on.
    }
}
