/*
 * Controls Skadi from the keyboard and an on-screen joystick: running, rolling, attacks, drinking,
 * jumping, sitting and a posture, each a named state played as a Spine animation. One-shot actions
 * set AnimationPlaying, which blocks running and run/idle switching until the clip completes and
 * the completion handler returns to idle. Hit boxes, roll invulnerability, healing and removal
 * after death are fired by Spine events inside the clips, not by the input handlers. PlayerHealth
 * calls GetHurt and Dead from outside.
 */
using UnityEngine;
using Spine.Unity;
using Spine;

public class Skadi_Controller : MonoBehaviour
{
    /// <summary>
    /// Set false by Dead; from then on Update ignores input and SetCharacterState does nothing.
    /// </summary>
    public bool alive= true;

    //角色攻击动画
    [SpineEvent] public string Event_Attack = "Attack_A";
    [SpineEvent] public string Event_Attack_Heavy = "Attack_B";

    //角色闪躲
    [SpineEvent] public string Event_Roll_Start = "Roll_Start";
    [SpineEvent] public string Event_Roll_End = "Roll_End";

    //角色吃药
    [SpineEvent] public string Event_Drink = "Drinking";

    //角色死亡
    [SpineEvent] public string Event_Dead = "YouDead";

    //角色脚步
    [SpineEvent] public string Event_Step = "Step";

    public SkeletonAnimation skeletonAnimation;
    public AnimationReferenceAsset idle, run, attack, attack_heavy, roll, sit, jump, drink, posture, hurt, die;//角色动画
    string currentAnimation;
    public string currentState;//角色动态
    Rigidbody2D PlayerRigibody;

    public float moveDir;
    public float  runSpeed;
    public float rollLength;
    /// <summary>
    /// Lock for one-shot actions: while true, Run leaves velocity alone and ChangeState keeps the
    /// current clip.
    /// </summary>
    public bool AnimationPlaying; //正在播放的动画

    public GameObject RecoveryEffect;//药水吃完的回调
    /// <summary>
    /// Copied from PlayerInformation at Start and decremented by the Drink event.
    /// </summary>
    public int MyMedicineNum;//自己的药水数量
    public int MyMedicineRecovery;//自己的药水回血数量

    //存活的蛋壳
    public float timeToDestory;

    public FixedJoystick fixedJoystick;
    /// <summary>
    /// True when the joystick direction differs from the last moveDir; this lets the joystick break
    /// out of sit, drink, jump or posture.
    /// </summary>
    public bool Joystick_Mark;
    public float Joystick_Information;

    // Start is called before the first frame update
    void Start()
    {
        PlayerRigibody = GetComponent<Rigidbody2D>();
        currentState = "idle";
        SetCharacterState(currentState);
        // Every Spine event from this skeleton goes to HandleEvent, matched against the names in
        // the SpineEvent fields above.
        skeletonAnimation.AnimationState.Event += HandleEvent;//Event事件的载入

        MyMedicineNum = FindObjectOfType<PlayerInformation>().MedicineNumber_Player;

        MyMedicineRecovery = FindObjectOfType<PlayerInformation>().MedicineRecovery_Player;
    }

    // Update is called once per frame
    void Update()
    {

        // Runs before the alive and state checks, so the joystick flag is refreshed every frame.
        Joystick_Marking();

        // No input is read while hurt or rolling; these states end only when their clip completes.
        if (alive && !currentState.Equals("hurt") && !currentState.Equals("roll"))//角色移动判断
        {
            Flip();
            Run();
            Roll();
            Attack();
            Attack_Heavy();
            Drink();
            Jump();
            Sit();
            Posture();

            ChangeState();

        }
        
  
    }

