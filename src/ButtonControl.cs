/*
 * Runs the title, settings, play and retry screens of the scene and hands the chosen settings to
 * play through static fields. Start picks one of two entry paths: after ReButtonClick sets
 * restartState and reloads scene 0, it goes straight into play with the previous SetData values;
 * otherwise it shows the start screen with the camera auto-rotating. The settings buttons write
 * SetData.setData0, setData1 and setData2, and GameStartClick then uses setData1 both to choose
 * how many positions trickPointNumber is drawn from and to index which points group is shown.
 * Nearly every handler plays a sound through the SEControl object found by name, and banner
 * visibility follows which panel is open.
 */
using UnityEngine;
using UnityEngine.UI;
using System;
using Random = UnityEngine.Random;

public class ButtonControl : MonoBehaviour {
	//ボタンや説明のキャンバスをインスペクタ上で指定
	public Canvas startCanvas;
	public Canvas setCanvas;
	public Canvas gameCanvas;
	public Canvas restartCanvas;

	//プレイヤーの背景UIをインスペクタ上で指定
	public GameObject PlayersBackground;
	//ルールのUIの背景をインスペクタ上で指定
	public Image ruleBackground;

	//ルールか情報かウィンドウ内のオブジェクトを変更する
	public GameObject ruleMask;
	public GameObject infoMask;

	//各セットボタンのパターンをインスペクタ上で指定
	public Image[] setButton0;
	public Image[] setButton1;

	//プレイヤー人数のTextをインスペクタ上で指定
	public Text setData2Text;

	//剣や当たり判定のRectの親オブジェクトをインスペクタ上で指定
	public GameObject swordRect;

	//各@の親オブジェクトをインスペクタ上で指定
	public GameObject[] points;

	//"AdControl"システム内のオブジェクトを入れるオブジェクトの宣言
	public GameObject adControl;

	//剣がささっていない時のみ失敗ボタンを表示するためのImage
	public Image restartControl;

	//gameOver判定を受け取るオブジェクト
	public GameObject judgment;

	//PlayerBackgroundと同じオブジェクトを指定
	public GameObject playersBackground;

	//剣がささっていない時のみ失敗ボタン表示の判定
	public static bool restartState = false;

	void Start () {
		//"AdControl"システム内のオブジェクトを取得
		adControl = GameObject.Find("AdControl");

		//乱数のシードを設定する
		Random.seed = Guid.NewGuid ().GetHashCode ();

		//restartStateがtrueの時
		if (restartState) {
			//各表示設定を行う
			startCanvas.enabled = false;
			// Static fields survive the scene reload, so restartState set by ReButtonClick lands
			// here and play resumes with the setData1 chosen last time, without passing through
			// the settings screen.
			gameCanvas.enabled = true;
			AutoCamera.autoCameraState = false;
			PlayersBackground.SetActive (true);

			//前回と同じ設定で当たり判定のRectの配置をランダムで決める
			if (SetData.setData1 == 0) {
				// setData1 values 0 to 4 map to 24, 12, 6, 3 and 2 positions; the int Random.Range
				// excludes its upper bound, so setData1 = 2 draws trickPointNumber from 0 to 5.
				PointsControl.trickPointNumber = Random.Range (0, 24);
			}
			if (SetData.setData1 == 1) {
				PointsControl.trickPointNumber = Random.Range (0, 12);
			}
			if (SetData.setData1 == 2) {
				PointsControl.trickPointNumber = Random.Range (0, 6);
			}
			if (SetData.setData1 == 3) {
				PointsControl.trickPointNumber = Random.Range (0, 3);
			}
			if (SetData.setData1 == 4) {
				PointsControl.trickPointNumber = Random.Range (0, 2);
			}
			Debug.Log (PointsControl.trickPointNumber);
			// setData1 also indexes points, so points needs an entry for every setData1 value the
			// settings buttons can produce.
			points [SetData.setData1].SetActive (true);

			//失敗ボタンを非表示にする
			restartCanvas.enabled = false;
		}
		//restartStateがfalseの時
		else{
			//各表示設定を行う
			startCanvas.enabled = true;
			gameCanvas.enabled = false;
			AutoCamera.autoCameraState = true;
		}

		//セットUIを非表示にする
		setCanvas.enabled = false;

		//ルールUIを非表示にする
		ruleBackground.enabled = false;

		//セットボタンの各パターンを全て通常の色にした後、初期値のみ押下状態の色に変える
		for (int i = 0; i < setButton0.Length; i++) {
			setButton0 [i].color = Color.gray;
		}
		// The white defaults, index 0 and index 1, match the setData0 = 0 and setData1 = 1 values
		// that RestartButtonClick restores.
		setButton0 [0].color = Color.white;
		for (int i = 0; i < setButton1.Length; i++) {
			setButton1 [i].color = Color.gray;
		}
		setButton1 [1].color = Color.white;

		//バナーAdを表示する
		adControl.GetComponent<AdBanner> ().ShowBanner ();
	}

