/*
 * Handles one seat's name entry in the menu. Confirming a non-empty name swaps the input panel for
 * a display of that name, an empty name turns the prompt red with the wrong-selection sound, and
 * reset clears everything back to the prompt.
 */
using UnityEngine;
using UnityEngine.UI;
public class UI_PlayerInsert : MonoBehaviour {
	public GameObject InsertName;
	public Text AskName,PlayerName;
	public GameObject ShowName;
	public Text InsertedName;
	public void Onclick_InsertName()
	{
		if(PlayerName.text == string.Empty || PlayerName.text == null)
		{
			AskName.text = "Press to insert";
			AskName.color = Color.red;
			SoundManager.share.PlaySoundWrongSelection();
		}
		else
		{
			SoundManager.share.PlaySoundRightSelection();
			InsertName.SetActive(false);
			InsertedName.text = PlayerName.text;
			ShowName.SetActive(true);
		}
	}
	public void Onclick_ResetName()
	{
		SoundManager.share.PlaySoundWrongSelection();
		// Selecting the field before clearing it returns focus to it, ready for a new name.
		PlayerName.transform.parent.GetComponent<InputField>().Select();
		PlayerName.transform.parent.GetComponent<InputField>().text = string.Empty;
		AskName.color = Color.white;
		AskName.text = "Name of user...";
		InsertName.SetActive(true);
		ShowName.SetActive(false);
		InsertedName.text = string.Empty;
	}
}
