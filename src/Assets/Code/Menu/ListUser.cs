/*
 * Holds the four seat names chosen in the menu and keeps the object across the scene load so
 * GameController can read them. An empty entry becomes a computer seat.
 */
using UnityEngine;

public class ListUser : MonoBehaviour {
	public static ListUser share;
	public string[] lstPlayer;
	void Awake()
	{
		share = this;
		if(lstPlayer.Length == 0)
			lstPlayer = new string[4];
	}
	void Start () 
	{
		DontDestroyOnLoad(gameObject);
	}
	int checkNumber(string a)
	{
		// Maps an insert widget's object name to a seat index. Player2 goes to 3 and Player4 to 1,
		// and unknown names fall back to seat 1.
		int b = 1;
		switch (a) {
		case "Player1":
			b = 0;
			break;
		case "Player2":
			b = 3;
			break;
		case "Player3":
			b = 2;
			break;
		case "Player4":
			b = 1;
			break;
		default:
			b = 1;
			break;
		}
		return b;
	}
	void CheckToshow()
	{
		// The next button shows only while at least one seat has a non-empty name.
		bool a = false;
		foreach (string item in lstPlayer) 
		{
			if(item!=string.Empty && item!=null)
			{
				a = true;
				break;
			}
		}
		UI_PanelSelectPlayer.share.NextBtn.SetActive(a);
	}
	public void AddUser(GameObject go)
	{
		lstPlayer[checkNumber(go.name)] = go.GetComponent<UI_PlayerInsert>().PlayerName.text;
		CheckToshow();
	}
	public void RemoveUser(GameObject go)
	{
		lstPlayer[checkNumber(go.name)] = string.Empty;
		CheckToshow();
	}
}
