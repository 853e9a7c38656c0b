/*
 * Drives the in-game pause dialog: continue, retry, menu, and the music and sound toggles. Start
 * finds the dialog's buttons and gives each a ButtonScript that points at this object with its
 * handler's name. InitPauseDlg calls Start itself, shows the panel and picks the localized and
 * on/off sprites. The handlers read and change GameData flags and counters and save through
 * GameSaveController. They also reach the GameSceneController on the parent and the AudioSource on
 * the grandparent.
 */
using UnityEngine;
using UnityEngine.UI;

public class PausePanelController : MonoBehaviour
{
    private GameObject DlgPan;
    private GameObject m_title;
    private GameObject B_continue;
    private GameObject B_retry;
    private GameObject B_menu;
    private GameObject B_Music;
    private GameObject B_sound;

    void Start()
    {
        DlgPan = transform.Find("Image").gameObject;
        m_title = DlgPan.transform.Find("title").gameObject;
        B_continue = DlgPan.transform.Find("continueBtn").gameObject;
        // Each button gets a ButtonScript only if it lacks one, so repeated Start calls reuse it.
        if (B_continue.GetComponent<ButtonScript>() == null)
        {
            B_continue.AddComponent<ButtonScript>();
        }
        B_continue.GetComponent<ButtonScript>().Parent = gameObject;
        B_continue.GetComponent<ButtonScript>().FunctionName = "OnContinueBtnClick";
        B_menu = DlgPan.transform.Find("MenuBtn").gameObject;
        if (B_menu.GetComponent<ButtonScript>() == null)
        {
            B_menu.AddComponent<ButtonScript>();
        }
        B_menu.GetComponent<ButtonScript>().Parent = gameObject;
        B_menu.GetComponent<ButtonScript>().FunctionName = "OnMenuBtnClick";
        B_Music = DlgPan.transform.Find("MusicBtn").gameObject;
        if (B_Music.GetComponent<ButtonScript>() == null)
        {
            B_Music.AddComponent<ButtonScript>();
        }
        B_Music.GetComponent<ButtonScript>().Parent = gameObject;
        B_Music.GetComponent<ButtonScript>().FunctionName = "OnMusicBtnClick";
        B_retry = DlgPan.transform.Find("RetryBtn").gameObject;
        if (B_retry.GetComponent<ButtonScript>() == null)
        {
            B_retry.AddComponent<ButtonScript>();
        }
        B_retry.GetComponent<ButtonScript>().Parent = gameObject;
        B_retry.GetComponent<ButtonScript>().FunctionName = "OnRetryBtnClick";
        B_sound = DlgPan.transform.Find("soundBtn").gameObject;
        if (B_sound.GetComponent<ButtonScript>() == null)
        {
            B_sound.AddComponent<ButtonScript>();
        }
        B_sound.GetComponent<ButtonScript>().Parent = gameObject;
        B_sound.GetComponent<ButtonScript>().FunctionName = "OnSoundBtnClick";
    }

    public void InitPauseDlg()
    {
        // Start is called here so the fields are set even if Unity has not yet run Start on this
        // object; Unity's own later Start repeats the same lookups.
        Start();
        gameObject.SetActive(true);
        // The title and continue label are chosen from the S_pause set by the language suffix.
        m_title.GetComponent<Image>().sprite = GameData.SpriteIndex(GameData.S_pause, "pause_" + GameData.LangFileName);
        B_continue.transform.GetChild(0).GetComponent<Image>().sprite = GameData.SpriteIndex(GameData.S_pause, "continue_" + GameData.LangFileName);
        // An on flag shows the _1 circle and icon and an off flag shows _2; the toggle handlers
        // below keep the same mapping.
        if (GameData.SoundFlag)
        {
            B_sound.GetComponent<Image>().sprite = GameData.SpriteIndex(GameData.S_pause, "pause_btn_circle_1");
            B_sound.transform.GetChild(0).GetComponent<Image>().sprite = GameData.SpriteIndex(GameData.S_pause, "pause_effectImg_1");
        }
        else 
        {
            B_sound.GetComponent<Image>().sprite = GameData.SpriteIndex(GameData.S_pause, "pause_btn_circle_2");
            B_sound.transform.GetChild(0).GetComponent<Image>().sprite = GameData.SpriteIndex(GameData.S_pause, "pause_effectImg_2");
        }
        if (GameData.MusicFlag)
        {
            B_Music.GetComponent<Image>().sprite = GameData.SpriteIndex(GameData.S_pause, "pause_btn_circle_1");
            B_Music.transform.GetChild(0).GetComponent<Image>().sprite = GameData.SpriteIndex(GameData.S_pause, "pause_musicImg_1");
        }
        else 
        {
            B_Music.GetComponent<Image>().sprite = GameData.SpriteIndex(GameData.S_pause, "pause_btn_circle_2");
            B_Music.transform.GetChild(0).GetComponent<Image>().sprite = GameData.SpriteIndex(GameData.S_pause, "pause_musicImg_2");
        }
    }

