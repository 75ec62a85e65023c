/*
 * Pops its object in by tweening the uniform scale from 0 to 1 each time it is enabled, with the
 * configured ease and duration. When dis is set, the object hides itself one second after the
 * tween ends.
 */
using UnityEngine;
using System.Collections;

public class ScaleEffect : MonoBehaviour {
	public bool dis;
	public iTween.EaseType type = iTween.EaseType.easeInBounce;
	public float t = 0.8f;
	// Use this for initialization
	void Start () {
	
	}
	void OnEnable()
	{
		transform.localScale = Vector3.zero;
		iTween.ValueTo(gameObject,iTween.Hash("time",t,"from",0,"to",1,"easetype",type,"onupdate","ApplyScale","oncomplete","CompleteScale"));
	}

	void CompleteScale()
	{
		if( dis)
			StartCoroutine(disable());
	}
	IEnumerator disable()
	{
		yield return new WaitForSeconds(1);
		gameObject.SetActive(false);
	}
	void ApplyScale(float a)
	{
		transform.localScale = a * Vector3.one;
	}
	// Update is called once per frame
	void Update () {
	
	}
}
