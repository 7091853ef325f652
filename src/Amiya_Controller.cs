/*
 * Drives the player character. Each frame, unless dead, hurt or rolling, it reads buttons and a
 * FixedJoystick, sets Rigidbody2D velocity and picks a state string, and SetCharacterState turns
 * that string into a Spine clip through SetAnimation. One-shot clips end through
 * AnimationEntry_Complete, which returns to idle and clears AnimationPlaying, the flag that stops
 * Run. HandleEvent reacts to Spine events fired inside clips: roll invulnerability, enabling the
 * three attack hitboxes, applying medicine, footsteps and destroying the object after death. The
 * action methods are public, so they can be called from outside as well as from the per-key
 * methods.
 */
using UnityEngine;
using Spine;
using Spine.Unity;
using AnimationState = Spine.AnimationState;
using Event = Spine.Event;

public class Amiya_Controller : MonoBehaviour
{
    public SkeletonAnimation skeletonAnimation;
    public AnimationReferenceAsset idle, run, attack,attack_heavy, roll, sit, jump, drink, posture, hurt, die;

    /// <summary>
    /// Asset name of the clip last set, and SetAnimation ignores a request for the same clip, so
    /// re-entering a state does not restart it.
    /// </summary>
    string currentAnimation;

    /// <summary>
    /// Any string is stored here, but unrecognised ones play the idle clip.
    /// </summary>
    public string currentState;
    Rigidbody2D PlayerRigibody;

    public float moveDir;
    public float runSpeed;
    public float rollLength;
    /// <summary>
    /// While true, Run does nothing and ChangeState won't switch to run or idle.
    /// </summary>
    public bool AnimationPlaying;
    public bool alive = true;

    public GameObject RecoveryEffect;
    YouDead DeadUI;
    /// <summary>
    /// Copied from PlayerInformation in Start and lowered by one per Drinking event, and Drinking
    /// refuses when it is zero or less.
    /// </summary>
    public int MyMedicineNum;
    public int MyMedicineRecovery;
    public float timeToDestory;

    /// <summary>
    /// Event names compared against e.Data.Name in HandleEvent.
    /// </summary>
    [SpineEvent]  public string Event_Roll_Start = "Roll_Start";
    [SpineEvent]  public string Event_Roll_End = "Roll_End"; 
    [SpineEvent]  public string Event_Attack_Light_A = "Attack_Light_A"; 
    [SpineEvent]  public string Event_Attack_Light_B = "Attack_Light_B"; 
    [SpineEvent]  public string Event_Attack_Heavy = "Attack_Heavy";  
    [SpineEvent]  public string Event_Drink = "Drinking"; 
    [SpineEvent]  public string Event_Dead = "YouDead";
    [SpineEvent]  public string Event_Step = "Step";

    public FixedJoystick fixedJoystick;
    /// <summary>
    /// Recomputed by Joystick_Marking at the start of each Update.
    /// </summary>
    public bool Joystick_Mark;                     //true为旋转正负互转时间
    public float Joystick_Information;            //-1左，1右

    // Start is called before the first frame update
    void Start()
    {
        PlayerRigibody = GetComponent<Rigidbody2D>();

        currentState = "idle";
        SetCharacterState(currentState);
        // Routes every Spine event from any clip on this skeleton to HandleEvent.
        skeletonAnimation.AnimationState.Event += HandleEvent;

        // Needs a GameObject named Player carrying YouDead.
        DeadUI = GameObject.Find("Player").GetComponent<YouDead>();
        // Copied once, so later changes in PlayerInformation are not seen here, and Drinking
        // writes the count back through MedicineNumber_Updata.
        MyMedicineNum = FindObjectOfType<PlayerInformation>().MedicineNumber_Player;
        MyMedicineRecovery = FindObjectOfType<PlayerInformation>().MedicineRecovery_Player;
    }

