/*
 * Builds the kitchen upgrade panel. On Start it reads each item's level from
 * GameData.KitchenUpgrade and the tier table GameData.KitUpgradeList. It creates a row from the
 * kitch_Object prefab for each of the seven upgrade slots that passes the visibility checks, then
 * sizes the scroll content to fit. InitContentObject fills a row from the item's current tier,
 * then either wires its button through AddButtonScript or removes the button and shows the level
 * needed. A click reaches OnBuyBtnClick with the slot number in ButtonScript.LevelIndex, which
 * charges cash and coins, raises the level, saves, and calls InitContentObject again to redraw
 * that row in place.
 */
using UnityEngine;
using UnityEngine.UI;
public class KitchenUpgradeController : MonoBehaviour
{
    GameObject m_Title;
    GameObject _Content;//内容
    GameObject closeBtn;
    GameObject Prefabs;
    public KitchenUpgradeController()
    {
    }
    /// <summary>
    /// Indexed by upgrade slot 0–6, not by row order, so slots skipped in Start stay null; the buy
    /// handler only gets slot numbers from buttons on rows that were created.
    /// </summary>
    GameObject[] m_content = new GameObject[7];
    void Start()
    {
        m_Title = transform.Find("A_title").gameObject;
        closeBtn = transform.Find("CloseBtn").gameObject;
        Prefabs = Resources.Load("Prefabs/kitch_Object") as GameObject;
        string upgradeTitlePath = "kitchen_upgrade_" + GameData.LangFileName;
        // The row parent sits two children deep under A_content; its 700 height here is only a
        // starting value, replaced below once the visible row count is known.
        _Content = transform.Find("A_content").GetChild(0).GetChild(0).gameObject;
        m_Title.GetComponent<Image>().sprite = GameData.SpriteIndex(GameData.S_upgradekitchen, upgradeTitlePath);
        //初始化长宽
        _Content.GetComponent<RectTransform>().sizeDelta = new Vector2(600, 700);
        _Content.transform.localPosition = Vector3.zero;
        //获取content矩形的高度
        float contentH = _Content.transform.parent.GetComponent<RectTransform>().sizeDelta.y;

        // Counts created rows; each row is given 175 units of height in the sizing step below.
        int n = 0;
        //实例化content item
        for (int i = 0; i < 7; i++)
        {
            // A negative level hides the slot entirely.
            if (GameData.KitchenUpgrade[i] < 0)
            {
                continue;
            }
            // An item not yet bought stays hidden until LastLevelIndex reaches the first tier's
            // m_needLevel.
            if (GameData.KitchenUpgrade[i] == 0 && GameData.LastLevelIndex < GameData.KitUpgradeList[i][0].m_needLevel)
            {
                continue;
            }
            // Slots 0–2 apply the first-tier level check even after purchase: slot 1 at level 2,
            // with LastLevelIndex 3 and a first-tier need of 5, is skipped.
            if (i <= 2)
            {
                if (GameData.LastLevelIndex < GameData.KitUpgradeList[i][0].m_needLevel)
                {
                    continue;
                }
            }
            n++;

            m_content[i] = GameObject.Instantiate(Prefabs);
            m_content[i].transform.SetParent(_Content.transform);
            // SetParent keeps the world transform by default, so scale and local position are
            // reset after parenting.
            m_content[i].GetComponent<RectTransform>().localScale = new Vector3(1, 1, 1);
            m_content[i].GetComponent<RectTransform>().localPosition = Vector3.zero;
            InitContentObject(i);
        }
        // Content height is the larger of 175 per row and the parent height. With 3 rows, 525 is
        // below a 700-high parent, so 700 is kept. With 5 rows, 875 exceeds it and is used
        // instead.
        if (175 * n <= contentH)
        {
            _Content.GetComponent<RectTransform>().sizeDelta = new Vector2(600, contentH);
        }
        else
        {
            _Content.GetComponent<RectTransform>().sizeDelta = new Vector2(600, 175 * n);
        }

        _Content = transform.Find("A_content").GetChild(0).gameObject;

        // Reuses an existing ButtonScript rather than adding a second, then points it at the
        // parent object with the handler name OnCloseBtn.
        if (closeBtn.GetComponent<ButtonScript>() == null)
        {
            closeBtn.AddComponent<ButtonScript>();
        }
        closeBtn.GetComponent<ButtonScript>().Parent = transform.parent.gameObject;
        closeBtn.GetComponent<ButtonScript>().FunctionName = "OnCloseBtn";
        closeBtn.GetComponent<ButtonScript>().ButtonName = "Achievement";

    }

