/*
 * Builds and drives a three-tab achievement dialog whose rows come from the ramen, drink or guest
 * lists in GameData. Start wires the tab and close buttons through ButtonScript, then InitDlg
 * rebuilds the scrolling content for the current tab from the shared upgrade and claim flag
 * arrays. Tab and claim clicks arrive as messages from ButtonScript. OnTabBtnClick switches the
 * tab and rebuilds. ClaimBtnClick writes the claim into GameData, pays out cash and coins, saves
 * and refreshes the main panel. Rows are instantiated from a prefab loaded in Awake, so Awake must
 * run before InitDlg.
 */
using UnityEngine;

public class AchievementDlgController : MonoBehaviour
{
	/// <summary>
	/// Tab buttons are the dialog's children at indices 2, 3 and 4, found in Start, and the array
	/// index is also the tab number.
	/// </summary>
	GameObject[] m_TabBtn = new GameObject[3];
	/// <summary>
	/// Current tab: 0 ramen, 1 drinks, 2 guests. It picks which GameData lists and flags InitDlg
	/// and ClaimBtnClick use.
	/// </summary>
	int m_TabIndex;
	GameObject m_Title;
	GameObject m_TabContent;
	GameObject m_ContentObject;
	GameObject closeBtn;
	GameObject TutBtnObject;
	public GameObject TutorialPanel;
	/// <summary>
	/// Per-tab scroll limits copied into nscrollView on a tab change; they are indexed by tab, so
	/// each array needs at least three entries.
	/// </summary>
	public int[] minY;
	public int[] maxY;
	public NewScrollView nscrollView;

	// Use this for initialization
	void Awake()
	{
		// Row prefab, instantiated once per list entry in InitDlg.
		m_ContentObject = Resources.Load("Prefabs/Ach_Object") as GameObject;

	}

	void Start()
	{
		m_Title = transform.Find("A_title").gameObject;
		closeBtn = transform.Find("CloseBtn").gameObject;
		string spritename = "achievements_" + GameData.LangFileName;
		m_Title.GetComponent<UnityEngine.UI.Image>().sprite = GameData.SpriteIndex(GameData.S_collection, spritename);
		for (int i = 0; i < 3; i++)
		{
			m_TabBtn[i] = transform.GetChild(2 + i).gameObject;
			if (m_TabBtn[i].GetComponent<ButtonScript>() == null)
			{
				m_TabBtn[i].AddComponent<ButtonScript>();
			}

			ButtonScript tabBtnScript = m_TabBtn[i].GetComponent<ButtonScript>();
			// ButtonScript sends OnTabBtnClick back to this dialog and passes itself, so
			// LevelIndex carries the tab number.
			tabBtnScript.FunctionName = "OnTabBtnClick";
			tabBtnScript.Parent = gameObject;
			tabBtnScript.LevelIndex = i;
			m_TabBtn[i].transform.GetChild(0).GetComponent<UnityEngine.UI.Text>().text = GameData.LanguageYindao[GameData.LanguageIndex][(int)ResIndex.ResTasks].RESTASKS[i];

		}

		m_TabContent = transform.Find("A_content").GetChild(0).gameObject;
		ChildClear(m_TabContent);
		m_TabIndex = 0;

		if (closeBtn.GetComponent<ButtonScript>() == null)
		{
			closeBtn.AddComponent<ButtonScript>();
		}

		// The close message goes to the dialog's parent rather than to this controller, tagged
		// with ButtonName so the receiver can tell which dialog closed.
		closeBtn.GetComponent<ButtonScript>().Parent = transform.parent.gameObject;
		closeBtn.GetComponent<ButtonScript>().FunctionName = "OnCloseBtn";
		closeBtn.GetComponent<ButtonScript>().ButtonName = "Achievement";

		InitDlg();
	}