    // Update is called once per frame
    void Update()
    {
        // Runs even when dead or rolling, and it compares the joystick with moveDir from the
        // previous frame's Run.
        Joystick_Marking();

        //对象存活且未受伤且未处于翻滚
        if(alive && !currentState.Equals ("hurt") && !currentState.Equals ("roll"))
        {
            // Flip reads last frame's velocity. Run sets velocity before the action methods may
            // zero it, and ChangeState comes last so it sees this frame's velocity and
            // AnimationPlaying.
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

    /// <summary>
    /// Each branch compares the event name separately, so one event runs every branch whose name
    /// field holds that string.
    /// </summary>
    void HandleEvent (TrackEntry trackEntry, Event e)
    {
        if (e.Data.Name == Event_Roll_Start)//开始无敌
        {
            SoundManager.RollVoicePlay();
            // During a roll the Player layer ignores both enemy layers, so contacts cannot hit,
            // and Roll_End undoes both.
            Physics2D.IgnoreLayerCollision(LayerMask.NameToLayer("Player"), LayerMask.NameToLayer("EnemyCollider"), true);
            Physics2D.IgnoreLayerCollision(LayerMask.NameToLayer("Player"), LayerMask.NameToLayer("Enemy"), true);
        }
        if (e.Data.Name == Event_Roll_End)//结束无敌
        {
            // Ends the roll when the event fires rather than on clip completion: it stops the
            // dash, restores collisions and returns to idle.
            PlayerRigibody.velocity = Vector3.zero;//restVelocity
            Physics2D.IgnoreLayerCollision(LayerMask.NameToLayer("Player"), LayerMask.NameToLayer("EnemyCollider"), false);
            Physics2D.IgnoreLayerCollision(LayerMask.NameToLayer("Player"), LayerMask.NameToLayer("Enemy"), false);
            SetCharacterState("idle");
            AnimationPlaying = false;
        }
        if (e.Data.Name == Event_Attack_Light_A)
        {
            // GameObject.Find only returns active objects, so the hitbox object must stay active;
            // only its collider is toggled.
            GameObject.Find("AmiyaAttack_Light_A").GetComponent<AmiyaAttack_Light_A>().Attack_Light_A();
            SoundManager.Amiya_AttackLight1VoicePlay();
        }
        if (e.Data.Name == Event_Attack_Light_B)
        {
            GameObject.Find("AmiyaAttack_Light_B").GetComponent<AmiyaAttack_Light_B>().Attack_Light_B();
            SoundManager.Amiya_AttackLight2VoicePlay();
        }
        if (e.Data.Name == Event_Attack_Heavy)
        {
            GameObject.Find("AmiyaAttack_Heavy").GetComponent<AmiyaAttack_Heavy>().Attack_Heavy();
            SoundManager.Amiya_AttackHeavyVoicePlay();
        }

        if (e.Data.Name == Event_Drink)//治疗生效
        {
            SoundManager.MedicineVoicePlay();
            Instantiate(RecoveryEffect, transform.position, Quaternion.identity);
            // With 3 potions, one drink heals MyMedicineRecovery and leaves 2, both here and in
            // PlayerInformation.
            GameObject.Find("Amiya").GetComponent<PlayerHealth>().Recovery(MyMedicineRecovery);
            MyMedicineNum -= 1;
            GameObject.Find("Player").GetComponent<PlayerInformation>().MedicineNumber_Updata(MyMedicineNum);
        }

        if (e.Data.Name == Event_Step)//步声
        {
            SoundManager.Amiya_FootStepVoicePlay();
        }

         if (e.Data.Name == Event_Dead)//死亡动画结束
        {
            // Destroys the character timeToDestory seconds after the die clip fires its YouDead
            // event.
            Destroy(gameObject,timeToDestory); 
        }
    }

    /// <summary>
    /// After hurt is set, Update's guard blocks all input until the hurt clip completes.
    /// SetCharacterState ignores this once dead, though AnimationPlaying is still set.
    /// </summary>
    public void GetHurt()//受伤方法
    {
        PlayerRigibody.velocity = Vector3.zero;
        SoundManager.Amiya_TouchVoicePlay();
        
        SetCharacterState("hurt");
        AnimationPlaying = true;
    }

    /// <summary>
    /// Order matters: die must be set while alive is still true, because SetCharacterState returns
    /// early once alive is false.
    /// </summary>
    public void Dead()//死亡
    { 
        PlayerRigibody.velocity = Vector3.zero;
        SetCharacterState("die");
        AnimationPlaying = true;
        alive = false;
    }

    #region 活着!!!

    /// <summary>
    /// Rotating 180 degrees about Y also reverses transform.right, which Rolling uses, and speeds
    /// between -0.1 and 0.1 keep the current facing.
    /// </summary>
    void Flip()//翻转
    {
        if (Mathf.Abs(PlayerRigibody.velocity.x) > Mathf.Epsilon)
        {
            if (PlayerRigibody.velocity.x > 0.1f)
            { transform.localRotation = Quaternion.Euler(0, 0, 0); }
            if (PlayerRigibody.velocity.x < -0.1f)
            { transform.localRotation = Quaternion.Euler(0, 180, 0); }
        }
    }

    void Run()//_跑
    {
        if (!AnimationPlaying)
        {
            float fixX = 0;
            float InputX = 0;
            // Joystick tilt is reduced to its sign, so any tilt gives full runSpeed.
            if (fixedJoystick.input.x < 0) { fixX = -1; };
            if (fixedJoystick.input.x > 0) { fixX = 1; };
            InputX = UnityEngine.Input.GetAxisRaw("Horizontal");
            moveDir = 0;
            if (fixX != 0) { moveDir = fixX; }
            // The keyboard wins when both inputs are set: joystick right (fixX 1) with key left
            // (InputX -1) gives moveDir -1.
            if (InputX != 0) { moveDir = InputX; }
            // Keeps vertical velocity so gravity and falls continue.
            Vector2 playerVelocity = new Vector2(moveDir * runSpeed, PlayerRigibody.velocity.y);
            PlayerRigibody.velocity = playerVelocity;
        }
    }

    void Roll()//_滚
    {
        if (Input.GetButtonDown("Roll"))
        {
            Rolling();
        }
    }
    public void Rolling()//翻滚
    {
        if (!alive || currentState.Equals("hurt") || currentState.Equals("roll")) { return; }

        SetCharacterState("roll");
        AnimationPlaying = true;

        // Rolls along the current motion, or along the facing when standing still, and vertical
        // speed is dropped. With rollLength 8 while moving left, velocity becomes (-8, 0).
        if (Mathf.Abs(PlayerRigibody.velocity.x) > Mathf.Epsilon)
        {
            if (PlayerRigibody.velocity.x > 0)
            {
                Vector2 VelocitySpeedX = new Vector2(1 * rollLength, 0);
                PlayerRigibody.velocity = VelocitySpeedX;
            }
            if (PlayerRigibody.velocity.x < 0)
            {
                Vector2 VelocitySpeedX = new Vector2(-1 * rollLength, 0);
                PlayerRigibody.velocity = VelocitySpeedX;
            }
        }
        else
        {
            if (transform.right.x >= 0)
            {
                Vector2 VelocitySpeedX = new Vector2(1 * rollLength, 0);
                PlayerRigibody.velocity = VelocitySpeedX;
            }
            if (transform.right.x < 0)
            {
                Vector2 VelocitySpeedX = new Vector2(-1 * rollLength, 0);
                PlayerRigibody.velocity = VelocitySpeedX;
            }
        }
    }

    void Attack()
    {
        if (Input.GetButtonDown("Attack") && !currentState.Equals("roll"))
        {
           
            Attacking();
        }
    }
    public void Attacking()//攻击
    {
        if (!alive || currentState.Equals("hurt") || currentState.Equals("roll")) { return; }
        // Stops the character for the clip, and Run stays blocked until the clip completes.
        PlayerRigibody.velocity = Vector3.zero;
        SetCharacterState("attack");
        AnimationPlaying = true;
    }

    void Attack_Heavy()
    {
        if (Input.GetButtonDown("Attack_Heavy") && !currentState.Equals("roll"))
        {
           
            Attacking_Heavy();
        }
    }

    public void Attacking_Heavy()//攻击_Heavy
    {
        if (!alive || currentState.Equals("hurt") || currentState.Equals("roll")) { return; }
        PlayerRigibody.velocity = Vector3.zero;
        SetCharacterState("attack_heavy");
        AnimationPlaying = true;
    }

    void Drink()
    {
        if (Input.GetButtonDown("Drink"))
        {
            Drinking();
        }
    }
    public void Drinking()//治疗
    {
        // The count only drops when the clip's Drinking event fires, so a drink cancelled by
        // movement before that keeps the potion.
        if (MyMedicineNum > 0)
        {
            if (!alive || currentState.Equals("hurt") || currentState.Equals("roll")) { return; }
            PlayerRigibody.velocity = Vector3.zero;
            SetCharacterState("drink");
            AnimationPlaying = true;
        }
    }
    
    void Jump()//_跳
    {
        if (Input.GetButtonDown("Jump"))
        {
            Jumping();
        }
    }
    public void Jumping()//跳跃
    {
        if (!alive || currentState.Equals("hurt") || currentState.Equals("roll")) { return; }

        // The sound plays only on entering jump, and a repeat press does not restart the clip
        // because SetAnimation ignores the same clip. No vertical velocity is set here.
        if (!currentState.Equals("jump"))
        {
            SoundManager.RollVoicePlay();
        }
        SetCharacterState("jump");
        AnimationPlaying = true;
    }

    void Sit()//_蹲
    {
        if (Input.GetButtonDown("Sit"))
        {
            Sitting();
        }
    }
    public void Sitting()//坐下
    {
        if (!alive || currentState.Equals("hurt") || currentState.Equals("roll")) { return; }

        if (!currentState.Equals("sit"))
        {
            SoundManager.SitVoicePlay();
        }
        SetCharacterState("sit");
        AnimationPlaying = true;
        PlayerRigibody.velocity = Vector3.zero;
    }


    void Posture()
    { 
        if (Input.GetButtonDown("Posture"))
        {
            Postureing();
        }
    }
    public void Postureing()//姿势
    {
        if (!alive || currentState.Equals("hurt") || currentState.Equals("roll")) { return; }
        // Posture loops and gets no Complete handler, so it ends only through ChangeState's
        // movement check or another action.
        SetCharacterState("posture");
        AnimationPlaying = true;
        PlayerRigibody.velocity = Vector3.zero;
    }

    void ChangeState()
    {
        // Mathf.Epsilon makes any non-zero horizontal speed count as running.
        bool isRuning = Mathf.Abs(PlayerRigibody.velocity.x) > Mathf.Epsilon;
        
        //运行单一状态
        if (!AnimationPlaying)
        {
            // SetAnimation ignores repeats, so requesting run or idle every frame does not restart
            // the clip.
            if (isRuning)
            { SetCharacterState("run"); }
            if (!isRuning)
            { SetCharacterState("idle"); }
        }

        //特殊状态
        if (currentState.Equals("drink") || currentState.Equals("jump") || currentState.Equals("posture") || currentState.Equals("sit"))
        {
            // Movement cancels these four states, either by pressing the Horizontal button or by
            // tilting the joystick away from moveDir. The next frame's Run then moves the
            // character.
            if (UnityEngine.Input.GetButtonDown("Horizontal")) { AnimationPlaying = false; }
            if (fixedJoystick.input.x != 0 && Joystick_Mark) { AnimationPlaying = false; }
        }
        
    }

    void Joystick_Marking()//【摇杆标识】true为旋转正负互转时的时间
    {
        if (fixedJoystick.input.x < 0)                         //为负数就是-1左
        {
            Joystick_Information = -1;
        }
        else if (fixedJoystick.input.x > 0)                    //为正数就是1右
        {
            Joystick_Information = 1;
        }
        else
        {
            Joystick_Information = 0;
        }

        // moveDir still holds last frame's value here. Sitting with moveDir 0 and the joystick
        // pushed left gives -1 ≠ 0, so the mark is true.
        if (moveDir != Joystick_Information)             //互换时对比数值不同为1
        {
            Joystick_Mark = true;
        }
        else
        {
            Joystick_Mark = false;
        }
    }
    #endregion

    #region 动画控制

    public void SetCharacterState(string state)
    {
        // Once dead, every request, including idle from completions, is ignored, so the die clip
        // stays.
        if (!alive) { return; }

        switch (state)
        {
            case "attack":
                 // The timeScale speeds clips up, so 1.2 plays attack 20% faster.
                 SetAnimation(attack, false, 1.2f);
                break;
            case "attack_heavy":
                 SetAnimation(attack_heavy, false, 1f);
                break;
            case "drink":
                SetAnimation(drink, false, 1f);    
                break;
            case "run":
                 SetAnimation(run, true, 1.3f);
                break;
            case "sit":
                 SetAnimation(sit, false, 1);
                break;
            case "posture":
                 SetAnimation(posture, true, 1);
                break;
            case "roll":
                 SetAnimation(roll, false, 1.2f);
                break;
            case "jump":
                 SetAnimation(jump, false, 1);
                break;
            case "hurt":
                 SetAnimation(hurt, false, 1);
                break;
            case "die":
                 SetAnimation(die, false, 1);
            break;
            default:
                 SetAnimation(idle, true, 1);
                break;
        }

        // Stored even when SetAnimation skipped the clip as already playing.
        currentState = state;


    }

    public void SetAnimation(AnimationReferenceAsset animation, bool loop, float timeScale)
    {

        // This early return also skips registering Complete again, so requesting the current
        // one-shot does nothing.
        if (animation.name.Equals(currentAnimation))
        { return; }

        // currentState still holds the state being left, because SetCharacterState updates it only
        // after this call.
        if (!currentState.Equals("roll"))//为了翻滚状态中不刷新动画队列，这样可以进入事件回调
        {
            skeletonAnimation.state.ClearTracks();//清除动画队列
        }

        Spine.TrackEntry trackEntry = skeletonAnimation.state.SetAnimation(0, animation, loop);
        trackEntry.TimeScale = timeScale;
        // Completion returns to idle and clears AnimationPlaying; this is how attack, hurt, drink
        // and similar one-shot states end. A looping clip completes every cycle, so it gets none.
        if (!loop) { trackEntry.Complete += AnimationEntry_Complete; }

        currentAnimation = animation.name;//骨骼动画名
    }
    /// <summary>
    /// Runs for each completed one-shot clip, and after death only AnimationPlaying changes.
    /// </summary>
    private void AnimationEntry_Complete(TrackEntry trackEntry)
    {
        SetCharacterState("idle");
        AnimationPlaying = false;
    }
    #endregion
}
