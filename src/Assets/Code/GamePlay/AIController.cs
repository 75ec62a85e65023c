/*
 * Plays a computer seat's turn. It shows the dice and rolls after 0.6 seconds. It then waits 2.5
 * seconds, so the roll's 1.7-second face read has finished, and moves a randomly chosen movable
 * piece. If no piece is left or none can move, it passes the turn.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
public class AIController : MonoBehaviour {
	public Home home;
	void Awake()
	{
		home = GetComponent<Home>();
	}
	public void Init()
	{
		DiceSwipeControl.Instance.ShowXiNgau(true);
		StartCoroutine(LacXiNgau());
	}
	IEnumerator LacXiNgau()
	{
		yield return new WaitForSeconds(0.6f);
		DiceSwipeControl.Instance.OnClick_RollDice();
		yield return new WaitForSeconds(2.5f);
		SelectNguaAvailable();
	}
	public void CheckPlay()
	{
		if(home.ListNgua.Count == 0)
		{
			GameController.share.NextTurn();

		}
		else
		{
			Init();
		}
	}
	void SelectNguaAvailable()
	{
		List<bool> ls = new List<bool>();
		foreach (var item in home.ListNgua) {
			ls.Add(item.GetComponent<CaNgua>().CheckAvailable(DiceSwipeControl.Instance.CurrentValueXiNgau));
		}
		if(ls.Contains(true))
		{
			home.ListNgua[RandomNgua(ls)].GetComponent<CaNgua>().Run(DiceSwipeControl.Instance.CurrentValueXiNgau);
		}
		else
		{
			GameController.share.NextTurn();
		}
	}
	
	/// <summary>
	/// Keeps drawing random indices until one is movable, and it only ends because the caller has
	/// already checked that ls contains a true.
	/// </summary>
	int RandomNgua(List<bool> ls)
	{
		int random = Random.Range(0,home.ListNgua.Count);
		if(!ls[random]) return RandomNgua(ls);
		return random;
	}
	
}
