/*
 * Drives an egg enemy that wanders between random points inside a box set by two corner
 * transforms, pausing at each and freezing briefly when hit. Its wait timer also picks the Spine
 * clip. TakeDamage flashes the skeleton red and shakes the camera. At zero health the egg plays
 * its die clip and counts the kill on the EnemyCreate object. After a delay it reports its
 * position there for respawn and destroys itself.
 */
using System.Collections;
using System.Collections.Generic;
using Spine.Unity;
using UnityEngine;

public class EnemyEgg : MonoBehaviour
{

    public int health;
    public int damage;
    public GameObject BlueBlood;

    public SkeletonAnimation skeletonAnimation;
    public AnimationReferenceAsset idle, move, die;
    public string currentAnimation;
    public string currentState;

    public float speed;
    public float starWaitTime;
    /// <summary>
    /// Shared countdown: the pause at a waypoint, and the hit stun after TakeDamage sets it to
    /// HitTime.
    /// </summary>
    float waitTime;
    public float BithTime;
    public float HitTime;
    public bool IsHit;
    public Transform movePso;
    public Transform leftDownPos;
    public Transform rightUpPos;//设定怪物移动路径

    public Color Idle_color, Red_color;
    public float FlashTime;

    private BoxCollider2D EmemyColl2D;
    public float RefreshTime;
    public Vector2 CheckPos;

    /// <summary>
    /// Cleared by Die once health reaches zero; Move and ChangeState stop acting after that.
    /// </summary>
    bool alive = true;

    //存活的蛋壳
    public float timeToDestory;



    // Start is called before the first frame update
    public void Start()
    {
        waitTime = starWaitTime;
        // movePso serves as the current waypoint and is moved rather than stored as a vector.
        movePso.position = GetRandomPos(); //初试位置
        currentState = "idle";
        SetCharacterState(currentState);
        EmemyColl2D = GetComponent<BoxCollider2D>();
        Flip();
    }

    // Update is called once per frame
    public void Update()
    {
        Move();
        ChangeState();
    }


    private void Move()
    {
        if(alive==false)
        {
            return;
        }

        if(IsHit==false)
        {
            // Steps toward the waypoint at speed units per second. Within one unit the wait
            // countdown runs, and at zero a new waypoint is drawn and the facing updated.
            if (transform. position.x - movePso.position.x < 0.1f)
            {
                transform. position += new Vector3(speed * Time.deltaTime, 0, 0);
            }

            if (transform.position.x - movePso.position.x > 0.1f)
            {
                transform.position += new Vector3(-1 * speed * Time.deltaTime, 0, 0); }

            if (Mathf.Abs(transform.position.x - movePso.position.x)<1)
            {
                if (waitTime <= 0)
                {
                    movePso.position = GetRandomPos(); //随机设定的下一次敌人移动点位
                    waitTime = starWaitTime;
                    Flip();
                }
                else
                    waitTime -= Time.deltaTime;
            }
        }

         // While stunned the egg does not move. The same timer counts down HitTime, then resets to
         // starWaitTime, which ChangeState reads as moving.
         if(IsHit)
        {
           
            if (waitTime <= 0)
            {
                waitTime = starWaitTime;
                IsHit = false;
            }
            else
                waitTime -= Time.deltaTime;
        }
    }

    Vector2 GetRandomPos()
    {
        // A uniform random point between the corner transforms; x and y are drawn independently.
        return new Vector2(Random.Range(leftDownPos.position.x, rightUpPos.position.x),Random.Range(leftDownPos.position.y, rightUpPos.position.y));
    }

    private void Flip()
    {
        if(transform.position.x < movePso.position.x)
        {
           transform.localRotation = Quaternion.Euler(0, 0, 0);
            return;
        }
        if (transform.position.x > movePso.position.x)
        {
            transform.localRotation = Quaternion.Euler(0, 180 , 0);
            return;
        }
    }

