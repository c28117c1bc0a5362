/*
 * Sets this object's Animator State to 1 while judgment is active and 0 otherwise, and while
 * PointsControl.trick is also set, feeds the accumulated seconds into its "time" parameter.
 */
using UnityEngine;

public class AnimationPlay : MonoBehaviour {
	//Judgment オブジェクト
	public GameObject judgment;

	//自身のアニメーター
	private Animator animator;

	//Stateが1の時の経過時間
	private float timer;

	void Start () {
		animator = GetComponent<Animator>();
	}

	void Update () {
		//judgmentがアクティブ
		//アニメーターのStateを1にする
		if(judgment.activeSelf){
			animator.SetInteger("State",1);
			//正解した時
			if (PointsControl.trick) {
				//経過時間を記録
				timer += Time.deltaTime;
				//経過時間をアニメーターに渡す
				animator.SetFloat("time", timer);
			}
		}
		else{	//judgmentがアクティブ化されていない
			animator.SetInteger("State",0);
		}
	}
}
