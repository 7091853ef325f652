using UnityEngine;

public class CameraShake : MonoBehaviour
{
    public Animator camAnim;
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    //摄像头震动
    public void Shake()
    {
        // Needs an Animator with a "shake" trigger parameter.
        camAnim.SetTrigger("shake");
    }
}