    void Update()
    {

    }

    void OnContinueBtnClick()
    {
        // Continue, retry and menu each send the same ad request before acting.
        SDKManager.GetInstance().AdShowRequest_Unity(2, (int)SDKManager.ADNetType.Unity, string.Empty);
        // The parent's GameSceneController gets StartFlag set to true, the panel hides, and the
        // grandparent's AudioSource is enabled to match MusicFlag before Play is called.
        transform.parent.GetComponent<GameSceneController>().StartFlag = true;
        gameObject.SetActive(false);
        transform.parent.parent.GetComponent<AudioSource>().enabled = GameData.MusicFlag;
        transform.parent.parent.GetComponent<AudioSource>().Play();
    }

    void OnRetryBtnClick()
    {
        SDKManager.GetInstance().AdShowRequest_Unity(2, (int)SDKManager.ADNetType.Unity, string.Empty);
        // With less than 3 power, the player goes back to level select instead of replaying.
        if (GameData.PowerCount < 3)
        {
            Application.LoadLevel("LevelScene");
        }
        else {
            // A replay costs 3 power, saved before GameScene is loaded; for example, 5 power
            // leaves 2.
            GameData.PowerCount -= 3;
            GameDataSave();
            Application.LoadLevel("GameScene");
        }
    }

    void OnSoundBtnClick()
    {
        // temp holds the value before the toggle, so temp being false means sound has just been
        // turned on and the _1 sprites are shown.
        bool temp = GameData.SoundFlag;
        GameData.SoundFlag = !temp;
        print("GameData.SoundFlag   " + GameData.SoundFlag);
        if (temp == false)
        {
            B_sound.GetComponent<Image>().sprite = GameData.SpriteIndex(GameData.S_pause, "pause_btn_circle_1");
            B_sound.transform.GetChild(0).GetComponent<Image>().sprite = GameData.SpriteIndex(GameData.S_pause, "pause_effectImg_1");
        }
        else {
            B_sound.GetComponent<Image>().sprite = GameData.SpriteIndex(GameData.S_pause, "pause_btn_circle_2");
            B_sound.transform.GetChild(0).GetComponent<Image>().sprite = GameData.SpriteIndex(GameData.S_pause, "pause_effectImg_2");
        }
        GameDataSave();
        // Sound effects follow the flag through the AudioSource on the GameSceneController's
        // SoupInBowl object.
        transform.parent.GetComponent<GameSceneController>().SoupInBowl.GetComponent<AudioSource>().enabled = GameData.SoundFlag;
    }
    void OnMusicBtnClick()
    {
        // Works the same way as the sound toggle, but the grandparent's AudioSource is enabled or
        // disabled to match the music flag.
        bool temp = GameData.MusicFlag;
        GameData.MusicFlag = !temp;
        if (temp == false)
        {
            B_Music.GetComponent<Image>().sprite = GameData.SpriteIndex(GameData.S_pause, "pause_btn_circle_1");
            B_Music.transform.GetChild(0).GetComponent<Image>().sprite = GameData.SpriteIndex(GameData.S_pause, "pause_musicImg_1");
        }
        else {
            B_Music.GetComponent<Image>().sprite = GameData.SpriteIndex(GameData.S_pause, "pause_btn_circle_2");
            B_Music.transform.GetChild(0).GetComponent<Image>().sprite = GameData.SpriteIndex(GameData.S_pause, "pause_musicImg_2");
        }
        GameDataSave();
        transform.parent.parent.GetComponent<AudioSource>().enabled = GameData.MusicFlag;
    }

    void OnMenuBtnClick()
    {
        SDKManager.GetInstance().AdShowRequest_Unity(2, (int)SDKManager.ADNetType.Unity, string.Empty);
        // Both panel flags are cleared when leaving for level select, and the data is saved.
        GameData.AchievementPanelFlag = false;
        GameData.MaterialPanelFlag = false;
        Application.LoadLevel("LevelScene");
        GameDataSave();
    }

    private void GameDataSave()
    {
        GameSaveController myscript = new GameSaveController();
        myscript.GameDataSave();
    }
}
