using UnityEngine;

public class BlueBloodEffect : MonoBehaviour
{

    public float timeToDestory;

    // Start is called before the first frame update
    void Start()
    {
        // Removes the effect timeToDestory seconds after it spawns.
        Destroy(this.gameObject, timeToDestory);
    }

    // Update is called once per frame
    void Update()
    {
        
    }
}