	private void tutorial()
	{
		// Shows the claim tutorial only after the LevelStartBtn tutorial is done and before
		// AchieveClaim has run; TutBtnObject must already point at the claim button.
		if (GameData.TutorialFlag("LevelStartBtn") && !GameData.TutorialFlag("AchieveClaim"))
		{
			TutorialPanel.SetActive(true);
			TutorialPanel.GetComponent<TutorialController>().TutName = "AchieveClaim";
			TutorialPanel.GetComponent<TutorialController>().TUTBUTTON = TutBtnObject;
			TutorialPanel.GetComponent<TutorialController>().METHODBTNSCRIPT = TutBtnObject.GetComponent<ButtonScript>();
			TutorialPanel.GetComponent<TutorialController>().InitTutorialPanel();
		}
	}

	void ChildClear(GameObject _Parent)
	{
		// The child count is captured once and child 0 is destroyed on each pass, because
		// DestroyImmediate removes it at once and the remaining children shift down.
		for (int i = _Parent.transform.childCount, n = 0; n < i; n++)
		{
			DestroyImmediate(_Parent.transform.GetChild(0).gameObject);
		}
	}

	void InitDlg()
	{
		for (int i = 0; i < 3; i++)
		{
			// Every tab gets the unselected sprite first, then the current tab is switched to the
			// selected one.
			m_TabBtn[i].GetComponent<UnityEngine.UI.Image>().sprite = GameData.SpriteIndex(GameData.S_collection, "collectionBtn_2");
		}
		m_TabBtn[m_TabIndex].GetComponent<UnityEngine.UI.Image>().sprite = GameData.SpriteIndex(GameData.S_collection, "collectionBtn_1");

		// Clears the old rows so switching tabs does not stack one list on another.
		ChildClear(m_TabContent);

		bool[] upgradeflag = new bool[82];
		bool[] claimflag = new bool[82];
		Sprite[] IMGList = new Sprite[0];
		int count = 0;

		switch (m_TabIndex)
		{
			case 0:
				count = GameData.RamenList.Count;
				// The shared GameData arrays are read directly, so they must hold at least count
				// entries, or the loop below throws.
				upgradeflag = GameData.UpgradeRamenFlag;
				claimflag = GameData.ClaimRamenFlag;
				IMGList = GameData.S_publicramen;
				break;
			case 1:
				count = GameData.DrinkList.Count;
				upgradeflag = GameData.UpgradeDrinkFlag;
				claimflag = GameData.ClaimDrinkFlag;
				IMGList = GameData.S_publicdrink;

				break;
			case 2:
				count = GameData.GuestList.Count;
				claimflag = GameData.ClaimCustomerFlag;
				upgradeflag = GameData.UpgradeCustomerFlag;
				// Guest portraits span four sprite sheets, so the eight are gathered into one
				// array that the row lookups by name can search.
				IMGList = new Sprite[8];
				IMGList[0] = GameData.SpriteIndex(GameData.S_publicguest1, "guest_01_01");
				IMGList[1] = GameData.SpriteIndex(GameData.S_publicguest1, "guest_02_01");
				IMGList[2] = GameData.SpriteIndex(GameData.S_publicguest2, "guest_03_01");
				IMGList[3] = GameData.SpriteIndex(GameData.S_publicguest2, "guest_04_01");
				IMGList[4] = GameData.SpriteIndex(GameData.S_publicguest3, "guest_05_01");
				IMGList[5] = GameData.SpriteIndex(GameData.S_publicguest3, "guest_06_01");
				IMGList[6] = GameData.SpriteIndex(GameData.S_publicguest4, "guest_07_01");
				IMGList[7] = GameData.SpriteIndex(GameData.S_publicguest4, "guest_08_01");
				break;
			default:
				break;
		}

		// Each row takes 150 units, plus 100 of padding. For 10 rows the height is 1600, and the y
		// position below is -150*10/2+250 = -500.
		m_TabContent.GetComponent<RectTransform>().sizeDelta = new Vector2(566, 150 * count + 100);

		m_TabContent.GetComponent<RectTransform>().localPosition = new Vector3(0, -150 * count / 2f + 250, 0);

		for (int i = 0; i < count; i++)
		{
			GameObject obj = Instantiate(m_ContentObject);
			obj.transform.SetParent(m_TabContent.transform);
			// SetParent keeps the world position by default, which can change the local scale, so
			// the scale is reset to 1.
			obj.GetComponent<RectTransform>().localScale = new Vector3(1, 1, 1);

			// Each row shows one of three states: not yet unlocked (placeholder), unlocked and
			// claimed (checkmark), or unlocked and unclaimed (claim button).
			if (!upgradeflag[i])
			{
				//空白状态
				string unknowimage = string.Empty;
				if (m_TabIndex == 0)
				{
					unknowimage = "unknownNoodles";
				}
				else if (m_TabIndex == 1)
				{
					unknowimage = "unknownDrinks";
				}
				else if (m_TabIndex == 2)
				{
					unknowimage = "unknownCustomers";
				}

				obj.transform.Find("Title").GetComponent<UnityEngine.UI.Text>().text = GameData.LanguageYindao[GameData.LanguageIndex][(int)ResIndex.ResTasks].RESTASKS[m_TabIndex];
				obj.transform.Find("Image").GetComponent<UnityEngine.UI.Image>().sprite = GameData.SpriteIndex(GameData.S_collection, unknowimage);
				obj.transform.Find("Cash_T").GetComponent<UnityEngine.UI.Text>().text = "xxx";
				obj.transform.Find("Point_T").GetComponent<UnityEngine.UI.Text>().text = "xxx";
				obj.transform.Find("checkmark").gameObject.SetActive(false);
				obj.transform.Find("Lock").GetChild(0).gameObject.SetActive(false);

			}
			else
			{
				//図鑑が空白でない
				string imagename = string.Empty;

				if (m_TabIndex == 0)
				{
					// Ramen sprites load from a Resources path built with GameData helpers and the
					// 1-based item number. Drinks and guests are looked up by name in IMGList.
					imagename = "Image/Addresources/public_ramen/rslm" + GameData.RamenIMGNum(i + 1) + "_10" + GameData.NumberToString(i + 1);
					obj.transform.Find("Image").GetComponent<UnityEngine.UI.Image>().sprite = Resources.Load<Sprite>(imagename);
					obj.transform.Find("Title").GetComponent<UnityEngine.UI.Text>().text = GameData.LanguageYindao[GameData.LanguageIndex][(int)ResIndex.ResTasksRamen].RESTASKSRAMENNAME[i + 1];
					obj.transform.Find("Cash_T").GetComponent<UnityEngine.UI.Text>().text = GameData.RamenList[i].RamenCash.ToString();
					obj.transform.Find("Point_T").GetComponent<UnityEngine.UI.Text>().text = GameData.RamenList[i].RamenPoint.ToString();
				}
				else if (m_TabIndex == 1)
				{
					// Drink sprite names are offset from 2011, so row 0 uses drink_2011.
					imagename = "drink_" + (2011 + i);
					obj.transform.Find("Image").GetComponent<UnityEngine.UI.Image>().sprite = GameData.SpriteIndex(IMGList, imagename);
					obj.transform.Find("Title").GetComponent<UnityEngine.UI.Text>().text = GameData.LanguageYindao[GameData.LanguageIndex][(int)ResIndex.ResTasksDrinks].RESTASKSDRINKNAME[i + 1];
					obj.transform.Find("Cash_T").GetComponent<UnityEngine.UI.Text>().text = GameData.DrinkList[i].m_Cash.ToString();
					obj.transform.Find("Point_T").GetComponent<UnityEngine.UI.Text>().text = GameData.DrinkList[i].m_Coin.ToString();
				}
				else if (m_TabIndex == 2)
				{
					// Row 0 gives guest_01_01, the first IMGList entry built above. The name
					// tables are indexed by i + 1.
					imagename = "guest_0" + (i + 1) + "_01";
					obj.transform.Find("Image").GetComponent<UnityEngine.UI.Image>().sprite = GameData.SpriteIndex(IMGList, imagename);
					obj.transform.Find("Title").GetComponent<UnityEngine.UI.Text>().text = GameData.LanguageYindao[GameData.LanguageIndex][(int)ResIndex.ResTasksCustomers].RESTASKSCUSTOMERNAME[i + 1];
					obj.transform.Find("Cash_T").GetComponent<UnityEngine.UI.Text>().text = GameData.GuestList[i].Cash.ToString();
					obj.transform.Find("Point_T").GetComponent<UnityEngine.UI.Text>().text = GameData.GuestList[i].Point.ToString();

				}

				if (claimflag[i])
				{
					obj.transform.Find("checkmark").gameObject.SetActive(true);
					obj.transform.Find("Lock").gameObject.SetActive(false);
				}
				else
				{
					obj.transform.Find("checkmark").gameObject.SetActive(false);

					GameObject LockObject = obj.transform.Find("Lock").gameObject;
					LockObject.GetComponent<UnityEngine.UI.Image>().sprite = GameData.SpriteIndex(GameData.S_collection, "collectionBtn");
					LockObject.transform.GetChild(0).gameObject.SetActive(true);

					if (LockObject.GetComponent<ButtonScript>() == null)
					{
						LockObject.AddComponent<ButtonScript>();
					}
					LockObject.GetComponent<ButtonScript>().Parent = gameObject;
					LockObject.GetComponent<ButtonScript>().FunctionName = "ClaimBtnClick";
					// The row index tells ClaimBtnClick which list entry to pay out.
					LockObject.GetComponent<ButtonScript>().LevelIndex = i;
					// The first ramen row's claim button is the tutorial target, and it is stored
					// before tutorial() reads it.
					if (i == 0 && m_TabIndex == 0)
					{
						TutBtnObject = LockObject;
						tutorial();

					}

				}

			}

		}

	}