    //动画的载入
    private void HandleEvent(TrackEntry trackEntry, Spine.Event e)
    {
        if(e.Data.Name == Event_Attack)//攻击
        {
            SoundManager.Skadi_AttackVoicePlay();
            // The hit box is found by object name, so an active object named SkadiAttack must
            // exist when the clip reaches this event.
            GameObject.Find("SkadiAttack").GetComponent<SkadiAttack>().Attack();
        }

        if (e.Data.Name == Event_Attack_Heavy)//攻击
        {
            GameObject.Find("SkadiAttack_Heavy").GetComponent<SkadiAttack_Heavy>().Attack_Heavy();
            SoundManager.Skadi_AttackVoicePlay();
        }

        if(e.Data.Name == Event_Roll_Start )//闪躲
        {
            SoundManager.RollVoicePlay();
            // Between Roll_Start and Roll_End the Player layer ignores both enemy layers, so Skadi
            // passes through enemies without contact damage.
            Physics2D.IgnoreLayerCollision(LayerMask.NameToLayer("Player"), LayerMask.NameToLayer("EnemyCollider"), true);
            Physics2D.IgnoreLayerCollision(LayerMask.NameToLayer("Player"), LayerMask.NameToLayer("Enemy"), true);
        }

        if(e.Data.Name == Event_Roll_End)//闪躲
        {
            Physics2D.IgnoreLayerCollision(LayerMask.NameToLayer("Player"), LayerMask.NameToLayer("EnemyCollider"), false);
            Physics2D.IgnoreLayerCollision(LayerMask.NameToLayer("Player"), LayerMask.NameToLayer("Enemy"), false);
        }

        if (e.Data.Name == Event_Drink)//吃药
        {
            SoundManager.MedicineVoicePlay();
            Instantiate(RecoveryEffect, this.transform.position, Quaternion.identity);

            //血量回复
            GameObject.Find("Skadi").GetComponent<PlayerHealth>().Recovery(MyMedicineRecovery);

            //药水数量变化
            MyMedicineNum --;
            GameObject.Find("Player").GetComponent<PlayerInformation>().MedicineNumber_Updata(MyMedicineNum);
        }

        if(e.Data.Name == Event_Dead)//死亡
        {
            // The delayed removal lets the die clip keep playing for timeToDestory seconds.
            Destroy(this.gameObject,timeToDestory);
        }

        if (e.Data.Name == Event_Step)//跑步
        {
            SoundManager.Skadi_FootStepVoicePlay();
        }


    }

    public void GetHurt()
    {
        // Stops motion; the hurt state then blocks all input until its clip completes.
        PlayerRigibody.velocity = Vector3.zero;
        SoundManager.Skadi_TouchVoicePlay();
        SetCharacterState("hurt");
        AnimationPlaying = true;
    }

    public void Dead()
    {
        PlayerRigibody.velocity = Vector3.zero;
        // Called before alive is cleared, because SetCharacterState ignores every state once alive
        // is false.
        SetCharacterState("die");
        AnimationPlaying = true;
        alive = false;
    }

    void Flip()
    {
        // Velocities between Epsilon and 0.1 in either direction keep the current facing.
        if(Mathf.Abs(PlayerRigibody.velocity.x) >Mathf.Epsilon)
        {

            if (PlayerRigibody.velocity.x > 0.1f)
            {
                transform.localRotation = Quaternion.Euler(0, 0, 0);

            }
            if (PlayerRigibody.velocity.x < -0.1f)
            {
                transform.localRotation = Quaternion.Euler(0, 180, 0);

            }
        }
    }

    //角色的移动
    void Run()
    {

        if (!AnimationPlaying)// 播放攻击、喝药等动画，不能转换其他状态
        {
            float button = 0;
            float Joystick = 0;

            // Joystick input is reduced to its sign: an x of 0.3 counts as full speed right.
            if (fixedJoystick.input.x < 0)
            {
                Joystick = -1;
            }
            if (fixedJoystick.input.x > 0)
            {
                Joystick = 1;
            }

            button =  Input.GetAxisRaw("Horizontal");

            moveDir = 0;

            if (Joystick != 0)
            {
                moveDir = Joystick;
            }

            // The keyboard overrides the joystick when both are used: joystick right and
            // Horizontal -1 gives moveDir -1.
            if(button != 0)
            {
                moveDir = button;
            }

            // Vertical velocity is kept, so gravity and falls are unaffected.
            Vector2 PlayerVelocity = new Vector2(moveDir * runSpeed, PlayerRigibody.velocity.y);
            PlayerRigibody.velocity = PlayerVelocity;
        }
        
    }

    //闪躲
    void Roll()
    {
        if (Input.GetButtonDown("Roll"))
        {
            Rolling();
        }
    }

