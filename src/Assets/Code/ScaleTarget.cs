/*
 * Pulses its object on enable, ping-ponging the scale between its current x scale and 15 percent
 * more every 0.2 seconds. The x value is applied to all three axes.
 */
using UnityEngine;

public class ScaleTarget : MonoBehaviour {
	// Use this for initialization
	void Start () {
	
	}
	void OnEnable()
	{
		iTween.ValueTo(gameObject,iTween.Hash("time",0.2f,"from",1 * transform.localScale.x,"to",1.15f * transform.localScale.x,
		                                      "LoopType",iTween.LoopType.pingPong,"easetype",iTween.EaseType.linear,"onupdate","ApplyScale","oncomplete","CompleteScale"));
	}
	void ApplyScale(float f)
	{
		transform.localScale = Vector3.one * f;
	}
	void Update () {
	
	}
}