	void ClaimBtnClick(ButtonScript _Script)
	{
		// Index is the row number set in InitDlg. The list is chosen by m_TabIndex, so the claim
		// applies to the tab currently shown.
		int Index = _Script.LevelIndex;
		switch (m_TabIndex)
		{
			case 0:
				// Setting both flags makes the next InitDlg draw this row as claimed.
				GameData.UpgradeRamenFlag[Index] = true;
				GameData.ClaimRamenFlag[Index] = true;
				GameData.CashCount += GameData.RamenList[Index].RamenCash;
				GameData.CoinCount += GameData.RamenList[Index].RamenPoint;
				break;
			case 1:
				GameData.UpgradeDrinkFlag[Index] = true;
				GameData.ClaimDrinkFlag[Index] = true;

				GameData.CashCount += GameData.DrinkList[Index].m_Cash;
				GameData.CoinCount += GameData.DrinkList[Index].m_Coin;
				break;
			case 2:
				GameData.UpgradeCustomerFlag[Index] = true;
				GameData.ClaimCustomerFlag[Index] = true;

				GameData.CashCount += GameData.GuestList[Index].Cash;
				GameData.CoinCount += GameData.GuestList[Index].Point;
				break;
			default:
				break;
		}

		// The button is the row's Lock child, so its parent is the row. The lock hides and the
		// checkmark shows without a rebuild.
		_Script.transform.parent.Find("checkmark").gameObject.SetActive(true);
		_Script.gameObject.SetActive(false);

		// Pending achievement counter, clamped so it never stays below zero.
		GameData.AchievementCount--;

		if (GameData.AchievementCount <= 0)
		{
			GameData.AchievementCount = 0;
		}

		// Saves at once so the payout and flags persist, then refreshes the main panel's coin and
		// upgrade display. This needs an object named MainPanel that has a LevelSceneController.
		GameSaveController GmSaveCtr = new GameSaveController();
		GmSaveCtr.GameDataSave();
		GameObject.Find("MainPanel").GetComponent<LevelSceneController>().ViewCoinData();
		GameObject.Find("MainPanel").GetComponent<LevelSceneController>().ViewUpgradeStatues();

	}

	// Update is called once per frame
	void Update()
	{

	}

	void OnTabBtnClick(ButtonScript _script)
	{
		m_TabIndex = _script.LevelIndex;
		// Scroll limits are set before the rebuild so the new list scrolls within its own range.
		nscrollView.minY = minY[m_TabIndex];
		nscrollView.maxY = maxY[m_TabIndex];
		InitDlg();
	}
}
