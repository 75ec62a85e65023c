/*
 * Runs the match. Start reads the seat names from ListUser and creates one controller object per
 * seat, an AI for an empty name and a human player otherwise, each bound to the ListHome entry
 * with the same index. StartGame begins every turn, and NextTurn, called after each move or pass,
 * decides whether the same seat rolls again. Finished homes report through AddWinner, and once
 * three have finished the standings appear.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.UI;
public class GameController : MonoBehaviour {
	public static GameController share;
	public GameObject UIMove,UIWinner;
	public string[] ListUsers;
	public int CurrentPlayer;
	public List<Home> ListHome;
	public GameObject PlayerUI;
	/// <summary>
	/// One object per seat, in the same order as ListUsers and ListHome, so CurrentPlayer indexes
	/// all three lists.
	/// </summary>
	List<GameObject> Listplayer;
	public List<GameObject> ListWinner;
	bool FinishAll;
	// Use this for initialization
	void Start () {
		share = this;
		FinishAll = false;
		ListWinner = new List<GameObject>();
		CurrentPlayer = 0;
		ListUsers = ListUser.share.lstPlayer;
		CreatePlayer();
		StartCoroutine(StartGame());
	}
	void InitBanCo()
	{
	}
	void CreatePlayer()
	{
		Listplayer = new List<GameObject>();
		for (int i = 0; i < ListUsers.Length; i++) 
		{
			GameObject go = new GameObject();
			go.transform.SetParent(transform);
			// An empty or missing name makes the seat computer-controlled, named by its 1-based
			// seat number.
			if(ListUsers[i] == null || ListUsers[i]== string.Empty)
			{
				go.name = "Player "+(i+1);
				go.AddComponent<AIController>().home = ListHome[i];
			}
			else
			{
				go.name = ListUsers[i];
				go.AddComponent<PlayerController>().home = ListHome[i];
			}
			Listplayer.Add(go);
		}
	}
	IEnumerator StartGame()
	{
		// Every turn starts here. Human seats only get the dice button, while AI seats go on to
		// play by themselves.
		yield return new WaitForSeconds(2f);
		PlayerUI.GetComponent<PlayerUI>().SetCurrent(CurrentPlayer);
		yield return new WaitForSeconds(1.2f);
		if(Listplayer[CurrentPlayer].GetComponent<AIController>()!=null)
		{
			Listplayer[CurrentPlayer].GetComponent<AIController>().CheckPlay();
		}
		else if(Listplayer[CurrentPlayer].GetComponent<PlayerController>()!=null)
		{
			Listplayer[CurrentPlayer].GetComponent<PlayerController>().Init();
		}
	}
	void NextPlayer()
	{
		DiceSwipeControl.Instance.Rotate();
		// Seats are visited in descending order and wrap from 0 to 3, for example 0, 3, 2, 1, 0,
		// so the wrap matches four seats.
		CurrentPlayer -=1;
		if(CurrentPlayer == -1) CurrentPlayer = 3;
	}
	public void AddWinner()
	{
		// This runs during the finishing move, so CurrentPlayer is still the seat that just
		// finished. With three winners recorded, the fourth entry is the one seat not yet listed.
		ListWinner.Add(Listplayer[CurrentPlayer]);
		if(ListWinner.Count >=3)
		{
			FinishAll = true;
			ListWinner.Add(Listplayer.Find(p => !ListWinner.Contains(p)));
		}
	}
	Color getcolor(string a)
	{
		Color c = new Color();
		switch (a) {
		case "Blue":
			c = Color.blue;
			break;
		case "Red":
			c = Color.red;
			break;
		case "Green":
			c = Color.green;
			break;
		case "Yellow":
			c = Color.yellow;
			break;
		default:
			c = Color.yellow;
			break;
		}
		return c;
	}
	void ShowResult()
	{
		// Reads four entries, which AddWinner supplies when FinishAll becomes true with four
		// seats.
		for (int i = 0; i < 4; i++) 
		{
			UIWinner.transform.GetChild(i).GetComponentInChildren<Text>().text = ListWinner[i].name;
			if(ListWinner[i].GetComponent<PlayerController>()!=null)
			{
				UIWinner.transform.GetChild(i).GetComponent<Image>().color = getcolor(ListWinner[i].GetComponent<PlayerController>().home.Mau);
			}
			else
			{
				UIWinner.transform.GetChild(i).GetComponent<Image>().color = getcolor(ListWinner[i].GetComponent<AIController>().home.Mau);
			}
		}
		UIWinner.transform.parent.gameObject.SetActive(true);
	}
	public void NextTurn()
	{
		if(FinishAll)
		{
			ShowResult();
			return;
		}
		// A 1 or 6 keeps the same seat for another roll, unless that seat's home has already
		// finished.
		if(DiceSwipeControl.Instance.CurrentValueXiNgau == 1 || DiceSwipeControl.Instance.CurrentValueXiNgau == 6)
		{
			GameObject go = Listplayer[CurrentPlayer];
			if(go.GetComponent<PlayerController>() !=null && go.GetComponent<PlayerController>().home._finish){
				NextPlayer();
			}
			if(go.GetComponent<AIController>()!=null && go.GetComponent<AIController>().home._finish)
			{
				NextPlayer();
			}
		}
		else
		{
			NextPlayer();
		}
			StartCoroutine(StartGame());
	}
	void Update () {
	
	}
	public void OnClick_PlayerRoll()
	{
		if(Listplayer[CurrentPlayer].GetComponent<PlayerController>()!=null)
		{
			DiceSwipeControl.Instance.BtnXiNgau.SetActive(false);
			DiceSwipeControl.Instance.OnClick_RollDice();
			// The coroutine runs on the PlayerController and waits 2.2 seconds, past the
			// 1.7-second face read, before checking the movable pieces.
			Listplayer[CurrentPlayer].GetComponent<PlayerController>().StartCoroutine(Listplayer[CurrentPlayer].GetComponent<PlayerController>().delaySelect());
		}
	}
	public void EnablePlayerSelect()
	{
		if(Listplayer[CurrentPlayer].GetComponent<PlayerController>()!=null)
		{
			Listplayer[CurrentPlayer].GetComponent<PlayerController>().SelectNguaAvailable();
		}
	}
	public void OnClick_ShowMove(bool a)
	{
		UIMove.SetActive(a);
	}
	public void OnClick_ConfirmMove()
	{
		UIMove.SetActive(false);
		if(Listplayer[CurrentPlayer].GetComponent<PlayerController>()!=null)
		{
			Listplayer[CurrentPlayer].GetComponent<PlayerController>().Move();
		}
	}
}
