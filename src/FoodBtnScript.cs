/*
 * A food or drink button that holds a remaining count shown as digit sprites. A click toggles a
 * selected flag, changes drink art to match, and passes this button to _Parent's _FunctionName
 * through SendMessage. Non-snack buttons are dimmed and refuse clicks at zero count, and may open
 * the "UsedUp" tutorial.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

public class FoodBtnScript : MonoBehaviour,IPointerClickHandler {

	private string Type;
	public GameObject _Parent;
	public string _FunctionName;
	public int FoodName ;
	public int _Index ;
	private bool clickFlag = false;
	private int count = 0 ;
	private float m_scale = 1.0f;

	/// <summary>
	/// Setting this also refreshes the drink sprite to match the new selection.
	/// </summary>
	public bool ClickFlag {
		get{ return clickFlag;}
		set{ clickFlag = value ; ClickFoodBtn ();}
	}

	public string FoodType {
		get{ return Type;}
		set{ Type = value; }
	}

	/// <summary>
	/// Setting the count always redraws the digits.
	/// </summary>
	public int FoodCount{
		get { return count; }
		set { 
			count = value;
			ViewCount ();
		}
	}

	/// <summary>
	/// Does nothing at zero. Reaching zero dims a non-snack button to 0.6 alpha, and only
	/// non-snacks redraw their digits.
	/// </summary>
	public void DecreaseCount(){
		if (count > 0) {
			count--;
			if (count <= 0) {
				if (Type != "Snack") {
					GetComponent<Image> ().color = new Color (1, 1, 1, 0.6f);
				}
			}
			if (Type != "Snack") {
				ViewCount ();
			}
		}
	}

	// Use this for initialization
	void Start () {
		m_scale = GetComponent<RectTransform> ().localScale.x;
		if (GetComponent<AudioSource> () == null) {
			gameObject.AddComponent<AudioSource> ();
		}
		AudioSource audio = gameObject.GetComponent<AudioSource> ();
		audio.rolloffMode = AudioRolloffMode.Custom;
		audio.spread = 360f;
		audio.maxDistance = 60 * 60;
		GetComponent<AudioSource> ().enabled = GameData.SoundFlag;
		GetComponent<AudioSource> ().clip = (AudioClip)Resources.Load ("sound/buttondown");
	}

	private void ClickFoodBtn(){

		if (Type == "Drink") {
			// Uses the text after the first underscore in the sprite name: "drink_3" becomes
			// "tickDrink_3" from S_gamefood when selected and "drink_3" from S_publicdrink when
			// not. The name must contain an underscore.
			string str0 ="drink_"+GetComponent<Image>().sprite.name.Split('_')[1];
			string str2 = "tickDrink_" + GetComponent<Image> ().sprite.name.Split ('_') [1];
			if (clickFlag) {
				GetComponent<Image> ().sprite = GameData.SpriteIndex (GameData.S_gamefood, str2);
				GetComponent<Image> ().SetNativeSize ();
			} else {
				GetComponent<Image> ().sprite = GameData.SpriteIndex (GameData.S_publicdrink, str0);
				GetComponent<Image> ().SetNativeSize ();
			}
		}
	}

	public void OnPointerClick(PointerEventData eventdata){
		// At zero count a non-snack may start the tutorial once, pausing the game by clearing
		// StartFlag, then ignores the click. Snacks fall through.
		if (count <= 0) {
			if (GameData.TutorialFlag ("UsedUp") == false && Type != "Snack") {
				GameObject gcp = GameObject.Find ("GameControllerPanel");
				GameObject Tut = gcp.GetComponent<GameSceneController>().TutorialPanel;
				gcp.GetComponent<GameSceneController>().StartFlag = false;
				GameObject go = GameObject.Find ("market_phone");
				Tut.SetActive (true);
				Tut.GetComponent<TutorialController> ().TutName = "UsedUp";
				Tut.GetComponent<TutorialController> ().TUTBUTTON = go;
				Tut.GetComponent<TutorialController> ().METHODBTNSCRIPT = go.GetComponent<ButtonScript> ();
				Tut.GetComponent<TutorialController> ().InitTutorialPanel ();
			}
			if (Type != "Snack") {
				return;
			}
		}
		// Toggles through the property so the drink art is updated before the parent hears of the
		// click.
		ClickFlag = !clickFlag;

		if (Type != "Drink") {
			ClickAnim ();
		}

		if (_Parent != null) {
			_Parent.SendMessage (_FunctionName, this, SendMessageOptions.DontRequireReceiver);
		}
	}

	private void ViewCount(){
		int num = transform.childCount;
		// Removes child 0 each pass, because destroyed children leave at once.
		for (int i = 0; i < num; i++) {
			DestroyImmediate (transform.GetChild (0).gameObject);
		}
		GameObject _go = GameData.NumberSprite (GameData.S_N_num,count.ToString());
		_go.transform.SetParent (transform);
		Vector2 vec = GetComponent<RectTransform> ().sizeDelta;
		// Places the digits at half the width right and half the height down from the pivot.
		_go.GetComponent<RectTransform> ().localPosition = new Vector3 (vec.x / 2.0f, -vec.y / 2, 0f);
		_go.GetComponent<RectTransform> ().localScale = new Vector3 (1.0f, 1.0f, 1.0f);
	}

	private void ClickAnim(){
	}

	// Update is called once per frame
	void Update () {
		// Reapplies the alpha every frame, so any count change is reflected. Snacks are never
		// recoloured.
		if (count <= 0) {
			if (Type != "Snack") {
				GetComponent<Image> ().color = new Color (1, 1, 1, 0.6f);
			}
		} else {
			if (Type != "Snack") {
				GetComponent<Image> ().color = new Color (1, 1, 1, 1.0f);
			}
		}
	}
}
