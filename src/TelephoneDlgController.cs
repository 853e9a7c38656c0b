/*
 * Runs the telephone supply dialog, where the player ticks food slots up to a capacity and orders
 * them either free, with the charge taken later, or by express, with a fee charged at once.
 * InitTelephoneDlg rebuilds the coin display and the sixteen slots from the game scene's own food
 * buttons. Clicks come through ButtonScript, which calls a handler by name on this object. Both
 * order paths price the ticked slots from GameData.FoodCost and check them against
 * GameController.m_score plus any queued free orders. They then report the slots to the controller
 * and hide the dialog, and BuyFood does the charging.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;
using System.Linq;

public class TelephoneDlgController : MonoBehaviour
{
    private GameObject T_title;

    private GameObject _FreeBtn;
    private GameObject _ExpressBtn;
    private GameObject _CloseBtn;
    /// <summary>
    /// Index i here matches GameController.FoodBtn[i] and GameData.FoodCost[i], and
    /// FoodClickFlag[i] is true while slot i is ticked.
    /// </summary>
    private GameObject[] FoodBtn = new GameObject[16];
    private bool[] FoodClickFlag = new bool[16];

    public GameSceneController GameController;

    GameObject HaveCoin;

    Text CarryText;

    /// <summary>
    /// Amount the next BuyFood call charges; each order path writes it just before charging or
    /// queuing.
    /// </summary>
    int m_totalcost;
    // The totals of free orders whose charge is still on its way, oldest first.
    Queue<int> m_pendingcosts = new Queue<int>();
    /// <summary>
    /// Number of ticked slots, kept between 0 and _CarryCount.
    /// </summary>
    int m_carrycount;

    /// <summary>
    /// The most slots one order may hold, taken from the telephone kitchen upgrade.
    /// </summary>
    int _CarryCount;

    // Use this for initialization
    void Start()
    {
        _CarryCount = GameData.KitchenUpgrade[(int)KITCHENUPGRADE.Telephone];
        // An upgrade value of 0 still allows one slot.
        if (_CarryCount == 0)
            _CarryCount = 1;
        GameController = GameObject.Find("GameControllerPanel").GetComponent<GameSceneController>();

        T_title = transform.Find("Title_").gameObject;
        T_title.GetComponent<Image>().sprite = GameData.SpriteIndex(GameData.S_phone, "supplies_" + GameData.LangFileName);
        _CloseBtn = transform.Find("CloseBtn").gameObject;
        // The handler is looked up by name on Parent, so each button gets a ButtonScript pointed
        // at this dialog and one of this class's method names.
        if (_CloseBtn.GetComponent<ButtonScript>() == null)
        {
            _CloseBtn.AddComponent<ButtonScript>();
        }
        _CloseBtn.GetComponent<ButtonScript>().Parent = this.gameObject;
        _CloseBtn.GetComponent<ButtonScript>().FunctionName = "OnCloseBtnClick";

        _FreeBtn = transform.Find("FreeBtn").gameObject;
        if (_FreeBtn.GetComponent<ButtonScript>() == null) { _FreeBtn.AddComponent<ButtonScript>(); }
        _FreeBtn.GetComponent<ButtonScript>().Parent = this.gameObject;
        _FreeBtn.GetComponent<ButtonScript>().FunctionName = "OnFreeBtnClick";

        _FreeBtn.transform.Find("Normal_Img").GetComponent<Image>().sprite = GameData.SpriteIndex(GameData.S_phone, "normal_" + GameData.LangFileName);
        _FreeBtn.transform.Find("Free_Img").GetComponent<Image>().sprite = GameData.SpriteIndex(GameData.S_phone, "phone_free_" + GameData.LangFileName);

        _ExpressBtn = transform.Find("ExpressBtn").gameObject;
        if (_ExpressBtn.GetComponent<ButtonScript>() == null) { _ExpressBtn.AddComponent<ButtonScript>(); }
        _ExpressBtn.GetComponent<ButtonScript>().Parent = this.gameObject;
        _ExpressBtn.GetComponent<ButtonScript>().FunctionName = "OnExpressBtnClick";
        _ExpressBtn.transform.Find("Express_Img").GetComponent<Image>().sprite = GameData.SpriteIndex(GameData.S_phone, "express_" + GameData.LangFileName);


        Transform dlgTran = transform.Find("Dlg");
        CarryText = dlgTran.Find("Get_CountText").GetComponent<Text>();
        CarryText.text = "0/" + _CarryCount.ToString();
        m_carrycount = 0;

        HaveCoin = dlgTran.Find("Coin_count").gameObject;

        for (int i = 0; i < 16; i++)
        {
            // Buttons are numbered from 1, so slot i is Food_Btn_(i+1).
            FoodBtn[i] = dlgTran.Find("ContentPanel").Find("Food_Btn_" + (i + 1).ToString()).gameObject;
        }
    }

    public void InitTelephoneDlg()
    {
        // If Start has not run yet, T_title is still null, so Start is called here to set up the
        // references first.
        if (T_title == null)
            Start();

        // The count is read once and child 0 is removed each pass, so every old number goes.
        int coinCount = HaveCoin.transform.childCount;
        for (int i = 0; i < coinCount; i++)
        {
            DestroyImmediate(HaveCoin.transform.GetChild(0).gameObject);
        }
        // The coin display is a number sprite built from the current score, centred in Coin_count
        // at scale 1.
        GameObject tmpNum = GameData.NumberSprite(GameData.S_N_pirce_num, GameController.m_score.ToString());
        tmpNum.transform.SetParent(HaveCoin.transform);
        tmpNum.GetComponent<RectTransform>().localPosition = Vector3.zero;
        tmpNum.GetComponent<RectTransform>().localScale = new Vector3(1f, 1f, 1f);
        ViewFoodBtn();
    }

    // Update is called once per frame
    void Update()
    {

    }

    #region 初始化食材选择
    /// <summary>
    /// Copies each scene food button's state into the matching slot and clears every tick flag.
    /// </summary>
    void ViewFoodBtn()
    {
        for (int i = 0; i < 16; i++)
        {
            FoodClickFlag[i] = false;

            Sprite tempSprite = GameController.FoodBtn[i].GetComponent<Image>().sprite;

            // A slot whose scene button has no sprite or shows gameLock can't be ordered, so its
            // children are removed and it gets no click handler.
            if (tempSprite == null || tempSprite.name == "gameLock")
            {
                int childCount = FoodBtn[i].transform.childCount;
                for (int m = 0; m < childCount; m++)
                {
                    DestroyImmediate(FoodBtn[i].transform.GetChild(0).gameObject);
                }
                continue;
            }

            if (FoodBtn[i].GetComponent<ButtonScript>() == null)
            {
                FoodBtn[i].AddComponent<ButtonScript>();
            }
            FoodBtn[i].GetComponent<ButtonScript>().Parent = this.gameObject;
            FoodBtn[i].GetComponent<ButtonScript>().FunctionName = "OnFoodBtnClick";
            // LevelIndex carries the slot number to OnFoodBtnClick.
            FoodBtn[i].GetComponent<ButtonScript>().LevelIndex = i;

            // Slots 7, 8 and 9 take their picture from the drink atlas, using the part of the
            // scene sprite's name after the first underscore; a name a_b_c gives drink_b, so the
            // name needs an underscore.
            if (i == 7 || i == 8 || i == 9)
            {
                string fileName = tempSprite.name.Split('_')[1];

                FoodBtn[i].transform.Find("Food_Img").GetComponent<Image>().sprite = GameData.SpriteIndex(GameData.S_publicdrink, "drink_" + fileName);
            }
            else
            {
                FoodBtn[i].transform.Find("Food_Img").GetComponent<Image>().sprite =
                    GameData.SpriteIndex(GameData.S_publicfoodbtn, GameController.FoodBtn[i].GetComponent<Image>().sprite.name);
            }
            FoodBtn[i].transform.Find("Food_Img").GetComponent<Image>().SetNativeSize();

            FoodBtnScript tempScript = GameController.FoodBtn[i].GetComponent<FoodBtnScript>();

            // The first child of count_Img shows how many of this food the scene button holds.
            FoodBtn[i].transform.Find("count_Img").GetChild(0).GetComponent<Text>().text = tempScript.FoodCount.ToString();

            int money = GameData.FoodCost[i].m_Supply;
            // The price number is built only while Coin_Num is empty, so later openings keep the
            // first one instead of stacking more.
            if (FoodBtn[i].transform.Find("Coin_Num").childCount == 0)
            {
                GameObject tempNum = GameData.NumberSprite(GameData.S_N_num, money.ToString());
                tempNum.transform.SetParent(FoodBtn[i].transform.Find("Coin_Num"));
                tempNum.GetComponent<RectTransform>().localPosition = Vector3.zero;
                tempNum.GetComponent<RectTransform>().localScale = new Vector3(1f, 1f, 1f);
            }

            // Marks are hidden here because closing and ordering clear the flags but leave the
            // marks showing.
            FoodBtn[i].transform.Find("Check_mark").gameObject.SetActive(false);
        }
    }
    #endregion

    #region 选择食材
    /// <summary>
    /// Toggles slot LevelIndex, but a new tick is ignored once the count reaches _CarryCount; with
    /// a capacity of 2 and two slots ticked, a third slot does nothing until one is unticked.
    /// </summary>
    void OnFoodBtnClick(ButtonScript _Script)
    {
        int level = _Script.LevelIndex;

        if (FoodClickFlag[level])
        {
            FoodClickFlag[level] = false;
            m_carrycount--;
            if (m_carrycount < 0)
                m_carrycount = 0;

            FoodBtn[level].transform.Find("Check_mark").gameObject.SetActive(false);
        }
        else
        {
            if (m_carrycount >= _CarryCount)
                return;

            FoodClickFlag[level] = true;
            m_carrycount++;
            if (m_carrycount > _CarryCount)
                m_carrycount = _CarryCount;
            FoodBtn[level].transform.Find("Check_mark").gameObject.SetActive(true);
        }
        CarryText.text = m_carrycount.ToString() + "/" + _CarryCount.ToString();
    }
    #endregion

    #region 取消购买
    /// <summary>
    /// Drops the selection without charging and hides the dialog, while free orders already queued
    /// stay queued.
    /// </summary>
    void OnCloseBtnClick()
    {
        m_carrycount = 0;
        for (int i = 0; i < 16; i++)
        {
            FoodClickFlag[i] = false;
        }
        CarryText.text = m_carrycount.ToString() + "/" + _CarryCount.ToString();
        this.gameObject.SetActive(false);
    }
    #endregion

    #region 免费
    void OnFreeBtnClick(ButtonScript _script)
    {
        // With nothing ticked, the refusal sound plays on the pressed button's own AudioSource and
        // nothing is ordered.
        if (m_carrycount == 0)
        {
            //无选中
            _script.GetComponent<AudioSource>().clip = Resources.Load<AudioClip>("sound/dao_la_ji");
            _script.GetComponent<AudioSource>().Play();
            return;
        }

        m_totalcost = 0;
        for (int i = 0; i < 16; i++)
        {
            if (!FoodClickFlag[i])
                continue;
            m_totalcost += GameData.FoodCost[i].m_Supply;
        }
        // The order is refused if the total and the free orders not yet charged come to more
        // than the player's coins; equal coins are enough.
        if (m_totalcost + m_pendingcosts.Sum() > GameController.m_score)
        {
            _script.GetComponent<AudioSource>().clip = Resources.Load<AudioClip>("sound/dao_la_ji");
            _script.GetComponent<AudioSource>().Play();
            return;
        }

        for (int i = 0; i < 16; i++)
        {
            if (!FoodClickFlag[i])
                continue;
            // The free path reports slots with AddTelePhoneProgress, while the express path uses
            // AddTelePhoneBuyNumber.
            GameController.AddTelePhoneProgress(i);
        }

        // Coins are taken in BuyPendingFood two seconds later, from this order's total kept in
        // m_pendingcosts, and the selection flags stay set until then.
        m_pendingcosts.Enqueue(m_totalcost);
        Invoke("BuyPendingFood", 2f);

        // The count is reset now, even though the charge is still waiting in the queue.
        m_carrycount = 0;

        // The dialog's AudioSource is created on first use and set to a full 360 spread with a
        // maximum distance of 3600.
        if (GetComponent<AudioSource>() == null)
        {
            gameObject.AddComponent<AudioSource>();
        }

        AudioSource tmpAudio = gameObject.GetComponent<AudioSource>();
        tmpAudio.rolloffMode = AudioRolloffMode.Custom;
        tmpAudio.spread = 360;
        tmpAudio.maxDistance = 3600;

        // When sound is off the source is disabled, so the end-of-call sound isn't heard.
        GetComponent<AudioSource>().enabled = GameData.SoundFlag;
        GetComponent<AudioSource>().clip = Resources.Load<AudioClip>("sound/phone_end");
        GetComponent<AudioSource>().Play();

        gameObject.SetActive(false);
    }
    #endregion
    #region 快速
    /// <summary>
    /// Orders the ticked slots at their supply prices plus a fixed fee of 25 and charges them at
    /// once.
    /// </summary>
    void OnExpressBtnClick(ButtonScript _script)
    {
        if (m_carrycount == 0)
        {
            //无选中
            _script.GetComponent<AudioSource>().clip = Resources.Load<AudioClip>("sound/dao_la_ji");
            _script.GetComponent<AudioSource>().Play();
            return;
        }

        m_totalcost = 0;
        for (int i = 0; i < 16; i++)
        {
            if (!FoodClickFlag[i])
                continue;
            m_totalcost += GameData.FoodCost[i].m_Supply;
        }
        // Slots costing 10 and 15 give 25, and the fee makes 50; with a queued free order of 30,
        // at least 80 coins are needed.
        m_totalcost += 25;
        if (m_totalcost + m_pendingcosts.Sum() > GameController.m_score)
        {
            _script.GetComponent<AudioSource>().clip = Resources.Load<AudioClip>("sound/dao_la_ji");
            _script.GetComponent<AudioSource>().Play();
            return;
        }

        for (int i = 0; i < 16; i++)
        {
            if (!FoodClickFlag[i])
                continue;
            GameController.AddTelePhoneBuyNumber(i);
        }
        // BuyFood charges m_totalcost exactly as it was just computed and checked.
        BuyFood();

        if (GetComponent<AudioSource>() == null)
        {
            gameObject.AddComponent<AudioSource>();
        }

        AudioSource tmpAudio = gameObject.GetComponent<AudioSource>();
        tmpAudio.rolloffMode = AudioRolloffMode.Custom;
        tmpAudio.spread = 360;
        tmpAudio.maxDistance = 3600;

        GetComponent<AudioSource>().enabled = GameData.SoundFlag;
        GetComponent<AudioSource>().clip = Resources.Load<AudioClip>("sound/phone_end");
        GetComponent<AudioSource>().Play();

        gameObject.SetActive(false);
    }
    #endregion
    /// <summary>
    /// Takes m_totalcost from the score, clears every tick flag, resets the count and its text, and
    /// has the controller redraw the coins.
    /// </summary>
    void BuyFood()
    {
        if (GetComponent<AudioSource>() == null)
        {
            gameObject.AddComponent<AudioSource>();
        }

        for (int i = 0; i < 16; i++)
        {
            if (!FoodClickFlag[i])
                continue;
            FoodClickFlag[i] = false;
        }
        GameController.m_score -= m_totalcost;
        m_carrycount = 0;
        CarryText.text = m_carrycount.ToString() + "/" + _CarryCount.ToString();
        GameController.ViewCoinExp();
    }

    /// <summary>
    /// Each free order enqueues one total and schedules one call with the same two-second delay, so
    /// the calls run in queue order and each one charges the oldest total.
    /// </summary>
    void BuyPendingFood()
    {
        m_totalcost = m_pendingcosts.Dequeue();
        BuyFood();
    }
}
