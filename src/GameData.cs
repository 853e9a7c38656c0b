/*
 * Holds the game's runtime state as static fields and offers stateless helpers used across scenes.
 * Progress, currencies, upgrade and claim flags and tutorial entries live here. GameSaveController
 * copies a subset into a GameSavedata object on save and assigns the saved objects back on load,
 * so the array sizes here and in GameSavedata must agree. The lookup helpers scan these
 * collections by exact string match. The UI helpers build digit sprites, start NGUI position and
 * scale tweens, and map positions into a 640 by 1136 layout.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

static public class GameData {
	/// <summary>
	/// The save code never writes this field, unlike LastLevelIndex, so it starts at 0 on each run.
	/// </summary>
	static public int LevelIndex;
	static public int LastLevelIndex;
	static public int CashCount;
	static public int CoinCount;
	/// <summary>
	/// 24 is the energy cap. On load the count is clamped to 0..24, and time-based restore runs
	/// only while it is below 24.
	/// </summary>
	static public int PowerCount = 24;
	/// <summary>
	/// Reference time for energy restore. The load code moves it forward in 5-minute steps as it
	/// adds points.
	/// </summary>
	static public DateTime PowerTime;
	/// <summary>
	/// One entry per level, 180 levels in all. The load code sums the first LastLevelIndex entries
	/// into TotalStarCount.
	/// </summary>
	static public int[] LevelStars = new int[180];
	static public int StarCount;

	static public int TotalStarCount;
	static public int HaveStar;

	static public int LanguageIndex = 0;
	/// <summary>
	/// True when the exact name is in UpgradeRamen. The scan is linear and case-sensitive, and an
	/// empty list gives false.
	/// </summary>
	static public bool NewNoodleView(string NoodleName){
		for(int i=0;i<UpgradeRamen.Count;i++){
			if(UpgradeRamen[i]==NoodleName){
				return true;
			}
		}
		return false;
	}
	/// <summary>
	/// Same scan over the fixed 15-slot UpgradeDrink array. Slots that were never filled hold null.
	/// </summary>
	static public bool NewDrinkView(string DrinkName){
		for(int i=0;i<UpgradeDrink.Length;i++){
			if(UpgradeDrink[i]==DrinkName){
				return true;
			}
		}
		return false;
	}

	static public bool LockClickFlag = false;
	static public Vector2 Can_Size;
	/// <summary>
	/// Indexed per customer (8), ramen (82) and drink (15). GameSavedata declares the same sizes,
	/// and loading replaces these arrays with the saved ones.
	/// </summary>
	static public bool[] UpgradeCustomerFlag = new bool[8];
	static public bool[] UpgradeRamenFlag = new bool[82];
	static public bool[] UpgradeDrinkFlag = new bool[15];

	static public bool[] ClaimCustomerFlag = new bool[8];
	static public bool[] ClaimRamenFlag = new bool[82];
	static public bool[] ClaimDrinkFlag = new bool[15];

	/// <summary>
	/// These are saved and restored by reference, so after a load these fields point at the
	/// deserialized collections.
	/// </summary>
	static public List<string> UpgradeRamen = new List<string>();
	static public string[] UpgradeDrink = new string[15];
	static public List<int> UpgradeCustomer = new List<int>();

	/// <summary>
	/// True once TutName is in TutorialText. That list is saved, so an entry added before a save is
	/// still found after the next load.
	/// </summary>
	static public bool TutorialFlag(string TutName){
		for(int i=0;i<TutorialText.Count;i++){
			if(TutorialText[i]==TutName){
				return true;
			}
		}
		return false;
	}

	static public int AchievementCount = 0;
	static public int UpgradeMatCount = 0;
	/// <summary>
	/// 40 material slots and 7 kitchen slots. For a new game, the load code sets five of the
	/// kitchen slots to 1.
	/// </summary>
	static public int[] MaterialUpgradeList = new int[40];
	static public int[] KitchenUpgrade = new int[7];
	/// <summary>
	/// Jagged array: only the outer 7 slots are allocated here, and each inner array stays null
	/// until something assigns it.
	/// </summary>
	static public KitUpgrade[][] KitUpgradeList = new KitUpgrade[7][];

	static public List<string> TutorialText = new List<string>();

	static public bool AchievementPanelFlag = false;
	static public bool MaterialPanelFlag = false;

	static public List<_RAMEN> RamenList = new List<_RAMEN>();
	static public List<Drinks> DrinkList = new List<Drinks>();
	static public List<_Guest> GuestList = new List<_Guest>();
	static public List<Vector2> LevelBtnPos = new List<Vector2>();

	/// <summary>
	/// Only the outer 180 slots exist here; each inner array is null until assigned.
	/// </summary>
	static public int[][] LevelNoodleviewList = new int[180][];
	static public List<FoodCost > FoodCost = new  List<FoodCost> ();
	static public List<int> NewnoodleViewList = new List<int>();

	/// <summary>
	/// 12 slots, each holding a null list until assigned.
	/// </summary>
	static public List<Vector2>[] FoodOnWorkBench = new List<Vector2>[12];

	static public List<Vector2> FoodOnBowl =new List<Vector2>();

	static public int[] LevelScoreNumber = new int[180];

	static public Sprite[] S_addsnack;
	static public Sprite[] S_checked;	
	static public Sprite[] S_closing;	
	static public Sprite[] S_collection;	
	static public Sprite[] S_estimate;	
	static public Sprite[] S_game1;	
	static public Sprite[] S_gamebox;
	static public Sprite[] S_gamefood;	
	static public Sprite[] S_gamesmoke;
	static public Sprite[] S_gametable1;
	static public Sprite[] S_gametable2;	
	static public Sprite[] S_gametable3;
	static public Sprite[] S_guide;	
	static public Sprite[] S_hintbox;	
	static public Sprite[] S_levelbtn;	
	static public Sprite[] S_levelfree;
	static public Sprite[] S_levelui;	
	static public Sprite[] S_lock;
	static public Sprite[] S_lockpoup;	
	static public Sprite[] S_moregame;		
	static public Sprite[] S_noodlebox;
	static public Sprite[] S_pause;
	static public Sprite[] S_phone;	
	static public Sprite[] S_public1;	
	static public Sprite[] S_publicdrink;	
	static public Sprite[] S_publicfoodbtn;
	static public Sprite[] S_publicguest1;	
	static public Sprite[] S_publicguest2;
	static public Sprite[] S_publicguest3;
	static public Sprite[] S_publicguest4;
	static public Sprite[] S_publicramen;
	static public Sprite[] S_publicupgradeimg;
	static public Sprite[] S_reward;	
	static public Sprite[] S_setting;	
	static public Sprite[] S_sjclose;	
	static public Sprite[] S_sjlevel;	
	static public Sprite[] S_soupred;
	static public Sprite[] S_soupyellow;	
	static public Sprite[] S_staraction;	
	static public Sprite[] S_store;	
	static public Sprite[] S_storecash;
	static public Sprite[] S_storecoin;	
	static public Sprite[] S_storepower;
	static public Sprite[] S_top;	
	static public Sprite[] S_upgradefood;	
	static public Sprite[] S_upgradekitchen;	
	static public Sprite[] S_welcome;	
	static public Sprite[] S_N_closing_rewards;	
	static public Sprite[] S_N_closing_Score;	
	static public Sprite[] S_N_count_down;
	static public Sprite[] S_N_free_num;
	static public Sprite[] S_N_green_num;
	static public Sprite[] S_N_level_num;
	static public Sprite[] S_N_num;
	static public Sprite[] S_N_orange_num;
	static public Sprite[] S_N_percent_num;
	static public Sprite[] S_N_pirce_num;
	static public Sprite[] S_N_time_num;
	static public Sprite[] S_N_yellow_num;


	/// <summary>
	/// Three outer slots; the inner arrays are null until assigned.
	/// </summary>
	static public LanguageRes[][] LanguageYindao = new LanguageRes[3][];

	/// <summary>
	/// Returns the first sprite whose name matches exactly, or null when none does. The array and
	/// its entries are expected to be non-null.
	/// </summary>
	static public Sprite SpriteIndex(Sprite[] S_Dummy,string s_Name){
		for(int i=0;i<S_Dummy.Length;i++){
			if(S_Dummy[i].name == s_Name){
				return S_Dummy[i];
			}
		}
		return null;
	}
	static public List<int>[] NoodleInFoodList=new List<int>[82];//음식이 몇번 등장하는지 
	/// <summary>
	/// Parses hex text with an optional 0x or 0X prefix. Each digit is weighted by 16 to the power
	/// of its place from the right. Example: "0x1F" yields "1F", giving 1*16 + 15 = 31. A character
	/// HexAlpha does not know adds -1 times its place weight.
	/// </summary>
	static public int HexToInt(string m_CostStr){
		string T_str = m_CostStr;
		if(m_CostStr.Contains("x")||m_CostStr.Contains("X")){
			// Split on either x character; only the piece after the first one is parsed.
			T_str = m_CostStr.Split('x','X')[1];		
		}
		int p_Value=0;
		for(int i=0;i<T_str.Length;i++){
			p_Value+=HexAlpha(T_str[i])*(int)Mathf.Pow(16,T_str.Length-i-1);
		}
		return p_Value;
	}
	/// <summary>
	/// Maps one hex digit, in either case, to 0..15. Any other character maps to -1.
	/// </summary>
	static private int HexAlpha(char m_Alpha){
		int p_Result=0;
		switch(m_Alpha){
		case '0':
			p_Result = 0;
			break;
		case '1':
			p_Result = 1;
			break;
		case '2':
			p_Result = 2;
			break;
		case '3':
			p_Result = 3;
			break;
		case '4':
			p_Result = 4;
			break;
		case '5':
			p_Result = 5;
			break;
		case '6':
			p_Result = 6;
			break;
		case '7':
			p_Result = 7;
			break;
		case '8':
			p_Result = 8;
			break;
		case '9':
			p_Result = 9;
			break;
		case 'A':
		case 'a':
			p_Result = 10;
			break;
		case 'B':
		case 'b':
			p_Result = 11;
			break;
		case 'C':
		case 'c':
			p_Result = 12;
			break;
		case 'D':
		case 'd':
			p_Result = 13;
			break;
		case 'E':
		case 'e':
			p_Result = 14;
			break;
		case 'F':
		case 'f':
			p_Result = 15;
			break;
		default:
			p_Result = -1;
			break;
		}
		return p_Result;
	}
	/// <summary>
	/// Pads to at least two characters: 7 becomes "07" and 12 stays "12". Every value of 9 or less
	/// takes the leading "0".
	/// </summary>
	static public string NumberToString(int m_Num){
		string p_Result = string.Empty;
		if(m_Num<=9){
			p_Result = "0"+m_Num.ToString();
		}else if(m_Num>=10){
			p_Result = m_Num.ToString();
		}
		return p_Result;
	}
	/// <summary>
	/// Builds a centred row of Image children, one per character of S_num, under a new
	/// RectTransform object named NUMBER. It sizes the parent to the summed widths and returns it;
	/// the caller still has to parent the result.
	/// </summary>
	static public GameObject NumberSprite(Sprite[] S_dummy,string S_num){
		GameObject NUMBER = new GameObject();
		NUMBER.AddComponent<RectTransform>();
		Vector2 size = Vector2.zero;
		NUMBER.name = "NUMBER";
		int len = S_num.Length;
		for(int i=0;i<len;i++){
			GameObject ch = new GameObject();
			ch.transform.SetParent(NUMBER.transform);
			ch.AddComponent<RectTransform>();
			ch.GetComponent<RectTransform>().localScale = new Vector3(1,1,1);
			ch.AddComponent<UnityEngine.UI.Image>();
			// ':', '+' and '%' all share S_dummy[10], so the sprite array needs at least 11
			// entries. Digits use entries 0..9.
			switch(S_num[i]){
			case ':':
			case '+':
			case '%':
				ch.GetComponent<UnityEngine.UI.Image>().sprite = S_dummy[10];
				break;
			default:
				// Subtracting 48 from the character code gives the digit value, e.g. '7' (code 55)
				// gives 7.
				int T_num = System.Convert.ToInt16(S_num[i]) - 48;
				ch.GetComponent<UnityEngine.UI.Image>().sprite = S_dummy[T_num];
				break;
			}
			// SetNativeSize makes sizeDelta the sprite's pixel size, which the layout below reads.
			ch.GetComponent<UnityEngine.UI.Image>().SetNativeSize();
			ch.GetComponent<UnityEngine.UI.Image>().preserveAspect = true;
			float x = ch.GetComponent<RectTransform>().sizeDelta.x;
			size.x+=x;
			// The height is overwritten on each pass, so the parent takes the last character's
			// height.
			size.y = ch.GetComponent<RectTransform>().sizeDelta.y;
			Vector2 nPos = Vector2.zero;
			// Centres the row around x = 0 using the current character's width as the step. Even
			// length 2 with width 20 places the characters at -10 and 10. Odd length 3 places them
			// at -20, 0 and 20.
			if(len%2==0){
				nPos.x = ((float)(i-((float)len/2))*x)+(float)x/2;
			}else if(len%2==1){
				nPos.x = (i-(len/2))*x;
			}
			ch.GetComponent<RectTransform>().localPosition = nPos;
		}
		NUMBER.GetComponent<RectTransform>().sizeDelta = size;
		return NUMBER;
	}
	/// <summary>
	/// LanguageIndex 0 gives "00" and 1 gives "01"; every other index gives "22".
	/// </summary>
	static public string LangFileName{
		get{
			if(LanguageIndex == 0){
				return "00";
			}else if(LanguageIndex == 1){
				return "01";
			}else{
				return "22";
			}
		}
	}
	/// <summary>
	/// Plays the object's existing TweenPosition backwards. It does nothing when the object has
	/// none.
	/// </summary>
	static public void TweenPosReverse(GameObject m_Object){
		if(m_Object.GetComponent<TweenPosition>() == null){
			return;
		}
		m_Object.GetComponent<TweenPosition>().PlayReverse();
	}

	/// <summary>
	/// Same as TweenPosReverse but for TweenScale.
	/// </summary>
	static public void TweenScaleReverse(GameObject m_Object){
		if(m_Object.GetComponent<TweenScale>()==null){
			return;
		}
		m_Object.GetComponent<TweenScale>().PlayReverse();
	}

	/// <summary>
	/// Places the object at FirstPos and animates it over dt seconds. The object gets a
	/// TweenPosition first if it has none.
	/// </summary>
	static public void MoveAnimation(GameObject m_Object,float dt,Vector3 FirstPos,Vector3 LastPos){
		m_Object.transform.localPosition = FirstPos;
		if(m_Object.GetComponent<TweenPosition>() == null){
			m_Object.AddComponent<TweenPosition>();
		}
		m_Object.transform.localPosition = FirstPos;

		// When both positions are equal, the tween's to value is the same point with y = 1136.
		// Playing in reverse then moves the object from y = 1136 back down to FirstPos.
		if(FirstPos == LastPos){			
			m_Object.GetComponent<TweenPosition>().from = FirstPos;
			m_Object.GetComponent<TweenPosition>().to = new Vector3(LastPos.x,1136,LastPos.z);
			m_Object.GetComponent<TweenPosition>().duration = dt;
			m_Object.GetComponent<TweenPosition>().PlayReverse();
		}
		else{
			// Begin tweens from the current local position, which was set to FirstPos above, to
			// LastPos with ease-out.
			TweenPosition.Begin(m_Object, dt,LastPos).method = UITweener.Method.EaseOut;
			m_Object.GetComponent<TweenPosition>().PlayForward();
		}
	}
	/// <summary>
	/// Scales uniformly from First to Last over dt seconds with ease-out. The object must have a
	/// RectTransform, because the first line reads it directly.
	/// </summary>
	static public void ScaleAnimation(GameObject m_Object,float dt, float First,float Last){
		m_Object.GetComponent<RectTransform>().localScale = new Vector3(First,First,First);
		if(m_Object.GetComponent<TweenScale>()==null){
			m_Object.AddComponent<TweenScale>();
		}
		m_Object.transform.localScale = new Vector3(First,First,First);
		TweenScale.Begin(m_Object,dt,new Vector3(Last,Last,Last)).method = UITweener.Method.EaseOut;
		m_Object.GetComponent<TweenScale>().PlayForward();
	}
	/// <summary>
	/// Runs a move and a scale tween together, both with a fixed 0.5-second duration and ease-out.
	/// Each tween starts from the given first value.
	/// </summary>
	static public void AddAnimationMoveANDScale(GameObject m_Instance,Vector3 firstPos , Vector3 lastPos ,Vector3 firstScale,Vector3 lastScale){

		//move
		if(m_Instance.GetComponent<TweenPosition>()==null){
			m_Instance.AddComponent<TweenPosition>();
		}
		m_Instance.transform.localPosition = new Vector3(firstPos.x,firstPos.y,firstPos.z);
		TweenPosition.Begin(m_Instance,0.5f,new Vector3(lastPos.x,lastPos.y,lastPos.z)).method = UITweener.Method.EaseOut;
		m_Instance.GetComponent<TweenPosition>().PlayForward();

		//scale
		if(m_Instance.GetComponent<TweenScale>()==null){
			m_Instance.AddComponent<TweenScale>();
		}
		m_Instance.transform.localScale = new Vector3(firstScale.x,firstScale.y,firstScale.z);
		TweenScale.Begin(m_Instance,0.5f,new Vector3(lastScale.x,lastScale.y,lastScale.z)).method = UITweener.Method.EaseOut;
		m_Instance.GetComponent<TweenScale>().PlayForward();

	}
	
	/// <summary>
	/// Returns the 1-based band that number falls in, using the upper bounds 12, 26, 40, 54, 68 and
	/// 82. For example, 30 is not at most 12 or 26 but is at most 40, so it returns 3. Numbers
	/// above 82 return 0.
	/// </summary>
	static public int RamenIMGNum(int number){
		List<int> m_list = new List<int>(){12,26,40,54,68,82};
		for(int i=0;i<m_list.Count;i++){
			if(number<=m_list[i]){				
				return i+1;
			}
		}
		return 0;
	}

	/// <summary>
	/// Scales a position by 640 / Can_Size.x and 1136 / Can_Size.y. For example, with Can_Size.x =
	/// 1280, x = 100 becomes 50. Can_Size must be set before calling.
	/// </summary>
	static public Vector3 TransPosition(Vector3 pos){
		Vector3 newpos = Vector3.zero;
		newpos.x = (1/Can_Size.x*640)*pos.x;
		newpos.y = (1/Can_Size.y*1136)*pos.y;

		return newpos;
	}
	static public bool SoundFlag = true;
	static public bool MusicFlag = true;

	static public bool TestMode = false;

}

/// <summary>
/// The serialized form of the saved part of GameData. LevelIndex, StarCount, the sprite arrays and
/// the content lists are not part of it. The array sizes here match GameData's.
/// </summary>
[System.Serializable]
class GameSavedata {
	public bool SoundFlag = true;
	public bool MusicFlag = true;
	public int LastLevelIndex;
	public int CashCount;
	public int CoinCount;
	public int PowerCount;
	public DateTime PowerTime;
	public int[] LevelStars = new int[180];
	public int TotalStarCount;
	public int HaveStar;
	public int LanguageIndex;
	public bool LockClickFlag;
	public bool[] UpgradeCustomerFlag = new bool[8];
	public bool[] UpgradeRamenFlag = new bool[82];
	public bool[] UpgradeDrinkFlag = new bool[15];

	public bool[] ClaimCustomerFlag = new bool[8];
	public bool[] ClaimRamenFlag = new bool[82];
	public bool[] ClaimDrinkFlag = new bool[15];
	
	public List<string> UpgradeRamen = new List<string>();
	public string[] UpgradeDrink = new string[15];
	public List<int> UpgradeCustomer = new List<int>();

	public List<string> TutorialText = new List<string>();

	public int AchievementCount;
	public int UpgradeMatCount;
	public int[] MaterialUpgradeList = new int[40];
	public int[] KitchenUpgrade = new int[7];
}
