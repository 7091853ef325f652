/*
 * When an Enemy-tagged collider enters the trigger, the BoxCollider2D is turned off and back on
 * within the same call.
 */
using UnityEngine;

public class WallFresh : MonoBehaviour {

    //光墙触发器
    //修bug专用

    private BoxCollider2D WallColl2D;

    void Start () {
        WallColl2D = GetComponent<BoxCollider2D>();
    }
	
	void OnTriggerEnter2D(Collider2D other)
	{
		if (other.gameObject.CompareTag("Enemy"))
		{
            Refresh();
		}
	}

    public void Refresh() {
        WallColl2D.enabled = false;
        WallColl2D.enabled = true;
    }
}
