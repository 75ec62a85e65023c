/*
 * Reports which face of a physics die points up, judged only from its local axes; Start also
 * raises the rigidbody's solver iterations and records the starting position.
 */
using UnityEngine;

public class Dice : MonoBehaviour {
	public int diceCount;
	public static Dice Instance;
	internal Vector3 initPos;
	void Start () {
		GetComponent<Rigidbody>().solverIterations = 250;
		Instance = this;
		initPos = transform.position;
	}
	void OnEnable()
	{
		initPos = transform.position;
	}
	public int GetDiceCount()
	{
		diceCount = 0;
		regularDiceCount();
		return diceCount;
	}
	void regularDiceCount()
	{
		// Each local axis is tested against world up, and a dot above 0.6 means that axis is
		// within about 53 degrees of vertical. If the die rests so tilted that no axis passes, the
		// count stays 0.
		if(Vector3.Dot(transform.forward,Vector3.up) > 0.6f)
			diceCount = 6;
		if(Vector3.Dot(-transform.forward,Vector3.up) > 0.6f)
			diceCount = 1;
		if(Vector3.Dot(transform.up,Vector3.up) > 0.6f)
			diceCount = 4;
		if(Vector3.Dot(-transform.up,Vector3.up) > 0.6f)
			diceCount = 3;
		if(Vector3.Dot(transform.right,Vector3.up) > 0.6f)
			diceCount = 2;
		if(Vector3.Dot(-transform.right,Vector3.up) > 0.6f)
			diceCount = 5;
	}
}
