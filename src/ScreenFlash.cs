using System.Collections;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Full-screen flash when the hero is hit: the Image turns flashColor for time seconds, then back.
/// </summary>
public class ScreenFlash : MonoBehaviour
{
    public Image img;
    public float time;
    public Color flashColor;

    private Color defaultColor;

    void Start()
    {
        defaultColor = img.color;
    }

    public void FlashScreen()
    {
        StartCoroutine(Flash());
    }

    IEnumerator Flash()
    {
        img.color = flashColor;
        yield return new WaitForSeconds(time);
        img.color = defaultColor;
    }
}