    /// <summary>
    /// 初始化 升级界面 显示升级内容
    /// </summary>
    /// <param name="index"></param>
    void InitContentObject(int index)
    {                       
        // Tier record for the item's current level; its m_needLevel, costs and give values drive
        // everything this method shows.
        KitUpgrade temp = GameData.KitUpgradeList[index][GameData.KitchenUpgrade[index]];
        //内置标题
        m_content[index].transform.Find("Title").GetComponent<Text>().text = GameData.LanguageYindao[GameData.LanguageIndex][(int)ResIndex.ResMarketUpgrades].RESMARKETUPGRADENAME[index];
        //内置描述
        m_content[index].transform.Find("explain").GetComponent<Text>().text = GameData.LanguageYindao[GameData.LanguageIndex][(int)ResIndex.ResMarketUpgrades].RESMARKETUPGRADEINTO[index];
        // Only slots 4, 5 and 6 swap the point_upgrade icon; other slots keep the prefab's sprite,
        // which is still resized to native size.
        if (index == 4)//对讲机升级
        {
            m_content[index].transform.Find("upgrade").Find("point_upgrade").GetComponent<Image>().sprite = GameData.SpriteIndex(GameData.S_public1, "upgrade_heart");
        }
        else if (index == 6)//骑松鼠升级
        {
            m_content[index].transform.Find("upgrade").Find("point_upgrade").GetComponent<Image>().sprite = GameData.SpriteIndex(GameData.S_upgradekitchen, "upgrade_time");
        }
        else if(index==5)//电话升级
        {
            m_content[index].transform.Find("upgrade").Find("point_upgrade").GetComponent<Image>().sprite = GameData.SpriteIndex(GameData.S_upgradekitchen, "upgrade_phone");
        }
        m_content[index].transform.Find("upgrade").Find("point_upgrade").GetComponent<Image>().SetNativeSize();

        // Artwork numbers are 1-based per slot. Level 0 loads tier 1 art, otherwise the current
        // level's art: slot 2 at level 0 loads upgrade_3_1, and at level 2 loads upgrade_3_2.
        string path = "Image/Addresources/public_upgrade_img/upgrade_" + (index + 1).ToString() + "_";
        if (GameData.KitchenUpgrade[index] != 0)
        {
            m_content[index].transform.Find("Image").GetComponent<Image>().sprite = Resources.Load<Sprite>(path + GameData.KitchenUpgrade[index].ToString());
        }
        else if (GameData.KitchenUpgrade[index] == 0)
        {
            m_content[index].transform.Find("Image").GetComponent<Image>().sprite = Resources.Load<Sprite>(path + (GameData.KitchenUpgrade[index] + 1).ToString());
        }
        m_content[index].transform.Find("Image").GetComponent<Image>().SetNativeSize();



        GameObject btnObj = m_content[index].transform.Find("upgradeBtn").gameObject;

        // All four cost objects are re-enabled first because an earlier call on this row may have
        // hidden them for a zero cost.
        m_content[index].transform.Find("Cash_T").gameObject.SetActive(true);
        m_content[index].transform.Find("cash").gameObject.SetActive(true);
        m_content[index].transform.Find("Point_T").gameObject.SetActive(true);
        m_content[index].transform.Find("point").gameObject.SetActive(true);
        //当前不为第一级
        if (GameData.KitchenUpgrade[index] > 0)
        {
            // A bought item shows its image at full colour with the overlay child hidden; the
            // unbought branch below greys it to 0.6 and shows the overlay.
            m_content[index].transform.Find("Image").GetChild(0).gameObject.SetActive(false);
            m_content[index].transform.Find("Image").GetComponent<Image>().color = new Color(1, 1, 1, 1);
            //判断等级是否达到开放条件
            if (GameData.LastLevelIndex > GameData.KitUpgradeList[index][GameData.KitchenUpgrade[index]].m_needLevel)
            {
                // Reached only when LastLevelIndex is strictly greater than the tier's
                // m_needLevel: with a need of 4, a player at level 4 still sees the locked state.
                m_content[index].transform.Find("upgradeBtn").GetComponent<Image>().sprite = GameData.SpriteIndex(GameData.S_upgradekitchen, "kitchenUpgradeBtn_1");
                //设置 升级btn 内置title 图片
                m_content[index].transform.Find("upgradeBtn").GetChild(0).GetComponent<Image>().sprite = GameData.SpriteIndex(GameData.S_upgradekitchen, "upgrade_" + GameData.LangFileName);
                m_content[index].transform.Find("upgradeBtn").GetChild(0).GetComponent<Image>().SetNativeSize();


                // Button and ButtonScript are re-added here because the locked branch of an
                // earlier call may have destroyed them.
                AddButtonScript(index, btnObj);
            }
            else
            {
                // Locked state: grey button image, a "level to unlock" caption, and the needed
                // level drawn as a number sprite.
                m_content[index].transform.Find("upgradeBtn").GetComponent<Image>().sprite = GameData.SpriteIndex(GameData.S_upgradekitchen, "kitchenUpgradeBtn_2");

                m_content[index].transform.Find("upgradeBtn").GetChild(0).GetComponent<Image>().sprite = GameData.SpriteIndex(GameData.S_upgradekitchen, "level_to_unlock_" + GameData.LangFileName);
                m_content[index].transform.Find("upgradeBtn").GetChild(0).GetComponent<Image>().SetNativeSize();

                //实例化 等级数字 标签
                GameObject temp1 = GameData.NumberSprite(GameData.S_N_pirce_num, temp.m_needLevel.ToString());
                temp1.transform.SetParent(m_content[index].transform.Find("upgradeBtn").GetChild(0));
                temp1.GetComponent<RectTransform>().localScale = new Vector3(1, 1, 1);
                // The number sits under the caption image; OnBuyBtnClick clears those children
                // before redrawing, so labels do not pile up across calls.
                temp1.GetComponent<RectTransform>().localPosition = new Vector3(40, 10, 0);


                if (btnObj.GetComponent<ButtonScript>() != null)
                {
                    GameObject.Destroy(btnObj.GetComponent<ButtonScript>());
                }
                // Removing Button and ButtonScript makes the locked row unclickable; Destroy takes
                // effect at the end of the frame.
                GameObject.Destroy(btnObj.GetComponent<Button>());
            }
        }
        else
        {
            // Unbought item: greyed image with the overlay shown, then the same unlock test as for
            // bought items.
            m_content[index].transform.Find("Image").GetChild(0).gameObject.SetActive(true);
            m_content[index].transform.Find("Image").GetComponent<Image>().color = new Color(0.6f, 0.6f, 0.6f, 0.6f);
            //判断等级是否达到开放条件
            if (GameData.LastLevelIndex > GameData.KitUpgradeList[index][GameData.KitchenUpgrade[index]].m_needLevel)
            {
                m_content[index].transform.Find("upgradeBtn").GetComponent<Image>().sprite = GameData.SpriteIndex(GameData.S_upgradekitchen, "kitchenUpgradeBtn_1");
                //设置 升级btn 内置title 图片
                m_content[index].transform.Find("upgradeBtn").GetChild(0).GetComponent<Image>().sprite = GameData.SpriteIndex(GameData.S_upgradekitchen, "buy_" + GameData.LangFileName);
                m_content[index].transform.Find("upgradeBtn").GetChild(0).GetComponent<Image>().SetNativeSize();


                AddButtonScript(index, btnObj);
            }
            else
            {
                // Locked state for an unbought item, built the same way as for a bought one.
                m_content[index].transform.Find("upgradeBtn").GetComponent<Image>().sprite = GameData.SpriteIndex(GameData.S_upgradekitchen, "kitchenUpgradeBtn_2");

                m_content[index].transform.Find("upgradeBtn").GetChild(0).GetComponent<Image>().sprite = GameData.SpriteIndex(GameData.S_upgradekitchen, "level_to_unlock_" + GameData.LangFileName);
                m_content[index].transform.Find("upgradeBtn").GetChild(0).GetComponent<Image>().SetNativeSize();

                //实例化 等级数字 标签
                GameObject temp1 = GameData.NumberSprite(GameData.S_N_pirce_num, temp.m_needLevel.ToString());
                temp1.transform.SetParent(m_content[index].transform.Find("upgradeBtn").GetChild(0));
                temp1.GetComponent<RectTransform>().localScale = new Vector3(1, 1, 1);
                temp1.GetComponent<RectTransform>().localPosition = new Vector3(40, 10, 0);


                if (btnObj.GetComponent<ButtonScript>() != null)
                {
                    GameObject.Destroy(btnObj.GetComponent<ButtonScript>());
                }
                GameObject.Destroy(btnObj.GetComponent<Button>());
            }
        }
        //设置金额图标
        if (temp.m_Cash != 0)
        {
            // A zero cash cost hides both the cash text and its icon; the null check on Cash_T
            // only guards that hide branch.
            m_content[index].transform.Find("Cash_T").GetComponent<Text>().text = temp.m_Cash.ToString();
        }
        else if (m_content[index].transform.Find("Cash_T") != null)
        {
            m_content[index].transform.Find("Cash_T").GetComponent<Text>().text = temp.m_Cash.ToString();
            m_content[index].transform.Find("Cash_T").gameObject.SetActive(false);
            m_content[index].transform.Find("cash").gameObject.SetActive(false);
        }
        // A zero coin cost hides both the coin text and its icon.
        if (temp.m_Coin != 0)
        {
            m_content[index].transform.Find("Point_T").GetComponent<Text>().text = temp.m_Cash.ToString();
        }
        else if (m_content[index].transform.Find("Point_T") != null)
        {

            m_content[index].transform.Find("Point_T").gameObject.SetActive(false);
            m_content[index].transform.Find("point").gameObject.SetActive(false);
        }

        // Sets the coin text from m_Coin on every row, whichever branch ran above.
        m_content[index].transform.Find("Point_T").GetComponent<Text>().text = temp.m_Coin.ToString();

        //删除多余标签
        int count = GameData.KitUpgradeList[index].Length - 1;
        // Tier markers: prefab children under upgradeStatues beyond Length-1 are removed, so 4
        // tiers and 6 children leave 3 markers.
        int current = m_content[index].transform.Find("upgradeStatues").childCount;
        if (count < current)
        {
            for (int j = count; j < current; j++)
            {
                // Always removes child number count, because DestroyImmediate detaches it at once
                // and the next child shifts into that place.
                GameObject.DestroyImmediate(m_content[index].transform.Find("upgradeStatues").GetChild(count).gameObject);
            }
        }
        //设置当前已经升级的内容
        for (int j = 0; j < GameData.KitchenUpgrade[index]; j++)
        {
            // The first KitchenUpgrade[index] markers get the filled upgradeLvB sprite; at level 0
            // none change.
            m_content[index].transform.Find("upgradeStatues").GetChild(j).GetComponent<Image>().sprite = GameData.SpriteIndex(GameData.S_upgradekitchen, "upgradeLvB");
        }

        //更新 升级文本数据
        Transform upgradeContent = m_content[index].transform.Find("upgrade");
        if (index == 6)
        {
            // Slot 6 stores times in tenths of a second, so an m_GiveNow of 35 shows "3.5s".
            upgradeContent.Find("upgrade_now").GetComponent<Text>().text = (temp.m_GiveNow / 10.0f).ToString() + "s";
            upgradeContent.Find("upgrade_late").GetComponent<Text>().text = (temp.m_GiveAfter / 10.0f).ToString() + "s";
        }
        else
        {
            // Other slots show the raw give values.
            upgradeContent.Find("upgrade_late").GetComponent<Text>().text = temp.m_GiveAfter.ToString();
            upgradeContent.Find("upgrade_now").GetComponent<Text>().text = temp.m_GiveNow.ToString();
        }

    }
    //添加按钮command
    void AddButtonScript(int index, GameObject BtnObject)
    {
        // Adds Button and ButtonScript only when missing, so repeated redraws reuse the same
        // components.
        if (BtnObject.GetComponent<Button>() == null)
        {
            BtnObject.AddComponent<Button>();
        }
        if (BtnObject.GetComponent<ButtonScript>() == null)
        {
            BtnObject.AddComponent<ButtonScript>();
        }
        ButtonScript temp = BtnObject.GetComponent<ButtonScript>();
        temp.FunctionName = "OnBuyBtnClick";
        temp.Parent = gameObject;
        temp.ButtonName = "buybtn";
        // Parent and FunctionName name this object and OnBuyBtnClick as the target, and LevelIndex
        // carries the slot number back to that handler.
        temp.LevelIndex = index;
    }

