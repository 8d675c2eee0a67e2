/*
 * Makes this object follow the Player along the x axis: beyond 1.5 units it walks toward the
 * player at 1.5 units per second, and within range it paces back and forth across the player with
 * chained 3-second DOTween legs. isMove keeps Update from starting a second tween while a chain of
 * legs runs, and the Spine skeleton is flipped to face the direction of travel.
 */
using DG.Tweening;
using UnityEngine;

public class TinkerController : MonoBehaviour {
	public GameObject Player;
	private float distance;
	private bool isMove;
	private Tween _tweenMove;

	// Use this for initialization
	void Start () {

	}

	// Update is called once per frame
	void Update () {

		distance = Mathf.Abs (this.transform.position.x - Player.transform.position.x);

		if (distance > 1.5f) 
		{
			// Going out of range cancels the pacing chain and clears isMove, so a new chain starts
			// once the object is back in range.
			_tweenMove.Kill (false);
			isMove = false;
			if (this.transform.position.x < Player.transform.position.x) 
			{
				this.transform.Translate (Vector2.right * 1.5f * Time.deltaTime); 
				this.GetComponent<Spine.Unity.SkeletonAnimation> ().skeleton.FlipX = true;

			} 
			else 
			{
				this.transform.Translate (-Vector2.right * 1.5f * Time.deltaTime);
				this.GetComponent<Spine.Unity.SkeletonAnimation> ().skeleton.FlipX = false;
			}
		}
		else 
		{
			if (!isMove) 
			{
				if (this.transform.position.x < Player.transform.position.x) 
				{
					// Example: at x 3 with the player at x 4, the object moves to x 5, crossing to
					// the player's far side.
					_tweenMove = this.transform.DOMoveX (Player.transform.position.x + 1.5f, 3f).SetEase(Ease.Linear).OnComplete (FlipMove);
					this.GetComponent<Spine.Unity.SkeletonAnimation> ().skeleton.FlipX = true;
				} 
				else 
				{
					_tweenMove = this.transform.DOMoveX (Player.transform.position.x - 1.5f, 3f).SetEase(Ease.Linear).OnComplete (FlipMove);
					this.GetComponent<Spine.Unity.SkeletonAnimation> ().skeleton.FlipX = false;
				}
				isMove = true;
			} 
		}
	}

	void FlipMove () {
		if (this.transform.position.x < Player.transform.position.x) 
		{
			_tweenMove = this.transform.DOMoveX (Player.transform.position.x + 1.5f, 3f).SetEase(Ease.Linear).OnComplete (FlipMove);
			this.GetComponent<Spine.Unity.SkeletonAnimation> ().skeleton.FlipX = true;
		} 
		else 
		{
			_tweenMove = this.transform.DOMoveX (Player.transform.position.x - 1.5f, 3f).SetEase(Ease.Linear).OnComplete (FlipMove);
			this.GetComponent<Spine.Unity.SkeletonAnimation> ().skeleton.FlipX = false;
		}
		isMove = true;
	
	}

}
