/*
 * Highlights whose turn it is by changing only the alpha of the seat flags.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;
public class PlayerUI : MonoBehaviour {
	public List<GameObject> ListFlag;
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	public void SetCurrent(int i)
	{
		
		foreach (var item in ListFlag) {
			// Dims every flag to 20 percent opacity while keeping its colour, then restores flag i
			// to full opacity, so only the current seat's flag stands out.
			item.GetComponent<Image>().color = new Color(item.GetComponent<Image>().color.r,item.GetComponent<Image>().color.g,item.GetComponent<Image>().color.b,0.2f);
			
		}
		ListFlag[i].GetComponent<Image>().color = new Color(ListFlag[i].GetComponent<Image>().color.r,ListFlag[i].GetComponent<Image>().color.g,ListFlag[i].GetComponent<Image>().color.b,1);
	}
}