    public void Rolling()
    {
        if (!alive || currentState.Equals("hurt") || currentState.Equals("roll"))
        {
            return;
        }

        SetCharacterState("roll");
        AnimationPlaying = true;

        // Roll direction follows the current horizontal velocity. Standing still falls back to the
        // facing. Vertical velocity is zeroed for the roll.
        if (Mathf.Abs(PlayerRigibody.velocity.x) > Mathf.Epsilon)
        {
            // Example: velocity.x of -2 with rollLength 8 sets velocity to (-8, 0).
            if (PlayerRigibody.velocity.x > 0)
            {            
                Vector2 PlayerVelocity = new Vector2(1 * rollLength, 0);
                PlayerRigibody.velocity = PlayerVelocity;            
            }

            if (PlayerRigibody.velocity.x <0)
            {
                Vector2 PlayerVelocity = new Vector2(-1* rollLength, 0);
                PlayerRigibody.velocity = PlayerVelocity;
            }
        }
        else
        {
            // transform.right flips with the 180° y rotation that Flip applies, so it points the
            // way Skadi faces.
            if(transform.right.x >=0)
            {
                Vector2 PlayerVelocity = new Vector2(1 * rollLength, 0);
                PlayerRigibody.velocity = PlayerVelocity;
            }
            if (transform.right.x < 0)
            {
                Vector2 PlayerVelocity = new Vector2(-1 * rollLength, 0);
                PlayerRigibody.velocity = PlayerVelocity;
            }
        }
    }

    //攻击
    void Attack()
    {
        if (Input.GetButtonDown("Attack") && !currentState.Equals("roll"))
        {
            Attacking();
        }
    }

    public void Attacking()
    {
        if (!alive || currentState.Equals("hurt") || currentState.Equals("roll"))
        {
            return;
        }

        // Attacks, drinking, sitting and posture zero the velocity. With Run locked, the character
        // stays put until the clip ends or is interrupted.
        PlayerRigibody.velocity = Vector3.zero;
        SetCharacterState("attack");
        AnimationPlaying = true;
    }

    //重攻击
    void Attack_Heavy()
    {
        if (Input.GetButtonDown("Attack_Heavy") && !currentState.Equals("roll"))
        {
            Attacking_Heavy();
        }
    }

    public void Attacking_Heavy()
    {
        if (!alive || currentState.Equals("hurt") || currentState.Equals("roll"))
        {
            return;
        }

        PlayerRigibody.velocity = Vector3.zero;
        SetCharacterState("attack_heavy");

        AnimationPlaying = true;


    }

    //喝药
    void Drink()
    {
        if (Input.GetButtonDown("Drink"))
        {
            Drinking();
        }
    }

    public void Drinking()
    {
        // Only the stock is checked here; it is reduced later, by the Drink event.
        if(MyMedicineNum >0)
        {
            if (!alive || currentState.Equals("hurt") || currentState.Equals("roll"))
            {
                return;
            }

            PlayerRigibody.velocity = Vector3.zero;
            SetCharacterState("drink");
            AnimationPlaying = true;
        }
 
    }

    //跳
    void Jump()
    {
        if (Input.GetButtonDown("Jump"))
        {
            Jumping();
        }
    }

    public void Jumping()
    {
        if (!alive || currentState.Equals("hurt") || currentState.Equals("roll"))
        {
            return;
        }

        // The sound plays only when not already jumping. Pressing again mid-jump does not restart
        // the clip, because SetAnimation skips an unchanged clip.
        if (!currentState.Equals("jump"))
        {
            SoundManager.RollVoicePlay();
        }

        SetCharacterState("jump");
        AnimationPlaying = true;
    }

    //坐
    void Sit()
    {
        if (Input.GetButtonDown("Sit"))
        {
            Sitting();
        }
    }

    public void Sitting()
    {
        if (!alive ||currentState.Equals("hurt") || currentState.Equals("roll"))
        {
            return;
        }

        if (!currentState.Equals("sit"))
        {
            SoundManager.SitVoicePlay();
        }

        SetCharacterState("sit");
        AnimationPlaying = true;
        PlayerRigibody.velocity = Vector3.zero;

       
    }

    //傲娇
    void Posture()
    {
        if (Input.GetButtonDown("Posture"))
        {
            Postureing();
        }
    }

