using UnityEngine;

public class YouDead : MonoBehaviour
{

    public GameObject YouDie;

    // Start is called before the first frame update
    void Start()
    {
        // Hidden at start and shown once by PlayerInformation.DeadEffect.
        YouDie.SetActive(false);
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    //死亡，你输了
    public void YouDeadUI()
    {
        YouDie.SetActive(true) ;
    }


}
