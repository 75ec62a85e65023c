using UnityEngine;

/// <summary>
/// Singleton so ListUser can toggle NextBtn.
/// </summary>
public class UI_PanelSelectPlayer : MonoBehaviour {
	public static UI_PanelSelectPlayer share;
	public GameObject NextBtn;
	void Awake()
	{
		share = this;
	}
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