    public void Postureing()
    {
        if (!alive || currentState.Equals("hurt") || currentState.Equals("roll"))
        {
            return;
        }

        SetCharacterState("posture");
        AnimationPlaying = true;

        PlayerRigibody.velocity = Vector3.zero;
    }

    void ChangeState()
    {
        // Any nonzero horizontal speed counts as running.
        bool run = Mathf.Abs(PlayerRigibody.velocity.x) > Mathf.Epsilon;

        if (!AnimationPlaying)
        {
          
            {
                if (run == true )
                {
                    SetCharacterState("run");
                }
                else 
                {
                    SetCharacterState("idle");
                }
            }

        }
    

        // These four states can be left by movement input. A Horizontal press or a changed
        // joystick direction clears the lock, so the next frame's Run moves the character.
        if(currentState.Equals("drink")|| currentState.Equals("jump")|| currentState.Equals("posture")|| currentState.Equals("sit"))//角色移动判断
        {
            if(Input.GetButtonDown("Horizontal"))
            {
                AnimationPlaying = false;
            }

            if(fixedJoystick.input.x!=0&&Joystick_Mark==true)
            {
                AnimationPlaying = false;
            }
        }
    }

    void Joystick_Marking()
    {
        if (fixedJoystick.input.x < 0)
        {
            Joystick_Information = -1;
        }
        else if (fixedJoystick.input.x > 0)
        {
            Joystick_Information = 1;
        }
        else
        {
            Joystick_Information = 0;
        }

        // Example: running right leaves moveDir 1. Run does not update moveDir while locked, so
        // after sitting, pushing the joystick right keeps the mark false, while pushing left sets
        // it.
        if(moveDir!=Joystick_Information)
        {
            Joystick_Mark = true;
        }
        else
        {
            Joystick_Mark = false;
        }
    }

    public void SetCharacterState(string state)
    {
        // After death every call is ignored, including the idle from a completed clip, so the die
        // clip stays.
        if (!alive)
            return;

        switch (state)
        {
            case "attack":
                // Each state has its own playback speed; loop is true only for run, posture and
                // idle.
                SetAnimation(attack, false, 1.1f);
                break;
            case "attack_heavy":
                SetAnimation(attack_heavy, false, 0.9f);
                break;
            case "drink":
                SetAnimation(drink, false, 1.0f);
                break;
            case "run":
                SetAnimation(run, true, 1.2f);
                break;
            case "sit":
                SetAnimation(sit, false, 1f);
                break;
            case "posture":
                SetAnimation(posture, true, 1.0f);
                break;
            case "roll":
                SetAnimation(roll, false, 1.2f);
                break;
            case "jump":
                SetAnimation(jump, false, 1.0f);
                break;
            case "hurt":
                SetAnimation(hurt, false, 1.0f);
                break;
            case "die":
                SetAnimation(die, false, 1.0f);
                break;
            default:
                SetAnimation(idle, true, 1f);
                break;
        }

        // Set after SetAnimation, so inside SetAnimation currentState still holds the previous
        // state.
        currentState = state;
    }

    public void SetAnimation(AnimationReferenceAsset animation, bool loop, float timeScale)
    {
        // Requesting the clip already playing changes nothing, so repeated calls each frame
        // neither restart it nor attach another Complete handler.
        if (animation.name.Equals(currentAnimation))
            return;
        // When the previous state is roll, the tracks are kept; otherwise they are cleared before
        // the new clip starts.
        if (!currentState.Equals("roll"))
        {
            skeletonAnimation.state.ClearTracks();
        }
        var trackEntry = skeletonAnimation.state.SetAnimation(0, animation, loop);

        trackEntry.TimeScale = timeScale;

        // Each new one-shot track entry gets its own Complete handler, so only the entry just
        // started reports back. A looping clip completes every cycle, so it gets none.
        if (!loop)
        {
            trackEntry.Complete += AnimationEntry_Complete;
        }

        currentAnimation = animation.name;
    }

    private void AnimationEntry_Complete(TrackEntry trackEntry)
    {

        // Completion of any one-shot clip returns to idle and clears the lock. This is also what
        // ends hurt and roll.
        SetCharacterState("idle");
        // Cleared after the idle call. After death, SetCharacterState ignores the idle request but
        // the lock is still released.
        AnimationPlaying = false;

    }


}