    // Update is called once per frame
    void Update()
    {

    }
    /// <summary>
    /// 菜单页码按钮
    /// </summary>
    /// <param name="_script"></param>
    void OnTabBtnClick(ButtonScript _script)
    {
    }
    //购买商品按钮
    void OnBuyBtnClick(ButtonScript _script)
    {
        // Costs come from the tier for the current level and are read before the level is raised.
        int index = _script.LevelIndex;
        int m_Coin = GameData.KitUpgradeList[index][GameData.KitchenUpgrade[index]].m_Coin;
        int m_Cash = GameData.KitUpgradeList[index][GameData.KitchenUpgrade[index]].m_Cash;
        //判断扣除现金是否足够
        if (GameData.CashCount < m_Cash)
        {
            // Both shortage checks show the same message and return before anything is deducted,
            // so a failed purchase changes no state.
            Object.FindObjectOfType<TIP>().ShowMessage("金币或纸币不足");
            return;
        }
        //判断扣除硬币是否足够
        if (GameData.CoinCount < m_Coin)
        {
            Object.FindObjectOfType<TIP>().ShowMessage("金币或纸币不足");
            return;
        }

        // Deducts only after both checks pass, then refreshes the money display on MainPanel.
        GameData.CashCount -= m_Cash;
        GameData.CoinCount -= m_Coin;
        //更新现金 硬币 界面显示
        GameObject.Find("MainPanel").GetComponent<LevelSceneController>().ViewCoinData();

        // Raises the level, then clamps it to Length-1. With 4 tiers, a level of 3 becomes 4 and
        // is set back to 3, so the tier lookup stays inside KitUpgradeList[index].
        GameData.KitchenUpgrade[index]++;

        //升级超出最大级数 设置级数和已经结束升级
        int MaxLevel = GameData.KitUpgradeList[index].Length - 1;
        if (GameData.KitchenUpgrade[index] >= MaxLevel)
        {
            GameData.KitchenUpgrade[index] = MaxLevel;
        }
        // Clears the level-number labels added under the caption in the locked state;
        // DestroyImmediate with GetChild(0) takes the next label on each pass.
        int count = m_content[index].transform.Find("upgradeBtn").GetChild(0).childCount;
        for (int j = 0; j < count; j++)
        {
            GameObject.DestroyImmediate(m_content[index].transform.Find("upgradeBtn").GetChild(0).GetChild(0).gameObject);
        }
        // Saves before redrawing; InitContentObject then rebuilds the row from the new level.
        GameSave();//保存升级信息
        //重新初始化 升级等级显示界面
        InitContentObject(index);
    }
    void GameSave()
    {
        // A new GameSaveController is created for each save and its GameDataSave is called.
        GameSaveController temp = new GameSaveController();
        temp.GameDataSave();
    }
}
