/*
 * Drives one game piece. It decides whether a roll lets the piece move, tweens it along its home's
 * Path, captures a piece of another Mau on the landing square, and calls GameController.NextTurn
 * once each move finishes. The piece's square is its parent transform, so its current index comes
 * from home.Path.IndexOf(transform.parent), and landing reparents it onto the target.
 */
using UnityEngine;
public class CaNgua : MonoBehaviour {

	/// <summary>
	/// The original local position and parent, which VeChuong restores when the piece is captured.
	/// </summary>
	Vector3 PosOrr;
	Transform ParentOrr;
	public string Mau;
	bool _RaQuan = false;
	/// <summary>
	/// How many steps the current roll can reach, recomputed by CheckStep before each CheckMove.
	/// </summary>
	int dichuyen = 0;
	Home home;
	Animator anim;
	bool _HasAnim;
	Transform CurrentTarget;
	void Start () 
	{
		if(GetComponentInChildren<Animator>() != null && GetComponentInChildren<Animator>().isActiveAndEnabled) 
		{
			anim = GetComponentInChildren<Animator>();
			_HasAnim = true;
		}
		PosOrr = transform.localPosition;
		ParentOrr = transform.parent;
		home = ParentOrr.GetComponent<Home>();
		Mau = home.Mau;
		_RaQuan = false;
	}

	public void Run(int _step)
	{
		
		// A 1 or 6 takes a piece still at home onto StartPoint. Any other roll indexes Path from
		// the current square, which needs a piece already out, as CheckAvailable requires.
		if(_step == 1 || _step == 6)
		{
			if(!_RaQuan)
			{
				RaQuan();
			}
			else
			{

				int _currentPos = home.Path.IndexOf(transform.parent);
				CurrentTarget = home.Path[_currentPos + _step];
				Move();
			}
		}
		else
		{
			int _currentPos = home.Path.IndexOf(transform.parent);
			CurrentTarget = home.Path[_currentPos + _step];
			Move();
		}
	}
	/// <summary>
	/// Counts the reachable steps. Empty squares each add one, and the first occupied square ends
	/// the scan: a piece of the same Mau stops the count before that square, while any other piece
	/// counts the square as a capture. Example: at index 10 with a roll of 4, with 11 and 12 empty
	/// and an enemy on 13, dichuyen is 3, so the roll is refused.
	/// </summary>
	void CheckStep()
	{
		
		if(_RaQuan)
		{
			int tempDi = 0;
			int _currentPos = home.Path.IndexOf(transform.parent);

			int _tempStep = _currentPos + DiceSwipeControl.Instance.CurrentValueXiNgau;

			// Clamping to the last square means a roll that overshoots the path gives a dichuyen
			// smaller than the roll, so the move is refused.
			if(_tempStep >= home.Path.Count) _tempStep = home.Path.Count - 1;
			for (int i = _currentPos + 1; i <= _tempStep; i++) 
			{
				if(home.Path[i].childCount != 0)
				{
					if(Mau.Equals(home.Path[i].GetChild(0).GetComponent<CaNgua>().Mau)) 
					{

						dichuyen = tempDi;
						return;
					}
					else
					{
						tempDi += 1;
						dichuyen =tempDi;
						return;
					}
				}
				else
				{
					tempDi +=1;
				}
			}
			dichuyen = tempDi;
		}
	}
	
	
	public bool CheckAvailable(int _step)
	{
		if(_step == 1 || _step == 6)
		{
			if(!_RaQuan)
			{
				// Entry is blocked only by a piece of the same Mau on StartPoint, because landing
				// on any other piece captures it.
				if(home.StartPoint.childCount >0)
				{
					if(Mau.Equals(home.StartPoint.GetChild(0).GetComponent<CaNgua>().Mau))
						return false;
					else
						return true;
				}
				else
				{
					return true;
				}
			}
			else return CheckMove(_step);
		}
		else
		{
			if(!_RaQuan) return false;
			else return CheckMove(_step);
		}
	}
	bool CheckMove(int _step)
	{
		CheckStep();
		
		if(_step > dichuyen) return false;
		else return true;
	}
	void RaQuan()
	{
		if(_HasAnim)
			anim.Play("Hi");
		_RaQuan = true;
		CurrentTarget = home.StartPoint;
		Move();
	}
	void Move()
	{
		if(_HasAnim)
			anim.Play("Run");
		transform.GetChild(0).LookAt(CurrentTarget.position);
		iTween.ValueTo(gameObject,iTween.Hash("time",0.5f,"from",transform.position,"to",CurrentTarget.position,"easetype",iTween.EaseType.linear,
		                                      "onupdate","ApplyMove","oncomplete","CompleteMove"));
	}
	void ApplyMove(Vector3 v3)
	{
		transform.position = v3;
	}
	void CompleteMove()
	{
		if(_HasAnim)
		{
			anim.Play("Idle");
			// Turns the model toward the next square unless the target is the last entry in Path.
			if(home.Path.IndexOf(CurrentTarget) + 1 != home.Path.Count)
				transform.GetChild(0).LookAt(home.Path[home.Path.IndexOf(CurrentTarget) + 1].position);
		}
		if(CurrentTarget.childCount > 0)
		{
			if(!Mau.Equals(CurrentTarget.GetChild(0).GetComponent<CaNgua>().Mau))
			{
				DaNgua();
			}
			else
			{
				transform.SetParent(CurrentTarget);
			}
		}
		else
		{
			transform.SetParent(CurrentTarget);
		}
		// Landing on the final Path entry retires the piece through Home.NguaVeDich before the
		// turn passes.
		if(CurrentTarget == home.Path[home.Path.Count-1])
		{
			home.NguaVeDich(gameObject);
		}
		GameController.share.NextTurn();
	}
	void DaNgua()
	{
		CurrentTarget.GetChild(0).GetComponent<CaNgua>().VeChuong();
		transform.SetParent(CurrentTarget);
	}
	public void VeChuong()
	{
		if(_HasAnim)
			anim.Play("Idle");
		_RaQuan = false;
		transform.SetParent(ParentOrr);
		transform.localPosition = PosOrr;
	}
	public void AnimHi()
	{
		if(_HasAnim)
			anim.Play("Hi");
	}
	
}
