using UnityEngine;
/// <summary>
/// Singleton set in Awake so DiceSwipeControl.Init can reach it from Start.
/// </summary>
public class EffectStart : MonoBehaviour {
	public static EffectStart share;
	public GameObject ready,go;
	// Use this for initialization
	void Awake () {
		share = this;
	}
	public void Effect()
	{
		ready.SetActive(true);
	}
	// Update is called once per frame
	void Update () {
	
	}
}