    public void TakeDamage(int damage)
    {
        // The effect and shake happen on every call; only the health and stun changes are gated by
        // alive.
        Instantiate(BlueBlood, this.transform.position, Quaternion.identity); //攻击特效升成

        GameController.camShake.Shake();//震动

        if (alive)
        {
            health -= damage;
            FlashColor(FlashTime);
            waitTime = HitTime;
            IsHit = true;

        }

        // Checked before Die clears alive, so the kill count and respawn coroutine run once, on
        // the hit that brings health to 0 or below.
        if (health <= 0&&alive)//一开始写的死亡方程不好，用协成来解决这个问题
        {
            SoundManager.HitDieVoicePlay();
            IEnumerator coroutine1 = CreateNew();
            GameObject.Find("EnemyCreate").GetComponent<EnemyCreate>().CountNumber();
            StartCoroutine(coroutine1);
        }
        else
        {
            SoundManager.HitVoicePlay();
        }

        Die();

    }


    private IEnumerator CreateNew()
    {
        // The dead egg stays for timeToDestory seconds; then its position goes to
        // EnemyCreate.EggDead and the object is destroyed.
        yield return new WaitForSeconds(timeToDestory);

        Vector3 pos;

        pos = this.transform.position;

        GameObject.Find("EnemyCreate").GetComponent<EnemyCreate>().EggDead(pos);
        Destroy(this.gameObject, 0);
    }

    private void FlashColor(float time)
    {
        skeletonAnimation.skeleton.SetColor(Red_color);
        // Invoke looks ResetColor up by name; each hit schedules its own reset.
        Invoke("ResetColor", time);
    }
    private void ResetColor()
    {
        skeletonAnimation.skeleton.SetColor(Idle_color);
    }

    private void Die()
    {
        if (health <= 0)
        {
            SetCharacterState("die");
            alive = false;
        }
    }

    private void ChangeState()
    {

        
        if(alive)
        {
            // waitTime equals starWaitTime exactly only while walking to a waypoint. Walking
            // therefore plays move, and any countdown, pause or stun, plays idle.
            if (waitTime == starWaitTime )
            {
                SetCharacterState("move");
            }
            else
            {
                SetCharacterState("idle");
            }

        }
    }

    public void SetCharacterState(string state)
    {
        switch (state)
        {
            case "move":
                SetAnimation(move, true, 1f);
                break;
            case "die":
                SetAnimation(die, false, 1f);
                break;
            default:
                SetAnimation(idle, true, 1f);
                break;
        }

        currentState = state;
    }

    public void SetAnimation(AnimationReferenceAsset animation, bool loop, float timeScale)
    {
        // ChangeState calls this every frame; skipping the current clip keeps a looping animation
        // from restarting.
        if (animation.name.Equals(currentAnimation))
            return;
        var trackEntry = skeletonAnimation.state.SetAnimation(0, animation, loop);
        trackEntry.TimeScale = timeScale;

        currentAnimation = animation.name;
    }


    private void OnTriggerEnter2D(Collider2D otherGameObject)
    {
        // A dead egg neither hurts the player nor reacts to walls.
        if(health<=0)
        {
            return;
        }

        if (otherGameObject.gameObject.CompareTag("Player"))
        {
            otherGameObject.GetComponent<PlayerHealth>().PlayerDamage(damage);
            // Disables this egg's collider for RefreshTime seconds, so it cannot touch the player
            // again until then.
            Refresh();
        }
        
        if (otherGameObject.gameObject.CompareTag("Wall") )
            {
                // Hitting a wall picks a fresh waypoint and restarts the pause timer.
                movePso.position = GetRandomPos(); //随机设定的下一次敌人移动点位
                waitTime = starWaitTime;
                Flip();
            }

    }

    public void Refresh()
    {
        EmemyColl2D.enabled = false;
        StartCoroutine(EggBox());
        
    }

    private IEnumerator EggBox()
    {
        yield return new WaitForSeconds(RefreshTime);

        EmemyColl2D.enabled = true;
    }
}
