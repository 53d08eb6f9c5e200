/*
 * Lowers the score by a bomb's hit count, passing it negated to ScoreManager.AddScore.
 */
using UnityEngine;

public class BombAffecter : MonoBehaviour
{
	public void BombHit(int theHitCount) {
		ScoreManager.AddScore(-theHitCount);
	}
}
