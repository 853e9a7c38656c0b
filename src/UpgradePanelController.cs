/*
 * Opens and sets up dialog panels. ViewSelectedPanel picks a panel from the clicked button's
 * ButtonName, activates it, stores it in ActiveDlg and runs its Init method. It then plays an
 * opening animation and a one-shot animation on TopCoinPanel. The Init methods find children by
 * fixed names and attach or reuse a ButtonScript on each, whose Parent is this object and whose
 * FunctionName is the name of a handler here. Handlers change GameData settings and save them
 * through GameSaveController. Sprites and texts follow GameData.LanguageIndex.
 */
using UnityEngine;
using UnityEngine.UI;

public class UpgradePanelController : MonoBehaviour {
	/// <summary>
	/// Panel last opened by ViewSelectedPanel. It stays null until a matching case runs, and
	/// OnCloseBtn uses it without a check.
	/// </summary>
	private GameObject ActiveDlg;
	public GameObject AchievementPan, KitchenUpgradePan, MaterialUpgradePan, SettingPan, FreegamePan, MoregamePan, LangSelectedPanel;
	public GameObject TopCoinPanel;

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	/// <summary>
	/// An unlisted ButtonName opens nothing and leaves ActiveDlg unchanged, but the TopCoinPanel
	/// animation below still plays.
	/// </summary>
	public void ViewSelectedPanel(ButtonScript _Script )
	{
		switch (_Script.ButtonName)
		{
		case "Achievement":
			AchievementPan.SetActive(true);
			ActiveDlg= AchievementPan;
			GameData.ScaleAnimation(ActiveDlg, 0.3f, 0.6f, 0.9f);
			break;
			
		case "Material":
			MaterialUpgradePan.SetActive(true);
			ActiveDlg = MaterialUpgradePan;
			GameData.ScaleAnimation(ActiveDlg, 0.3f, 0.6f, 0.9f);
			break;
			
		case "Kitchen":
			KitchenUpgradePan.SetActive(true);
			ActiveDlg = KitchenUpgradePan;
			GameData.ScaleAnimation(ActiveDlg, 0.3f, 0.6f, 0.9f);
			break;
			
		// Freegame and Setting re-run their Init every time they open, so button wiring and
		// localised sprites reflect the current LanguageIndex.
		case "Freegame":
            FreegamePan.SetActive(true);
            InitFreeGamePanel();
            ActiveDlg = FreegamePan;
            GameData.ScaleAnimation(ActiveDlg, 0.3f, 0.6f, 0.9f);
            break;

        case "Setting":
			SettingPan.SetActive(true);
			InitSettingPanel();
			ActiveDlg = SettingPan;
			GameData.ScaleAnimation(ActiveDlg, 0.3f, 0.6f, 0.9f );
			break;

        // Moregame slides in instead of scaling, moving along x from 500 to xPos at a fixed yPos.
        // For example, a 600x800 panel gives yPos = -(1136-800)/2 = -168 and xPos = (640-600)/2 =
        // 20.
        case "Moregame":
			MoregamePan.SetActive (true);
            InitMoreGamePanel();
            ActiveDlg = MoregamePan;
            Vector2 t_PanSize = MoregamePan.GetComponent<RectTransform>().sizeDelta;
            float yPos = -(1136 - t_PanSize.y) / 2;
            float xPos = (640 - t_PanSize.x) / 2;
            GameData.MoveAnimation(ActiveDlg, 0.3f, new Vector3(500, yPos, 0), new Vector3(xPos, yPos, 0));
            break;                  
		}
		
		// Adds an Animator only if one is missing, loads its controller from Resources at
		// Anim/TopCoinPanel and plays TopPanelMoveAnim. The Animator is destroyed after 1 second,
		// so a later call after that adds a fresh one.
		if(TopCoinPanel.GetComponent<Animator>() == null)
		{
			TopCoinPanel.AddComponent<Animator>();
		}
		TopCoinPanel.GetComponent<Animator>().runtimeAnimatorController = Resources.Load<RuntimeAnimatorController>("Anim/TopCoinPanel");
		TopCoinPanel.GetComponent<Animator>().Play("TopPanelMoveAnim");
		Destroy(TopCoinPanel.GetComponent<Animator>(),1f);
	}

