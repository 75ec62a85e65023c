/*
 * Holds one seat's board data. Awake builds the ordered Path this seat's pieces walk and collects
 * its pieces from its direct children. Finishing pieces are removed, and when none remain the home
 * places a finish marker and reports a winner.
 */
using UnityEngine;
using System.Collections.Generic;
public class Home : MonoBehaviour {
	public Transform Points,Goal,StartPoint;
	public List<Transform> Path,ListNgua;
	public bool _finish;
	public string Mau;
	void Awake()
	{
		CreatePath();
		CreateListNgua();
	}
	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	void CreateListNgua()
	{
		foreach (Transform item in transform) 
		{
			ListNgua.Add(item);
		}
	}
	void CreatePath()
	{
		// StartPoint must be a child of Points. With 8 points and StartPoint at index 2, Path runs
		// 2, 1, 0, 7, 6, 5, 4, 3, then every Goal child in order.
		int k = StartPoint.GetSiblingIndex();
		for (int i = k ; i>=0; i--) 
		{
			Path.Add(Points.GetChild(i));
		}
		for (int i = Points.childCount-1; i > k; i--) 
		{
			Path.Add(Points.GetChild(i));
		}
		foreach (Transform item in Goal) 
		{
			Path.Add(item);
		}
	}
	public void NguaVeDich(GameObject go)
	{
		// Dropping the last square makes the next finishing piece stop one square earlier in the
		// goal.
		Path.RemoveAt(Path.Count-1);
		ListNgua.Remove(go.transform);
		if(ListNgua.Count == 0)
		{
			Finish();
		}
	}
	public void Finish()
	{
		_finish = true;
		// Each finisher takes the first remaining shared prefab and removes it, so the next home
		// to finish gets the following one.
		GameObject go = Instantiate(DiceSwipeControl.Instance.ListFinish[0]);
		go.GetComponentInChildren<MeshRenderer>().material = Resources.Load<Material>("Materials/"+Mau);
		go.transform.SetParent(transform);
		go.transform.localScale = Vector3.one;
		go.transform.localPosition = Vector3.zero;
		go.transform.localEulerAngles = Vector3.zero;
		DiceSwipeControl.Instance.ListFinish.RemoveAt(0);
		GameController.share.AddWinner();
	}
	
}
