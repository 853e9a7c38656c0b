/*
 * Reads the saved game data, then sets the welcome screen's start button and mark sprites for the
 * saved language and stores the canvas size in GameData. Escape saves and quits through
 * SDKManager, and the start button loads the loading scene.
 */
using UnityEngine;
using UnityEngine.UI;

public class LoginSceneController : MonoBehaviour
{
    public GameObject StartBtn;
    private GameObject Ramen;
    private void Start()
    {
        // Runs first so saved values, the language among them, are loaded before sprites are
        // picked.
        GameSaveDataRead();
        StartBtn = GameObject.Find("StartBtn").gameObject;
        Ramen = GameObject.Find("RamenMark").gameObject;
        // Both sprites come from the one Image/welcome set, picked by name plus the LangFileName
        // suffix.
        Sprite[] mysp = Resources.LoadAll<Sprite>("Image/welcome");
        StartBtn.transform.GetChild(0).GetComponent<Image>().sprite = GameData.SpriteIndex(mysp, "start_" + GameData.LangFileName);
        Ramen.transform.GetComponent<Image>().sprite = GameData.SpriteIndex(mysp, "ramen_" + GameData.LangFileName);
        GameData.Can_Size = GameObject.Find("Canvas").GetComponent<RectTransform>().sizeDelta;
    }

    void Update()
    {
        // Escape saves before quitting, so settings changed on this screen are kept.
        if (Input.GetKeyDown(KeyCode.Escape))
        {
            GameSaveController myscript = new GameSaveController();
            myscript.GameDataSave();
            FindObjectOfType<SDKManager>().Quit_UnityByType();
        }
    }

    private void GameSaveDataRead()
    {
        GameSaveController myscript = new GameSaveController();
        myscript.GamedataRead();
    }

    public void OnStartBtnClick()
    {
        Application.LoadLevel("LoadingScene");
    }
}
