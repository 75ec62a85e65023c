/*
 * Handles a human seat's turn. Init shows the dice and roll button, and after GameController
 * rolls, delaySelect checks whether any piece can move, passing the turn if none can. Otherwise a
 * held mouse button picks pieces with a raycast, and a movable piece of this seat's Mau gets the
 * selection marker and the move prompt. GameController's confirm then calls Move.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
public class PlayerController : MonoBehaviour {
	public Home home;
	public GameObject selection;
	/// <summary>
	/// Enables piece picking in Update, set once a movable piece exists and cleared after the move.
	/// </summary>
	public bool isDiceThrowable;
	Transform CurrentSelection;
	void Awake()
	{
		// GameController assigns home right after AddComponent, replacing this lookup.
		home = GetComponent<Home>();
		selection = (GameObject)Instantiate(Resources.Load("Selection/Selection"));
		selection.SetActive(false);
	}
	void OnEnable()
	{
	}
	void Start () 
	{	
	}
	public void Init()
	{
		DiceSwipeControl.Instance.ShowXiNgau(true);
		DiceSwipeControl.Instance.BtnXiNgau.SetActive(true);
	}
	public IEnumerator delaySelect()
	{
		yield return new WaitForSeconds(2.2f);
		SelectNguaAvailable();
	}
	
	public void SelectNguaAvailable()
	{
		List<bool> ls = new List<bool>();
		foreach (var item in home.ListNgua) {
			ls.Add(item.GetComponent<CaNgua>().CheckAvailable(DiceSwipeControl.Instance.CurrentValueXiNgau));
		}
		if(!ls.Contains(true))
		{
			GameController.share.NextTurn();
		}
		else
		{
			isDiceThrowable = true;
		}

	}
	public void Move()
	{
		selection.SetActive(false);
		// Needs a prior valid pick, because CurrentSelection is only set in Update when
		// CheckAvailable passes.
		CurrentSelection.GetComponent<CaNgua>().Run(DiceSwipeControl.Instance.CurrentValueXiNgau);
		isDiceThrowable = false;
	}
	
	void Update () 
	{
		// Fires every frame the button is held, so the marker and prompt follow whichever valid
		// piece is under the cursor.
		if(Input.GetMouseButton(0) && isDiceThrowable)
		{
			RaycastHit hit;
			Ray ray = Camera.main.ScreenPointToRay(Input.mousePosition);
			if(Physics.Raycast(ray,out hit))
			{
				GameObject go = hit.collider.gameObject;
				if(go.GetComponent<CaNgua>()!=null)
				{
					if(go.GetComponent<CaNgua>().Mau.Equals(home.Mau))
					{
						go.GetComponent<CaNgua>().AnimHi();
						if(go.GetComponent<CaNgua>().CheckAvailable(DiceSwipeControl.Instance.CurrentValueXiNgau))
						{
							SoundManager.share.PlaySoundRightSelection();
							GameController.share.OnClick_ShowMove(true);
							CurrentSelection = go.transform;
							selection.transform.SetParent(CurrentSelection);
							selection.transform.localPosition = Vector3.zero;
							selection.transform.localScale = Vector3.one;
							selection.SetActive(true);
						} 
						 else 
						{
						 	Debug.Log("Wrong");
						 	SoundManager.share.PlaySoundWrongSelection();
							GameController.share.OnClick_ShowMove(false);

						 }
					}
				}
			}
		}
	}
}