	//スタートボタンが押された時
	public void StartClick(){
		startCanvas.enabled = false;
		setCanvas.enabled = true;
		// SEControl is looked up by name on every call; sound 0 is used for screen changes, 1 for
		// settings buttons and 2 for the rule panel.
		GameObject.Find ("SEControl").GetComponent<SEControl> ().SEPlay (0);
	}

	//ルール表示ボタンが押された時
	public void RuleOpenClick(){
		// The banner is hidden while the rule panel is open and shown again by RuleCloseClick;
		// ruleMask and infoMask decide which content the shared panel shows.
		adControl.GetComponent<AdBanner> ().HideBanner ();
		ruleBackground.enabled = true;
		ruleMask.SetActive (true);
		infoMask.SetActive (false);
		GameObject.Find ("SEControl").GetComponent<SEControl> ().SEPlay (2);
	}

	//説明表示ボタンが押された時
	public void InfoOpenClick(){
		adControl.GetComponent<AdBanner> ().HideBanner ();
		ruleBackground.enabled = true;
		ruleMask.SetActive (false);
		infoMask.SetActive (true);
		GameObject.Find ("SEControl").GetComponent<SEControl> ().SEPlay (2);
	}

	//ルール消去ボタンが押された時
	public void RuleCloseClick(){
		adControl.GetComponent<AdBanner> ().ShowBanner ();
		ruleBackground.enabled = false;
		GameObject.Find ("SEControl").GetComponent<SEControl> ().SEPlay (2);
	}

	//やめるボタンが押された時
	public void ReClick(){
		startCanvas.enabled = true;
		setCanvas.enabled = false;
		GameObject.Find ("SEControl").GetComponent<SEControl> ().SEPlay (0);
	}

	//セットボタン1のいずれかが押された時
	public void SetButton0Click(int n){
		//セットボタンの各パターンを全て通常の色にした後、押したもののみ押下状態の色に変える
		for (int i = 0; i < setButton0.Length; i++) {
			setButton0 [i].color = Color.gray;
		}
		// n comes from the caller and must be a valid index into setButton0; the same number
		// becomes setData0.
		setButton0 [n].color = Color.white;

		//setData0を押されたものの番号とする
		SetData.setData0 = n;
		GameObject.Find ("SEControl").GetComponent<SEControl> ().SEPlay (1);
	}

	//セットボタン2のいずれかが押された時
	public void SetButton1Click(int n){
		//セットボタンの各パターンを全て通常の色にした後、押したもののみ押下状態の色に変える
		for (int i = 0; i < setButton1.Length; i++) {
			setButton1 [i].color = Color.gray;
		}
		setButton1 [n].color = Color.white;
	
		//setData1を押されたものの番号とする
		SetData.setData1 = n;
		GameObject.Find ("SEControl").GetComponent<SEControl> ().SEPlay (1);
	}

	//セットボタン3のいずれかが押された時
	public void SetButton2Click(int n){
		//setData2に代入された数だけ変化させる
		SetData.setData2 += n;

		//2未満もしくは24超の人数にならないための処理
		if (SetData.setData2 < 2) {
			// Example: with 23 players and n = +5 the sum 28 is cut to 24; with 2 players and n =
			// -1 the sum 1 is raised back to 2.
			SetData.setData2 = 2;
		} else if(SetData.setData2 > 24){
			SetData.setData2 = 24;
		}

		//Textの表示をプレイ人数に比例させる
		setData2Text.text = SetData.setData2.ToString () + "人";
		GameObject.Find ("SEControl").GetComponent<SEControl> ().SEPlay (1);
	}

