/*
 * Rolls the single die and publishes the result. A roll kicks Dice1 with random spin and force,
 * and 1.7 seconds later shows the matching face sprite, hides BanXiNgau and stores the face in
 * CurrentValueXiNgau, which the player and AI controllers and GameController read. Rotate turns
 * this object a quarter turn at each change of seat.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.UI;
using System;
public class DiceSwipeControl : MonoBehaviour {
	public static DiceSwipeControl Instance;
	public GameObject Dice1;
	public GameObject Dice2;
	public GameObject Dice1Img;
	public GameObject Dice2Img;
	public GameObject BanXiNgau;
	public GameObject BtnXiNgau;
	public List<GameObject> ListFinish;
	private UnityEngine.Object[] ListDiceFace;
	public int CurrentValueXiNgau;
	void Awake()
	{
		Instance = this;
	}
	// Use this for initialization
	void Start () {
		Init();
	}
	public void Init()
	{
		// Sprites are indexed directly by face value, so the loaded set needs entries at indices 1
		// to 6, and a face read of 0 uses index 0.
		ListDiceFace = Resources.LoadAll("DiceFace/Faces");
		EffectStart.share.Effect();
	}
	public void ShowXiNgau(bool a)
	{
		BanXiNgau.SetActive(a);
	}
	// Update is called once per frame
	void Update () {
	
	}
	void addForce(GameObject go)
	{
		iTween.PunchRotation(go,new Vector3(UnityEngine.Random.Range(440,600),UnityEngine.Random.Range(540,600),UnityEngine.Random.Range(390,600)),1.1f);
	
		// The integer Random.Range excludes its upper bound, so the upward force is 22 times 80 to
		// 89, from 1760 to 1958, and the sideways parts range from -1320 to 1298.
		go.GetComponent<Rigidbody>().AddForce(22 * new Vector3(UnityEngine.Random.Range(-60,60),UnityEngine.Random.Range(80,90),UnityEngine.Random.Range(-60,60)));
		go.GetComponent<AudioSource>().Play();
	}
	IEnumerator getDiceCount()
	{
		// The face is read once 1.7 seconds have passed, whether or not the die has come to rest.
		yield return new WaitForSeconds(1.7f);
		Dice1Img.GetComponent<Image>().overrideSprite = (Sprite)ListDiceFace[Dice1.GetComponent<Dice>().GetDiceCount()];
		Dice1Img.SetActive(true);
		ShowXiNgau(false);
		CurrentValueXiNgau = Dice1.GetComponent<Dice>().GetDiceCount();
	}	
	public void OnClick_RollDice()
	{
		addForce(Dice1);
		StartCoroutine(getDiceCount());
	}
	public void Rotate()
	{
		// Each call subtracts 90 degrees of yaw from the current angles over 0.3 seconds, and
		// ApplyRotate applies every interpolated value.
		iTween.ValueTo(gameObject,iTween.Hash("time",0.3f,"from",transform.eulerAngles,"to",transform.eulerAngles - new Vector3(0,90,0),"easetype",iTween.EaseType.easeInCubic,
		                                      "onupdate","ApplyRotate","oncomplete","CompleteRotate"));
	}
	void ApplyRotate(Vector3 v3)
	{
		transform.eulerAngles = v3;
	}
}
