/*
 * Shows a panel of 40 material rows, each upgradeable to level 3 with stars and resettable for
 * cash. Start looks up the panel's children and calls InitDlgcontent, which wires the buttons,
 * clears the content area and builds one row per material through InitContentObject, storing each
 * row in MatObject. Upgrade and reset change GameData.HaveStar, CashCount and MaterialUpgradeList,
 * then save. An upgrade redraws only its own row, while a reset reloads the saved data and reruns
 * Start to rebuild every row.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class MaterialUpgradeController : MonoBehaviour
{
    private GameObject m_Title;
    private Text title_explain;
    private Text HaveStar;
    private GameObject m_ContentObject;
    private GameObject closeBtn;
    private GameObject _Content;
    private GameObject ResetBtn;
    private GameObject OkBtn;
    /// <summary>
    /// Holds the row built for each material index, so OnUpgradeBtnClick can redraw one row in
    /// place; its size matches the 40 rows the build loop makes.
    /// </summary>
    private GameObject[] MatObject = new GameObject[40];

    void Awake()
    {
        // The row prefab is loaded in Awake so it is ready before Start builds rows from it.
        m_ContentObject = Resources.Load("Prefabs/Material_Object") as GameObject;
    }

    void Start()
    {
        m_Title = transform.Find("A_title").gameObject;
        closeBtn = transform.Find("CloseBtn").gameObject;
        title_explain = transform.Find("title_explain").GetComponent<Text>();
        HaveStar = transform.Find("havingStar").GetComponent<Text>();
        ResetBtn = transform.Find("ResetBtn").gameObject;
        OkBtn = transform.Find("OkBtn").gameObject;
        InitDlgcontent();
    }

    private void InitDlgcontent()
    {
        // Components are added only when missing, so running this again after a reset reuses the
        // same ButtonScript instead of adding a second one.
        if (ResetBtn.GetComponent<ButtonScript>() == null)
        {
            ResetBtn.AddComponent<ButtonScript>();
        }
        ButtonScript rscript = ResetBtn.GetComponent<ButtonScript>();
        rscript.Parent = gameObject;
        rscript.FunctionName = "ResetBtnClick";
        if (OkBtn.GetComponent<ButtonScript>() == null)
        {
            OkBtn.AddComponent<ButtonScript>();
        }
         rscript = OkBtn.GetComponent<ButtonScript>();
        // OK targets the parent object rather than this panel, with the same OnCloseBtn name the
        // close button gets below.
        rscript.Parent = transform.parent.gameObject;
        rscript.FunctionName = "OnCloseBtn";

        string titleName = "materiai_upgrade_" + GameData.LangFileName;
        _Content = transform.Find("A_content").GetChild(0).gameObject;
        int _contCnt = _Content.transform.childCount;
        // The count is taken first and child 0 is removed on each pass, because DestroyImmediate
        // shifts the rest down at once; this clears rows left from an earlier build.
        for (int i = 0; i < _contCnt; i++)
        {
            DestroyImmediate(_Content.transform.GetChild(0).gameObject);
        }
        m_Title.GetComponent<Image>().sprite = GameData.SpriteIndex(GameData.S_upgradefood, titleName);
        title_explain.text = GameData.LanguageYindao[GameData.LanguageIndex][(int)ResIndex.ResUpgrade].RESUPGRADETITLE;
        HaveStar.text = GameData.HaveStar.ToString();
        int _Count = GameData.MaterialUpgradeList.Length;
        // Rows are 130 high plus 20 of padding: with 40 entries the content is 130*40+20 = 5220
        // high and is placed at y = -2600+280 = -2320.
        _Content.GetComponent<RectTransform>().sizeDelta = new Vector2(564, 130 * _Count + 20);
        _Content.transform.localPosition = new Vector3(0, -130 * _Count / 2f + 280, 0);

        for (int i = 0; i < 40; i++)
        {
            GameObject _instance = Instantiate(m_ContentObject);
            _instance.transform.SetParent(_Content.transform);
            _instance.GetComponent<RectTransform>().localScale = new Vector3(1, 1, 1);
            GameObject _Btn = _instance.transform.Find("upgradeBtn").gameObject;
            if (_Btn.GetComponent<Button>() == null)
            {
                _Btn.AddComponent<Button>();
            }
            if (_Btn.GetComponent<ButtonScript>() == null)
            {
                _Btn.AddComponent<ButtonScript>();
            }
            ButtonScript _bsc = _Btn.GetComponent<ButtonScript>();
            _bsc.FunctionName = "OnUpgradeBtnClick";
            _bsc.Parent = gameObject;
            _bsc.ButtonName = "upgradebtn";
            // LevelIndex carries the row index to OnUpgradeBtnClick, which reads it back from the
            // ButtonScript it receives.
            _bsc.LevelIndex = i;

            InitContentObject(_instance, i);
            MatObject[i] = _instance;
        }
        if (closeBtn.GetComponent<ButtonScript>() == null)
        {
            closeBtn.AddComponent<ButtonScript>();
        }
        closeBtn.GetComponent<ButtonScript>().Parent = transform.parent.gameObject;
        closeBtn.GetComponent<ButtonScript>().FunctionName = "OnCloseBtn";
        closeBtn.GetComponent<ButtonScript>().ButtonName = "Material";
    }

    private void InitContentObject(GameObject instance, int index)
    {
        // Icons are numbered from 102, so row 0 shows food_on_bowl_102 and row 39 shows
        // food_on_bowl_141.
        string iconname = "food_on_bowl_" + (102 + index);
        instance.transform.Find("Image").GetComponent<Image>().sprite = GameData.SpriteIndex(GameData.S_gamefood, iconname); 
        string _childText = GameData.LanguageYindao[GameData.LanguageIndex][(int)ResIndex.ResUpgrade].RESUPGRADEINTRO[index];
        instance.transform.Find("Title").GetComponent<Text>().text = _childText;
        instance.transform.Find("explain").GetComponent<Text>().text = GameData.LanguageYindao[GameData.LanguageIndex][(int)ResIndex.ResUpgrade].RESUPGRADEEXPLAIN[index];
        int star = GameData.MaterialUpgradeList[index];
        // At level 3 the row reads Max and its upgrade button is hidden; otherwise it reads, for
        // example, Lv:2/3.
        if (star == 3)
        {
            instance.transform.Find("LevelText").GetComponent<Text>().text = "Max";
            instance.transform.Find("upgradeBtn").gameObject.SetActive(false);
        }
        else {
            instance.transform.Find("LevelText").GetComponent<Text>().text = "Lv:"+star+"/3";
        }
        GameObject[] _star = new GameObject[3];
        GameObject[] _img = new GameObject[3];
        // All three stars and images are hidden first, so redrawing an existing row clears what it
        // showed before; the switch then shows as many of each as the level.
        for (int a = 0; a < 3; a++)
        {
            _star[a] = instance.transform.Find("upgradeStar").GetChild(a).gameObject;
            _star[a].SetActive(false);
            _img[a] = instance.transform.Find("UpgradeIMG").GetChild(a).gameObject;
            _img[a].SetActive(false);
        }
        switch (star)
        {
            case 0:
                break;
            case 1:
                _star[0].SetActive(true);
                _img[0].SetActive(true);
                break;
            case 2:
                _star[0].SetActive(true);
                _star[1].SetActive(true);
                _img[0].SetActive(true);
                _img[1].SetActive(true);
                break;
            case 3:
                _star[0].SetActive(true);
                _star[1].SetActive(true);
                _star[2].SetActive(true);
                _img[0].SetActive(true);
                _img[1].SetActive(true);
                _img[2].SetActive(true);
                break;
        }
    }

    void Update()
    {

    }

    void OnUpgradeBtnClick(ButtonScript _script)
    {
        int index = _script.LevelIndex;
        // An upgrade costs 5 stars; with fewer, nothing changes and no message is shown.
        if (GameData.HaveStar < 5)
        {            
            return;
        }
        GameData.HaveStar -= 5;
        GameData.UpgradeMatCount--;
        HaveStar.text = GameData.HaveStar.ToString();
        // The level is capped at 3; a row at Max has its button hidden, so this normally runs from
        // levels 0 to 2.
        GameData.MaterialUpgradeList[index]++;
        if (GameData.MaterialUpgradeList[index] >= 3)
        {
            GameData.MaterialUpgradeList[index] = 3;
        }        
        InitContentObject(MatObject[index], index);
        // The main panel's upgrade status view is refreshed too, then the new state is saved.
        GameObject.Find("MainPanel").GetComponent<LevelSceneController>().ViewUpgradeStatues();
        GameDataSave();
    }

    void ResetBtnClick()
    {
        Debug.Log("dafdf");
        // A reset costs 20 cash; with less, a TIP message is shown and nothing changes.
        if (GameData.CashCount < 20)
        {
            GameObject.FindObjectOfType<TIP>().ShowMessage("纸币不足");
            return;
        }
        GameData.CashCount -= 20;
        transform.parent.GetComponent<UpgradePanelController>().UpdateMoneyData();
        int _TotalStar = 0;
        for (int i = 0; i < 40; i++)
        {
            // Each level refunds the 5 stars it cost: one row at level 3 and one at level 1, with
            // the rest at 0, give back 20 stars.
            _TotalStar += GameData.MaterialUpgradeList[i]*5;
            GameData.MaterialUpgradeList[i] = 0;
        }
        GameData.HaveStar += _TotalStar;
        HaveStar.text = GameData.HaveStar.ToString();
        GameDataSave();
        // After saving, the data is read back 0.1 seconds later and the panel is rebuilt from it.
        StartCoroutine(GameDataLoad(0.1f));
    }
    private void GameDataSave()
    {
        GameSaveController myscript = new GameSaveController();
        myscript.GameDataSave();
    }

    IEnumerator GameDataLoad(float dt)
    {
        yield return new WaitForSeconds(dt);
        GameSaveController _script = new GameSaveController();
        _script.GamedataRead();
        // Rerunning Start repeats the lookups and InitDlgcontent, which clears the old rows and
        // builds new ones from the reloaded levels.
        Start();
    }
}
