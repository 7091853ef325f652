/*
 * Logs a debug message when the pointer goes down on this UI object.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class ObjectOnClick : MonoBehaviour, IPointerDownHandler//点击UI界面输出信息的方法
{
		public void OnPointerClick (PointerEventData eventData)
		{
		Debug.Log ("AAA");
		}

	public void OnPointerDown(PointerEventData eventData)
	{
		Debug.Log("BBB");
	}
}
