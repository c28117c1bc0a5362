/*
 * While the static autoCameraState flag holds, turns this object ten degrees per second around Y.
 */
using UnityEngine;

public class AutoCamera : MonoBehaviour {
	//カメラ回転実行判定
	public static bool autoCameraState = true;

	void Update () {
		//カメラの回転
		if (autoCameraState) {
			transform.eulerAngles += Vector3.up * Time.deltaTime * 10;
		}
	}
}
