/*
 * Rotates this object relative to its starting local rotation while the screen is held, and fades
 * a finger marker in under the touch and out after release. Update rotates only when gameCanvas is
 * shown and both swordRect and judgment are inactive, so input is ignored on other screens and
 * while a sword or judgment is displayed. rotationX and rotationY accumulate across frames and are
 * limited by ClampAngle before being composed onto originalRotation. The fade-out waits for
 * AutoCamera.autoCameraState to be false, which ButtonControl sets when play begins.
 */
using UnityEngine;
using UnityEngine.UI;

//タップ操作でカメラを回転させるクラス
public class CameraControl : MonoBehaviour {
	//回る軸を一つ、もしくは二つから決められるための変数
	public enum RotationAxes {
		MouseXAndY = 0,
		MouseX = 1,
		MouseY = 2
	}

	//軸を変更するためのインスペクタ上で呼び出せるオブジェクト
	public RotationAxes axes = RotationAxes.MouseXAndY;
	//X軸の視点の変更値
	public float sensitivityX = 15F;
	//Y軸の視点の変更値
	public float sensitivityY = 15F;
	//X軸に関する角度の制限
	public float minimumX = -360F;
	public float maximumX = 360F;
	//Y軸に関する角度の制限
	public float minimumY = -60F;
	public float maximumY = 60F;
	//回した時のX軸変量を表す
	float rotationX = 0F;
	//回した時のY軸変量を表す
	float rotationY = 0F;
	//カメラの位置情報
	Quaternion originalRotation;

	//フィンガーポイントのインスペクタ上で呼び出せるオブジェクト
	public Image fingerPos;
	//フィンガーポイントの不透明度
	private float a;

	//ゲームフレームのインスペクタ上で呼び出せるオブジェクト
	public Canvas gameCanvas;
	//剣や判定部分を表示しているRectオブジェクト
	public GameObject swordRect;
	//judgmentオブジェクト
	public GameObject judgment;
	//プレイヤー背景用のオブジェクト
	public GameObject PlayersBackground;

	void Start(){
		// Captured once, so each frame's rotation is rebuilt from this base rather than stacked on
		// the previous frame's.
		originalRotation = transform.localRotation;
	}
	/*------------------------------------------------------------------------------------*/
	//角度制限の関数
	/*------------------------------------------------------------------------------------*/
	public static float ClampAngle (float angle, float min, float max)
	{
		//-360度未満の場合360加える
		if(angle < -360f){
			// Only one full turn is added or removed, so -400 becomes -40 before Mathf.Clamp; with
			// the default Y limits, 100 is then cut to 60.
			angle += 360f;
		}
		//360度を超える場合360減らす
		if(angle > 360f){
			angle -= 360f;
		}
		//Mathf.Clamp:角度をminとmaxの範囲に収める
		return Mathf.Clamp (angle, min, max);
	}

	/*------------------------------------------------------------------------------------*/
	//入力によって動作を変える関数
	/*------------------------------------------------------------------------------------*/
	void Update ()
	{
		//以下が全て成立した時
		//1 画面タップ中
		//2 GameCanvasが見えている
		//3 swordRectが見えていない (剣が刺さっていない)
		//4 judgmentが見えていない (グレー表示が消え、行えるゲーム動作が画面タップのみになっている状態)
		if (Input.GetMouseButton(0) && gameCanvas.enabled && !swordRect.activeSelf && !judgment.activeSelf) 
		{
			//指の位置にフィンガーポイントを置く
			fingerPos.rectTransform.position = Input.mousePosition;

			//aを1秒あたり1ずつ増やす
			//フィンガーポイントの不透明度も同じように増やす
			if (a < 0.8f) {
				// The alpha is applied before a grows, and a stops rising once it reaches 0.8,
				// after about 0.8 seconds of holding.
				fingerPos.color = new Color (1, 1, 1, a);	
				a += 1f * Time.deltaTime;	
			}

			//軸をX、Yから決めた時
			if (axes == RotationAxes.MouseXAndY)
			{
				// deltaPosition is the finger's pixel movement since the last frame; 2 pixels at
				// sensitivity 15 adds 30 degrees. With no touch (a mouse), the mouse axes stand in.
				Vector2 delta = Input.touchCount > 0 ? Input.GetTouch(0).deltaPosition : new Vector2(Input.GetAxis ("Mouse X"), Input.GetAxis ("Mouse Y"));
				rotationX += delta.x * sensitivityX;
				//上で定義した関数の呼び出し
				rotationX = ClampAngle (rotationX, minimumX, maximumX);
				rotationY += delta.y * sensitivityY;
				rotationY = ClampAngle (rotationY, minimumY, maximumY);
				// Composed as originalRotation * yaw * pitch, so the pitch turns about the axis
				// left after the yaw.
				Quaternion xQuaternion = Quaternion.AngleAxis (rotationX, Vector3.up);
				Quaternion yQuaternion = Quaternion.AngleAxis (rotationY, -Vector3.right);

				transform.localRotation = originalRotation * xQuaternion * yQuaternion;
			}
			else
			{
				//軸をX軸のみから決めた時
				if (axes == RotationAxes.MouseX)
				{
					// The single-axis modes read only the mouse axes, not the touch deltaPosition
					// used above.
					rotationX += Input.GetAxis ("Mouse X") * sensitivityX;
					rotationX = ClampAngle (rotationX, minimumX, maximumX);
					Quaternion xQuaternion = Quaternion.AngleAxis (rotationX, Vector3.up);
					transform.localRotation = originalRotation * xQuaternion;
				}
					//または軸をY軸のみから決めた時
				else
				{
					rotationY += Input.GetAxis ("Mouse Y") * sensitivityY;
					rotationY = ClampAngle (rotationY, minimumY, maximumY);
					// A negated angle about right gives the same rotation as the positive angle
					// about -right used in the two-axis mode.
					Quaternion yQuaternion = Quaternion.AngleAxis (-rotationY, Vector3.right);
					transform.localRotation = originalRotation * yQuaternion;
				}
			}
		}
			//画面タップ状態ではなくなった時
			//Autoカメラが回転動作を行っていない
			//fingerPointが見えている
		else if (!AutoCamera.autoCameraState && a > 0)
		{
			//先ほどのa増大と逆の処理
			//不透明度を落とす
			fingerPos.color = new Color (1, 1, 1, a);
			// a falls toward 0, possibly a little below on the last frame, which ends this branch
			// until the next touch.
			a -= 1f * Time.deltaTime;
		}
	}
}
