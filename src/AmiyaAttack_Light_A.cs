/*
 * Turns on a polygon trigger hitbox when Attack_Light_A is called and turns it off after EndTime
 * seconds, and colliders tagged Enemy that enter in that window take damage via EmemyHealth.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class AmiyaAttack_Light_A : MonoBehaviour
{
    public int damage;
    public float EndTime;
    private PolygonCollider2D Attackcoll2D;


    // Start is called before the first frame update
    public void Start()
    {
        Attackcoll2D = GetComponent<PolygonCollider2D>();
    }
   
    // Update is called once per frame
    public void Update()
    {

    }

    public void Attack_Light_A()
    {
        
        Attackcoll2D.enabled = true;
        StartCoroutine(disableHitBox());

    }

    IEnumerator disableHitBox()
    {
        // WaitForSeconds counts scaled time, so with EndTime 0.2 the hitbox stays on for 0.2 game
        // seconds.
        yield return new WaitForSeconds(EndTime);
        Attackcoll2D.enabled = false;
    }

    private void OnTriggerEnter2D(Collider2D other)
    {
        if(other.gameObject.CompareTag("Enemy"))
        {
            other.GetComponent<EmemyHealth>().EnemyDamage(damage);
        }
    }


}
