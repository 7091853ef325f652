using UnityEngine;

public class EmemyHealth : MonoBehaviour
{
    public string character;

    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    /// <summary>
    /// Only the "Egg" character is routed. Any other value makes the hit do nothing.
    /// </summary>
    public void EnemyDamage(int damage)
    {
        if(character.Equals("Egg"))
        {
            this.GetComponent<EnemyEgg>().TakeDamage(damage);
        }
    }
}
