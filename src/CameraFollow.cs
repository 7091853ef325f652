/*
 * Moves the camera toward whichever playable character is present, clamped to a rectangle, and
 * publishes the camera shake at start.
 */
using UnityEngine;

public class CameraFollow : MonoBehaviour
{
    public Transform target;
    public Transform Amiya_target, Skadi_target;
     public float smoothing;

    public Vector2 minPosition, maxPosition;



    

    // Start is called before the first frame update
    void Start()
    {
        // The shake component is stored in the static GameController.camShake, which enemy and
        // player damage code call directly.
        GameController.camShake = GameObject.FindGameObjectWithTag("CameraShake").GetComponent<CameraShake>();

    }

    private void LateUpdate()
    {
        // The target is chosen every frame. If both characters exist, the Amiya check runs second,
        // so Amiya wins.
        TargetChoice();

        if (target != null  && transform.position != target.position)
        {
            Vector3 targetPosition = target.position;

            targetPosition.x = Mathf.Clamp(targetPosition.x, minPosition.x, maxPosition.x);
            targetPosition.y = Mathf.Clamp(targetPosition.y, minPosition.y, maxPosition.y);

            // Closes a fixed fraction of the gap each frame: with smoothing 0.1 the camera covers
            // 10% of the remaining distance per frame.
            transform.position = Vector3.Lerp(transform.position, targetPosition, smoothing);
        }
    }

    // Update is called once per frame
    void Update()
    {    
         

    }

    void TargetChoice()
    {
        if ((GameObject.Find("Skadi")) != null)
        {
            target = Skadi_target;
        }
        if ((GameObject.Find("Amiya")) != null)
        {
            target = Amiya_target;
        }
    }
}