	//ゲームスタートボタンが押された時
	public void GameStartClick(){
		//バナーAdを表示し直す
		adControl.GetComponent<AdBanner> ().HideBanner ();
		adControl.GetComponent<AdBanner> ().ShowBanner ();

		//各表示設定を行う
		setCanvas.enabled = false;
		gameCanvas.enabled = true;
		PlayersBackground.SetActive (true);
		// Turning autoCameraState off also lets CameraControl fade the finger marker out whenever
		// no touch is held.
		AutoCamera.autoCameraState = false;

		//カメラの位置が回転後に余っている場合に0にする
		GameObject.Find ("CameraCenter").transform.localRotation = Quaternion.identity;

		//各セットボタン1の選択によって当たり判定のRectの配置をランダムで決める
		if (SetData.setData1 == 0) {
			// Same mapping as in Start; a setData1 outside 0 to 4 leaves trickPointNumber at its
			// previous value.
			PointsControl.trickPointNumber = Random.Range (0, 24);
		}
		if (SetData.setData1 == 1) {
			PointsControl.trickPointNumber = Random.Range (0, 12);
		}
		if (SetData.setData1 == 2) {
			PointsControl.trickPointNumber = Random.Range (0, 6);
		}
		if (SetData.setData1 == 3) {
			PointsControl.trickPointNumber = Random.Range (0, 3);
		}
		if (SetData.setData1 == 4) {
			PointsControl.trickPointNumber = Random.Range (0, 2);
		}

		//各セットボタン1の選択によって剣や当たり判定Rectを表示する
		points [SetData.setData1].SetActive (true);
		GameObject.Find ("SEControl").GetComponent<SEControl> ().SEPlay (0);
	}

	//正解時の剣等を表示しているRectを消去した時
	public void SwordRectClose(){
		//当たり部分の@を緑色から白色に変えるのと見えなくする
		PointsControl.targetPoint.GetComponent<SpriteRenderer> ().color = Color.white;
		// PointsControl.targetPoint must already be set before this runs; its Point gets
		// swordState cleared and its sword mesh hidden.
		PointsControl.targetPoint.GetComponent<Point>().swordState = false;
		PointsControl.targetPoint.GetComponent<Point>().sword.GetComponent<MeshRenderer>().enabled = false;

		//正解時の剣等を表示しているRectを見えなくする
		swordRect.SetActive (false);
	}

	//同じ条件でプレイするボタンが押された時
	public void ReButtonClick (){
		//プレイ状態を元に戻すため各表示設定を行う
		PointsControl.gameOver = false;
		// These statics persist across LoadLevel, so they are cleared first or the reloaded scene
		// would start with them still set.
		PointsControl.trick = false;
		restartState = true;

		//Adをプレイシーンに合わせるのと元のシーンに戻す
		adControl.GetComponent<AdBanner> ().HideBanner ();
		adControl.GetComponent<AdBanner> ().ShowBanner ();
		// Reloads scene 0; its Start then sees restartState true and takes the direct-to-play
		// branch.
		Application.LoadLevel (0);
	}

	//新しい条件でプレイするボタンが押された時
	public void RestartButtonClick (){
		//元のシーンの表示に明示的に戻すための各表示設定を行う
		PointsControl.gameOver = false;
		// With restartState false and the settings back at their defaults, the reloaded Start
		// shows the start screen with buttons highlighted to match.
		PointsControl.trick = false;
		restartState = false;
		//プレイ条件も戻す
		SetData.setData0 = 0;
		SetData.setData1 = 1;
		SetData.setData2 = 2;

		//Adをシーンに合わせるのと元に戻す
		adControl.GetComponent<AdBanner> ().HideBanner ();
		// The banner is only hidden here because Start shows it again after the reload.
		Application.LoadLevel (0);
	}

	//剣がささっていない時に失敗ボタンを表示する関数
	public void RestartCanvasOpen(){
		// The sound plays even when the checks below keep the retry canvas hidden.
		GameObject.Find ("SEControl").GetComponent<SEControl> ().SEPlay (0);
		//全てが以下の条件の時
		//restartControlが見えていない
		//judgmentが非アクティブ
		//playersBackgroundが非アクティブ
		//剣等を表示しているRectが見えていない
		//とする
		if (!restartControl.enabled && !judgment.activeSelf && !playersBackground.activeSelf && !swordRect.activeSelf) {
			//以上が成立したら失敗ボタンを表示
			restartCanvas.enabled = true;
		}
	}

	//失敗ボタンを見えなくするためのボタン
	public void RestartCanvasClose(){
		GameObject.Find ("SEControl").GetComponent<SEControl> ().SEPlay (0);
		restartCanvas.enabled = false;
	}
}
