using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class GameTests {
	static readonly Vector3[] faces = { new Vector3(90, 0, 0), new Vector3(0, 0, 90), new Vector3(180, 0, 0), Vector3.zero, new Vector3(0, 0, 270), new Vector3(270, 0, 0) };

	[Fact]
	public void DiceReadsTheFaceTurnedUp() {
		var dice = new GameObject().AddComponent<Dice>();
		for (int face = 1; face <= 6; face++) {
			dice.transform.eulerAngles = faces[face - 1] + new Vector3(0, 90, 0);
			Assert.Equal(face, dice.GetDiceCount());
		}
	}
}