	/// <summary>
	/// Requests an interstitial ad before hiding both ActiveDlg and this object. The Setting and
	/// Moregame close buttons and both Freegame buttons end here.
	/// </summary>
	public void OnCloseBtn()
    {
        SDKManager.GetInstance().AdShowRequest_Unity((int)SDKType.AD, (int)AD_TYPE.INSENTITIAL, string.Empty);
        ActiveDlg.SetActive(false);
        gameObject.SetActive(false);
    }
	/// <summary>
	/// GameObject.Find only returns active objects, so MainPanel must be active with a
	/// LevelSceneController for the coin display to refresh.
	/// </summary>
	public void UpdateMoneyData()
	{
		GameObject.Find("MainPanel").GetComponent<LevelSceneController>().ViewCoinData();
	}

	/// <summary>
	/// Wires CloseBtn, Sound and Music under SettingPan. Sound and Music share OnSoundBtnClick and
	/// are told apart by ButtonName, which must match the strings compared there. Icons are synced
	/// to the saved flags, then the language buttons are set up.
	/// </summary>
	void InitSettingPanel()
    {
        GameObject closeBtn = SettingPan.transform.Find("CloseBtn").gameObject;
        // The null check adds the ButtonScript only on the first open. Later opens reuse it and
        // overwrite its fields.
        if (closeBtn.GetComponent<ButtonScript>() == null)
        {
            closeBtn.AddComponent<ButtonScript>();
        }
        closeBtn.GetComponent<ButtonScript>().Parent = gameObject;
        closeBtn.GetComponent<ButtonScript>().FunctionName = "OnCloseBtn";
        GameObject soundBtn = SettingPan.transform.Find("Sound").gameObject;
        if (soundBtn.GetComponent<ButtonScript>() == null)
        {
            soundBtn.AddComponent<ButtonScript>();
        }
        soundBtn.GetComponent<ButtonScript>().Parent = gameObject;
        soundBtn.GetComponent<ButtonScript>().FunctionName = "OnSoundBtnClick";
        soundBtn.GetComponent<ButtonScript>().ButtonName = "soundBtn";
        ChangeSoundImage(soundBtn, GameData.SoundFlag);

        GameObject musicBtn = SettingPan.transform.Find("Music").gameObject;
        if (musicBtn.GetComponent<ButtonScript>() == null)
        {
            musicBtn.AddComponent<ButtonScript>();
        }
        musicBtn.GetComponent<ButtonScript>().Parent = gameObject;
        musicBtn.GetComponent<ButtonScript>().FunctionName = "OnSoundBtnClick";
        musicBtn.GetComponent<ButtonScript>().ButtonName = "musicBtn";
        ChangeSoundImage(musicBtn, GameData.MusicFlag);
        InitLanguageBtn();
    }
    /// <summary>
    /// Three fixed child entries get their explain text from LanguageYindao[LanguageIndex] and
    /// their download buttons get the entry position 0..2 in LevelIndex. The three branches differ
    /// only in language index and sprite suffix. A LanguageIndex outside 0..2 leaves the title,
    /// texts and download buttons as they were.
    /// </summary>
    void InitMoreGamePanel()
    {
        GameObject closeBtn = MoregamePan.transform.Find("CloseBtn").gameObject;
        if (closeBtn.GetComponent<ButtonScript>() == null)
        {
            closeBtn.AddComponent<ButtonScript>();
        }
        closeBtn.GetComponent<ButtonScript>().Parent = gameObject;
        closeBtn.GetComponent<ButtonScript>().FunctionName = "OnCloseBtn";
        // The order here decides which LevelIndex and which RESMOREGAMENAME entry each child gets.
        GameObject[] t_MoreGameBtn = new GameObject[3];
        t_MoreGameBtn[0] = MoregamePan.transform.Find("Ramenchef").gameObject;
        t_MoreGameBtn[1] = MoregamePan.transform.Find("sushichef").gameObject;
        t_MoreGameBtn[2] = MoregamePan.transform.Find("wagashichef").gameObject;
        if (GameData.LanguageIndex == 0)
        {
            MoregamePan.transform.Find("Title").GetComponent<Image>().sprite = GameData.SpriteIndex(GameData.S_moregame, "more_games_0");
            for (int k = 0; k < 3; k++)
            {
                t_MoreGameBtn[k].transform.Find("explain").GetComponent<Text>().text = GameData.LanguageYindao[0][(int)ResIndex.ResMoreGame].RESMOREGAMENAME[k];
                GameObject t_DownloadBtn = t_MoreGameBtn[k].transform.Find("downloadBtn").gameObject;
                if (t_DownloadBtn.GetComponent<ButtonScript>() == null)
                {
                    t_DownloadBtn.AddComponent<ButtonScript>();
                }
                t_DownloadBtn.GetComponent<ButtonScript>().Parent = gameObject;
                t_DownloadBtn.GetComponent<ButtonScript>().FunctionName = "MoreGameDownloadBtnClick";
                t_DownloadBtn.GetComponent<ButtonScript>().LevelIndex = k;
                t_DownloadBtn.transform.GetChild(0).GetComponent<Image>().sprite = GameData.SpriteIndex(GameData.S_moregame, "download_0");
            }
        }
        else if (GameData.LanguageIndex == 1)
        {
            MoregamePan.transform.Find("Title").GetComponent<Image>().sprite = GameData.SpriteIndex(GameData.S_moregame, "more_games_1");
            for (int k = 0; k < 3; k++)
            {
                t_MoreGameBtn[k].transform.Find("explain").GetComponent<Text>().text = GameData.LanguageYindao[1][(int)ResIndex.ResMoreGame].RESMOREGAMENAME[k];
                GameObject t_DownloadBtn = t_MoreGameBtn[k].transform.Find("downloadBtn").gameObject;
                if (t_DownloadBtn.GetComponent<ButtonScript>() == null)
                {
                    t_DownloadBtn.AddComponent<ButtonScript>();
                }
                t_DownloadBtn.GetComponent<ButtonScript>().Parent = gameObject;
                t_DownloadBtn.GetComponent<ButtonScript>().FunctionName = "MoreGameDownloadBtnClick";
                t_DownloadBtn.GetComponent<ButtonScript>().LevelIndex = k;
                t_DownloadBtn.transform.GetChild(0).GetComponent<Image>().sprite = GameData.SpriteIndex(GameData.S_moregame, "download_1");
            }
        }
        else if (GameData.LanguageIndex == 2)
        {
            MoregamePan.transform.Find("Title").GetComponent<Image>().sprite = GameData.SpriteIndex(GameData.S_moregame, "more_games_21");
            for (int k = 0; k < 3; k++)
            {
                t_MoreGameBtn[k].transform.Find("explain").GetComponent<Text>().text = GameData.LanguageYindao[2][(int)ResIndex.ResMoreGame].RESMOREGAMENAME[k];
                GameObject t_DownloadBtn = t_MoreGameBtn[k].transform.Find("downloadBtn").gameObject;
                if (t_DownloadBtn.GetComponent<ButtonScript>() == null)
                {
                    t_DownloadBtn.AddComponent<ButtonScript>();
                }
                t_DownloadBtn.GetComponent<ButtonScript>().Parent = gameObject;
                t_DownloadBtn.GetComponent<ButtonScript>().FunctionName = "MoreGameDownloadBtnClick";
                t_DownloadBtn.GetComponent<ButtonScript>().LevelIndex = k;
                t_DownloadBtn.transform.GetChild(0).GetComponent<Image>().sprite = GameData.SpriteIndex(GameData.S_moregame, "download_21");
            }
        }
    }
    /// <summary>
    /// Only logs the entry position, for example "MoreGame_2" for the third entry.
    /// </summary>
    void MoreGameDownloadBtnClick(ButtonScript _Script)
    {
        int level = _Script.LevelIndex;
        Debug.Log("MoreGame_" + level);
    }
    /// <summary>
    /// Wires OK and NO to their own handlers and localises the content and button sprites. As in
    /// InitMoreGamePanel, a LanguageIndex above 2 keeps the previous sprites.
    /// </summary>
    void InitFreeGamePanel()
    {
        GameObject okBtn = FreegamePan.transform.Find("OKbtn").gameObject;
        if (okBtn.GetComponent<ButtonScript>() == null)
        {
            okBtn.AddComponent<ButtonScript>();
        }
        okBtn.GetComponent<ButtonScript>().Parent = gameObject;
        okBtn.GetComponent<ButtonScript>().FunctionName = "OnFreeOkBtnClick";
        GameObject noBtn = FreegamePan.transform.Find("NObtn").gameObject;
        if (noBtn.GetComponent<ButtonScript>() == null)
        {
            noBtn.AddComponent<ButtonScript>();
        }
        noBtn.GetComponent<ButtonScript>().Parent = gameObject;
        noBtn.GetComponent<ButtonScript>().FunctionName = "OnFreeNoBtnClick";
        if(GameData.LanguageIndex == 0)
        {
            FreegamePan.transform.Find("content").GetComponent<Image>().sprite = GameData.SpriteIndex(GameData.S_reward,"djggts_0");
            okBtn.transform.GetChild(0).GetComponent<Image>().sprite = GameData.SpriteIndex(GameData.S_reward,"djgg_ok_0");
            noBtn.transform.GetChild(0).GetComponent<Image>().sprite = GameData.SpriteIndex(GameData.S_reward,"djgg_no_0");
        }
        else if(GameData.LanguageIndex == 1)
        {
            FreegamePan.transform.Find("content").GetComponent<Image>().sprite = GameData.SpriteIndex(GameData.S_reward,"djggts_1");
            okBtn.transform.GetChild(0).GetComponent<Image>().sprite = GameData.SpriteIndex(GameData.S_reward,"djgg_ok_1");
            noBtn.transform.GetChild(0).GetComponent<Image>().sprite = GameData.SpriteIndex(GameData.S_reward,"djgg_no_1");
        }
        else if(GameData.LanguageIndex == 2)
        {
            FreegamePan.transform.Find("content").GetComponent<Image>().sprite = GameData.SpriteIndex(GameData.S_reward,"djggts_22");
            okBtn.transform.GetChild(0).GetComponent<Image>().sprite = GameData.SpriteIndex(GameData.S_reward,"djgg_ok_22");
            noBtn.transform.GetChild(0).GetComponent<Image>().sprite = GameData.SpriteIndex(GameData.S_reward,"djgg_no_22");
        }
    }
    /// <summary>
    /// OK and NO behave the same: both request the interstitial ad and close through OnCloseBtn.
    /// </summary>
    void OnFreeOkBtnClick()
    {
        OnCloseBtn();
    }
    void OnFreeNoBtnClick()
    {
        OnCloseBtn();
    }
    /// <summary>
    /// Wires English, China and Arab to OnLanguageBtnClick with LevelIndex 0, 1 and 2, so a
    /// button's position is the value written to LanguageIndex. Every first child is hidden, then
    /// only the one at LanguageIndex is shown. LanguageIndex must be 0..2 or the array access
    /// throws.
    /// </summary>
    void InitLanguageBtn()
    {
        GameObject[] _setButton = new GameObject[3];
        string[] _btnName = new string[] { "English", "China", "Arab" };
        for (int k = 0; k < 3; k++)
        {
            _setButton[k] = SettingPan.transform.Find(_btnName[k]).gameObject;
            if (_setButton[k].GetComponent<ButtonScript>() == null)
            {
                _setButton[k].AddComponent<ButtonScript>();
            }
            _setButton[k].GetComponent<ButtonScript>().Parent = gameObject;
            _setButton[k].GetComponent<ButtonScript>().FunctionName = "OnLanguageBtnClick";
            _setButton[k].GetComponent<ButtonScript>().LevelIndex = k;
            _setButton[k].transform.GetChild(0).gameObject.SetActive(false);
        }
        _setButton[GameData.LanguageIndex].transform.GetChild(0).gameObject.SetActive(true);
    }
    /// <summary>
    /// Order matters. LanguageIndex is written first so that InitLanguageBtn shows the new choice
    /// and GameSave stores it. Settings is then hidden and the confirm panel built.
    /// </summary>
    void OnLanguageBtnClick(ButtonScript _Script)
    {
        int g_Level = _Script.LevelIndex;
        GameData.LanguageIndex = g_Level;
        InitLanguageBtn();
        SettingPan.SetActive(false);
        GameSave();
        InitLanguageSelectedPanel();
    }
    /// <summary>
    /// Sprite names are a fixed prefix plus GameData.LangFileName, sized with SetNativeSize. okBtn
    /// and noBtn share ResetLanguageClick and are told apart by LevelIndex 1 and 2.
    /// </summary>
    void InitLanguageSelectedPanel()
    {
        LangSelectedPanel.SetActive(true);
        LangSelectedPanel.transform.Find("Explain").GetComponent<Image>().sprite = GameData.SpriteIndex(GameData.S_setting, "yyszcqts_" + GameData.LangFileName);
        LangSelectedPanel.transform.Find("Explain").GetComponent<Image>().SetNativeSize();
        GameObject okBtn = LangSelectedPanel.transform.Find("okBtn").gameObject;
        okBtn.transform.GetChild(0).GetComponent<Image>().sprite = GameData.SpriteIndex(GameData.S_setting, "setting_ok_" + GameData.LangFileName);
        okBtn.transform.GetChild(0).GetComponent<Image>().SetNativeSize();
        if (okBtn.GetComponent<ButtonScript>() == null)
        {
            okBtn.AddComponent<ButtonScript>();
        }
        okBtn.GetComponent<ButtonScript>().Parent = gameObject;
        okBtn.GetComponent<ButtonScript>().FunctionName = "ResetLanguageClick";
        okBtn.GetComponent<ButtonScript>().LevelIndex = 1;
        GameObject noBtn = LangSelectedPanel.transform.Find("noBtn").gameObject;
        noBtn.transform.GetChild(0).GetComponent<Image>().sprite = GameData.SpriteIndex(GameData.S_setting, "setting_no_" + GameData.LangFileName);
        noBtn.transform.GetChild(0).GetComponent<Image>().SetNativeSize();
        if (noBtn.GetComponent<ButtonScript>() == null)
        {
            noBtn.AddComponent<ButtonScript>();
        }
        noBtn.GetComponent<ButtonScript>().Parent = gameObject;
        noBtn.GetComponent<ButtonScript>().FunctionName = "ResetLanguageClick";
        noBtn.GetComponent<ButtonScript>().LevelIndex = 2;
    }
    /// <summary>
    /// LevelIndex 1 (okBtn) quits the application; the new language was already saved before this
    /// panel appeared. LevelIndex 2 (noBtn) returns to Settings. Other values do nothing.
    /// </summary>
    void ResetLanguageClick(ButtonScript _script)
    {
        switch (_script.LevelIndex)
        {
            case 1:
                Application.Quit();
                break;
            case 2:
                LangSelectedPanel.SetActive(false);
                SettingPan.SetActive(true);
                break;
        }
    }
    /// <summary>
    /// Needs at least two children on the button. Child 0 is shown when flag is true and child 1
    /// when it is false, so exactly one is active afterwards.
    /// </summary>
    void ChangeSoundImage(GameObject _Button, bool flag)
    {
        if (flag == false)
        {
            _Button.transform.GetChild(0).gameObject.SetActive(false);
            _Button.transform.GetChild(1).gameObject.SetActive(true);
        }
        else
        {
            _Button.transform.GetChild(0).gameObject.SetActive(true);
            _Button.transform.GetChild(1).gameObject.SetActive(false);
        }
    }
    /// <summary>
    /// flag holds the value from before the toggle, so the icon is drawn with !flag, the new state.
    /// For example, MusicFlag true becomes false, MainPanel's AudioSource is disabled, and the
    /// Music button shows child 1.
    /// </summary>
    void OnSoundBtnClick(ButtonScript _Script)
    {
        string t_Name = string.Empty;
        bool flag = true;
        if (_Script.ButtonName == "musicBtn")
        {
            t_Name = "Music";
            flag = GameData.MusicFlag;
            GameData.MusicFlag = !flag;
            // MainPanel is looked up twice. Its AudioSource is set to match the new MusicFlag
            // before Play is called.
            GameObject.Find("MainPanel").GetComponent<AudioSource>().enabled = GameData.MusicFlag;
            GameObject.Find("MainPanel").GetComponent<AudioSource>().Play();
        }
        else if (_Script.ButtonName == "soundBtn")
        {
            t_Name = "Sound";
            flag = GameData.SoundFlag;
            GameData.SoundFlag = !flag;
        }
        GameSave();
        GameObject t_Button = SettingPan.transform.Find(t_Name).gameObject;
        ChangeSoundImage(t_Button, !flag);
    }
    /// <summary>
    /// Creates a new GameSaveController on each call and saves through GameDataSave. It runs after
    /// each sound or language change so the choice persists.
    /// </summary>
    void GameSave()
    {
        GameSaveController _GameSaver = new GameSaveController();
        _GameSaver.GameDataSave();
    }
}
