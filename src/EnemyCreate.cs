/*
 * Respawns egg enemies: a dead egg reports its position, two new eggs are spawned there after
 * staged delays, and a counter tallies kills.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class EnemyCreate : MonoBehaviour
{
    public GameObject Enemy_Egg;


    public int DeadEnemyNumber;

    public float CreateEggTime,CreateEggTime_Add;//小怪重复的时间


    public Transform ThePos;

    // Start is called before the first frame update

    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    //创造新的小怪蛋壳
    public void CreateEnemyEgg(Vector3 Pos)
    {
        ThePos.position = Pos;
        Instantiate(Enemy_Egg, ThePos.position, Quaternion.identity);

        SoundManager.ButtonVoicePlay();
    }

    public void CountNumber()
    {
        DeadEnemyNumber ++;
    }

    //小怪蛋壳被销毁后造新的小怪蛋壳
    public void EggDead(Vector3 Pos)
    {

        // The coroutine runs on this object, so the schedule keeps going after the reporting egg
        // destroys itself.
        IEnumerator coroutine = CreateNewEnemyEgg1(Pos);
        StartCoroutine(coroutine);

    }

    //等待后生成怪物蛋壳1
    private IEnumerator CreateNewEnemyEgg1(Vector3 Pos)
    {
        yield return new WaitForSeconds(CreateEggTime);

        CreateEnemyEgg(Pos);

        // Chained after the first spawn: with CreateEggTime 2 and CreateEggTime_Add 3, eggs appear
        // 2 s and 5 s after EggDead.
        IEnumerator coroutine = CreateNewEnemyEgg2(Pos);
        StartCoroutine(coroutine);

    }

    //再等待后生成怪物蛋壳2
    private IEnumerator CreateNewEnemyEgg2(Vector3 Pos)
    {
        yield return new WaitForSeconds(CreateEggTime_Add);

        CreateEnemyEgg(Pos);
    }
}
