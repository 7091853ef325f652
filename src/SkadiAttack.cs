/*
 * Hit box for Skadi's normal attack. Attack enables the polygon trigger for EndTime seconds, and
 * each Enemy-tagged collider entering it meanwhile receives damage through EmemyHealth.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class SkadiAttack : MonoBehaviour
{
    public int damage;
    public float EndTime;
    PolygonCollider2D Attackcoll2D;

    // Start is called before the first frame update
    public void Start()
    {
        Attackcoll2D = GetComponent<PolygonCollider2D>();
    }

    // Update is called once per frame
    public void Update()
    {
        
    }

    //攻击
    public void Attack()
    {
        Attackcoll2D.enabled = true;
        // Triggered from Skadi_Controller's Attack_A animation event; each call starts its own
        // disable timer.
        StartCoroutine(disableHitBox());
    }

    //造成伤害
    private void OnTriggerEnter2D(Collider2D otherGameObject)
    {
        if (otherGameObject.gameObject.CompareTag("Enemy"))
        {
            otherGameObject.GetComponent<EmemyHealth>().EnemyDamage(damage);
        }
    }

    //关闭攻击
    IEnumerator disableHitBox()
    {
        yield return new WaitForSeconds(EndTime);
        Attackcoll2D.enabled = false;
    }
}
