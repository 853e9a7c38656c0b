/*
 * Runs one guest in a ramen-serving game. InitCustomer binds the guest's child views and sets the
 * order; Update drains a five-heart patience gauge and steps the face animation; OnPointerClick
 * serves whatever the GameSceneController has selected (drink, snack or finished ramen). Once both
 * ramen and drink are served, EatAnimation plays and the coin appears; a later tap scores through
 * GetTotalScore, and ReleaseGuest frees the slot before the object is destroyed. The guest shares
 * the controller's GuestInGameFlag, _GuestsInGame and m_CustomerCount through _ViewIndex.
 * InitCustomer must run before clicks or setters can touch the child views.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

public class GuestController : MonoBehaviour, IPointerClickHandler
{
    /// <summary>
    /// Picks the sprite set through (GuestType + 1) / 2 in InitCustomer and is embedded in every
    /// face sprite name, e.g. type 3 builds names starting "guest_03_".
    /// </summary>
    [SerializeField]
    private int GuestType = 1;

    /// <summary>
    /// A 1-based index into GameData.NoodleInFoodList for scoring; 0 means no ramen is wanted, and
    /// ViewNeedRamen then makes the order image transparent.
    /// </summary>
    private int RamenType = 0;
    /// <summary>
    /// 0 means no drink; ViewDrink then sets F_drink to true, so this guest is finished once the
    /// ramen is served.
    /// </summary>
    private int DrinkType = 0;

    //Ramen 필요한지 여부
    private bool F_ramen = false;
    //Drink 필요한지 여부
    private bool F_drink = false;
    //드링크, 라멘 둘다 서빙 받았는지 여부
    private bool eatFlag = false;

    /// <summary>
    /// The patience gauge. HEARTCOUNT caps it at 5, Update lowers it over time, and reaching 0
    /// before the order is complete removes the guest; the final count also scales the score.
    /// </summary>
    private int m_HeartCount = 5;
    public GameObject _Parent;
    private GameObject B_Heart;
    
    /// <summary>
    /// Resolved from _Parent in Start and InitCustomer, and again lazily in OnPointerClick if it is
    /// still missing.
    /// </summary>
    private GameSceneController GameController;

    //모든 위치에 있는 GuestController는 Location 0에서 시작
    public int _ViewIndex;

    /// <summary>
    /// One of four shared sprite arrays chosen in InitCustomer; face frames are looked up in it by
    /// name through GameData.SpriteIndex.
    /// </summary>
    private Sprite[] GuestSprite;
    
    //손님의 캐릭터 이미지;
    private GameObject GuestIMG;

    /// <summary>
    /// The ramen order icon, destroyed when the ramen is served. The RAMENTYPE setter only redraws
    /// while this is non-null, so setting the type before InitCustomer just stores the value.
    /// </summary>
    private GameObject m_ORamen;
    /// <summary>
    /// The drink order icon, destroyed when the drink is served; the DRINKTYPE setter redraws only
    /// while it exists.
    /// </summary>
    private GameObject m_ODrink;
    public GameObject m_ORamenBg;
    public GameObject m_CoinIMG;
    /// <summary>
    /// The "Food" child that holds the order box. It also works as a button that calls OnRamenView,
    /// and it is destroyed once both items are served.
    /// </summary>
    private GameObject Food;

    //게이지가 줄어들고 있는지에 대한 체크
    private float m_DeltaT;
        
    //3개 중에 하나 라면이 변경되면 얼굴 표정도 바뀌도록 한다.
    private int m_Statues;

    //게이지 3가지 케이스 빈 바라멘
    private GameObject[] m_Oheart = new GameObject[5];
    /// <summary>
    /// Index 0 is the filled heart sprite and index 1 the empty one, as InitHeart draws them.
    /// </summary>
    private Sprite[] m_Sheart = new Sprite[2];

    //앞에 박스 하트 몇개있을때..
    private Sprite[] m_SBgbox = new Sprite[2];

    /// <summary>
    /// A temporary full-heart effect object that is destroyed five seconds after FullHeartAnim
    /// creates it.
    /// </summary>
    private GameObject m_instance;

    /// <summary>
    /// Rebuilt on each GetTotalScore call, because GetRamenScore resets it to 5 before anything is
    /// added.
    /// </summary>
    public int TotalScore;

    /// <summary>
    /// Filled in InitCustomer with fifteen frames loaded in order from the fullHeart_ resource
    /// names.
    /// </summary>
    private Sprite[] m_A_Sheart = new Sprite[15];

    /// <summary>
    /// The time of the last face-frame change; Update moves to the next frame once Time.time minus
    /// this reaches anim_time[animStatue].
    /// </summary>
    private float _TAnim;
    private int animStatue;
    /// <summary>
    /// Hold time per animStatue step: the first frame lasts 2 s, the next two 0.1 s each, and the
    /// fourth 1.3 s. ChangeGuestImage resets animStatue at 4, which keeps the index inside these
    /// four entries.
    /// </summary>
    private float[] anim_time = {2.0f, 0.1f, 0.1f, 1.3f};

    //튜토리얼 손님인지?
    public bool TutFlag = false;

    /// <summary>
    /// Adds an AudioSource if missing and gives it a custom rolloff with a wide spread, then plays
    /// the arrival clip. The source's enabled state follows GameData.SoundFlag, so with sound off
    /// the clip is set but nothing is heard.
    /// </summary>
    void Start()
    {
        if(_Parent !=null)
        {
            GameController = _Parent.GetComponent<GameSceneController>();
        }

        if(this.GetComponent<AudioSource>() == null)
        {
            this.gameObject.AddComponent<AudioSource>();
        }
        AudioSource a = this.gameObject.GetComponent<AudioSource>();
        a.rolloffMode = AudioRolloffMode.Custom;
        a.spread = 100.0f;
        a.maxDistance = 1136.0f;
        this.GetComponent<AudioSource>().clip = Resources.Load<AudioClip>("sound/Customer Appears");
        this.GetComponent<AudioSource>().enabled = GameData.SoundFlag;
        this.GetComponent<AudioSource>().Play();
    }

    // 라멘 타입 간단하게
    public int RAMENTYPE
    {
        get { return RamenType; }

        // The order image refreshes only after InitCustomer has bound m_ORamen.
        set {
            RamenType = value;
            if(m_ORamen !=null)
            {
                ViewNeedRamen(RamenType);
            }
        }
    }

    public int DRINKTYPE
    {
        get { return DrinkType;}

        set { 
            DrinkType = value; 
            if(m_ODrink != null)
            {
                ViewDrink(DrinkType);
            }
        }
    }

    public int HEARTCOUNT
    {
        get { return m_HeartCount; }

        // Clamps only the upper end, so bonuses can be added to the current count: 4 hearts plus a
        // snack worth 3 gives 7, which is stored as 5. The hearts are redrawn only once
        // InitCustomer has bound them.
        set
        {
            m_HeartCount = value;
            if(m_HeartCount >= 5)
            {
                m_HeartCount = 5;
            }
            if(m_Oheart[0] !=null)
            {
                InitHeart(m_HeartCount);
            }
        }
    }

    public int SETGUESTSTATUE{
        get { return m_Statues;}
        // Setting 3 advances the eating-range animation through ChangeGuestImage; any other value
        // shows that state's static face through InitGuest.
        set
        {
            m_Statues = value;
            if(m_Statues != 3)
            {
                InitGuest();
            }
            else
            {
                ChangeGuestImage();
            }
        }
    }

    /// <summary>
    /// A single tap is handled in two stages. First the coin is collected if the guest is fully
    /// served and the coin is showing. Then the same tap is tried as a serve: drink first, then
    /// snack, then ramen, and only the first branch that matches runs.
    /// </summary>
    public void OnPointerClick(PointerEventData EventData)
    {
        if(GameController == null && _Parent !=null)
             GameController = _Parent.GetComponent<GameSceneController>();
             
        //각각의 아이템 체커 F두개가 되면.. 줄어든 게이지만 큼 계산해서 Score보여준다.
        if(F_drink == true && F_ramen == true && eatFlag == true && m_CoinIMG.activeSelf == true)
        {
            // The guest slides toward a fixed point offset by the coin's local position, and the
            // score is computed and sent. ReleaseGuest runs at 0.6 s, before the object is
            // destroyed at 1 s.
            this.GetComponent<AudioSource>().clip = Resources.Load<AudioClip>("sound/mao_shou_qian");
            this.GetComponent<AudioSource>().Play();
            GameData.MoveAnimation(this.gameObject, 0.8f, this.transform.localPosition, GameData.TransPosition(new Vector3(-210, 230, 0) - m_CoinIMG.GetComponent<RectTransform>().localPosition));
            
            GetTotalScore();
            GameController.SetCustomerScore(TotalScore);
            // Collected once: a tap in the second before the guest goes adds and releases nothing.
            eatFlag = false;
            this.Invoke("ReleaseGuest", 0.6f);
            Destroy(this.gameObject, 1.0f);

            // For the level-1 tutorial guest, collecting the coin ends the tutorial. Both
            // controller timers restart from now, so the time spent in the tutorial is not
            // counted.
            if(GameData.LevelIndex ==1 && TutFlag == true)
            {
                TutFlag = false;
                GameController.StartFlag = true;
                GameController.TutorialPanel.SetActive(false);
                GameController.TutorialFlag = false;
                GameController.m_deltaT = Time.time;
                GameController.m_GuestTime = Time.time;
            }
        }

        if(GameController !=null)
        {
            // The controller's selected drink must match this order. The F_drink guard stops a
            // second serve, and guests who ordered no drink already have F_drink set, so this
            // branch is skipped for them.
            if(F_drink == false && DrinkType == GameController.m_DrinkSelectedIndex && GameController.m_DrinkSelectedFlag == true)
            {
                if(TutFlag ==true && GameData.LevelIndex ==1)
                {
                    GameController.G_RamenExplain.SetActive(false);
                }
                if(GameData.LevelIndex ==2 && GameController.TutorialFlag == true)
                {
                    GameController.StartFlag = true;
                    GameController.TutorialFlag = false;
                    GameController.TutorialPanel.SetActive(false);
                }
                // DestroyImmediate clears the icon at once. The whole order box goes only when the
                // ramen has also been served.
                DestroyImmediate(m_ODrink);
                F_drink = true;
                if(F_ramen == true)
                {
                    DestroyImmediate(Food);
                }

                GameController.GiveDrinkToGuestAnim(DrinkType, _ViewIndex);
                GameController.ReleaseDrinkFlag(1);
                // Shows the coin only if eating has already finished; otherwise the last
                // EatAnimation frame shows it.
                SetCoinAnimFlag(1);
                this.GetComponent<AudioSource>().clip = Resources.Load<AudioClip>("sound/tong_guan_xing_xing");
                this.GetComponent<AudioSource>().Play();
            }
            else if(GameController.m_SnackSelectedFlag == true)
            {
                // A snack tap on the tutorial guest clears the tutorial pause and restarts the
                // face timer.
                if(TutFlag == true)
                {
                    TutFlag = false;
                    _TAnim = Time.time;
                    GameController.StartFlag = true;
                }

                // Any guest tapped while a snack is selected gets the snack upgrade's m_GiveNow
                // hearts, whatever it ordered. Resetting m_DeltaT restarts the drain schedule from
                // the new count.
                int dum = GameData.KitchenUpgrade[(int)KITCHENUPGRADE.Snack];
                int _onePoint = GameData.KitUpgradeList[(int)KITCHENUPGRADE.Snack][dum].m_GiveNow;
                HEARTCOUNT = _onePoint + m_HeartCount;
                m_DeltaT = Time.time;

                GameController.GiveSnackToGuestAnim(_ViewIndex);
                this.GetComponent<AudioSource>().clip = Resources.Load<AudioClip>("sound/tong_guan_xing_xing");
                this.GetComponent<AudioSource>().Play();
            }
            else if(eatFlag == false)
            {
                // -1 means no finished bowl is selected, so there is nothing to serve.
                if(GameController.m_RamenCompleteIndex == -1)
                    return;

                // The selected finished bowl's ramen id must equal this guest's RamenType.
                if(F_ramen == false && RamenType == GameController.m_ramenList[GameController.m_RamenCompleteIndex])
                {
                    DestroyImmediate(m_ORamen);
                    F_ramen = true;

                    //손님 나온 그릇 변경
                    
                    GameController.GiveRamenToGuestAnim(_ViewIndex);
                    //음식 설명 View false 처리.
                    GameController.ReleaseRamenexplain(_ViewIndex);

                    // Starts the eating animation; the coin waits for it to finish.
                    SetCoinAnimFlag(0);
                    this.GetComponent<AudioSource>().clip = Resources.Load<AudioClip>("sound/tong_guan_xing_xing");
                    this.GetComponent<AudioSource>().Play();
                }
            }
        }
    }

    // 손님한테 음식 지급후 현금으로 바꾸는 animation을 수행하고 반응
    void ReleaseGuest()
    {
        // Plays the coin animation on the object named "GameCash", then frees this guest's slot in
        // the controller. The customer count is decremented and clamped at zero.
        GameObject.Find("GameCash").GetComponent<Animator>().Play("GetCoinAnim");
        this.GetComponent<AudioSource>().clip = Resources.Load<AudioClip>("sound/shou_yin");
        this.GetComponent<AudioSource>().Play();
        GameController.GuestInGameFlag[_ViewIndex] =false;
        GameController.m_CustomerCount -= 1;
        GameController._GuestsInGame[_ViewIndex] = null;

        if(GameController.m_CustomerCount < 0)
        {
            GameController.m_CustomerCount = 0;
        }
    }


    /// <summary>
    /// The order matters: GetRamenScore resets the total to 5, then the drink and fortune cat
    /// amounts are added. Hearts then scale it to (hearts + 5) * score / 10 + 2, truncated. For
    /// example, a score of 40 with 5 hearts gives 42, and with 3 hearts gives 34.
    /// </summary>
    void GetTotalScore()
    {
        GetRamenScore();
        GetDrinkScore();
        GetFortuneCatScore();

        int a = (int)((m_HeartCount + 5) * (float)TotalScore / 10 + 2);
        TotalScore = a;

        GameObject _numObject  = GameData.NumberSprite(GameData.S_N_orange_num, "+" + TotalScore.ToString());
        _numObject.transform.SetParent(this.transform.parent);
        _numObject.GetComponent<RectTransform>().localPosition = this.GetComponent<RectTransform>().localPosition;
        _numObject.GetComponent<RectTransform>().localScale = new Vector3(1.0f, 1.0f, 1.0f);

        // The heart bonus is added after the orange number is built, so the orange number excludes
        // it; the bonus is shown separately in green, 40 units lower.
        int _heartScore = GetHeartScore();
        TotalScore += _heartScore;

        Vector3 _temp = _numObject.transform.localPosition;
        GameData.MoveAnimation(_numObject, 0.6f, _temp, _temp + new Vector3(0, 50, 0));
        Destroy(_numObject, 0.6f);

        //점수 보여주고 변경..
        if(_heartScore > 0)
        {
            _numObject = GameData.NumberSprite(GameData.S_N_green_num, "+" + _heartScore.ToString());
            _numObject.transform.SetParent(this.transform.parent);
            _numObject.GetComponent<RectTransform>().localPosition = this.GetComponent<RectTransform>().localPosition;
            _numObject.GetComponent<RectTransform>().localScale = new Vector3(1.0f, 1.0f, 1.0f);
            _temp = _numObject.transform.localPosition - new Vector3(0, 40, 0);
            GameData.MoveAnimation(_numObject, 0.6f, _temp, _temp + new Vector3(0, 50, 0));
            Destroy(_numObject, 0.6f);
        }
    }

    //포츈쿠키..
    void GetFortuneCatScore()
    {
        // An upgrade level of 0 or below adds nothing; otherwise that level's m_GiveNow is added.
        int a = GameData.KitchenUpgrade[(int)KITCHENUPGRADE.FortuneCat];
        if(a <= 0)  
            return;
        TotalScore += GameData.KitUpgradeList[(int)KITCHENUPGRADE.FortuneCat][a].m_GiveNow; 
    }

    /// <summary>
    /// Requires RamenType of 1 or more. The recipe row is NoodleInFoodList[RamenType - 1], and the
    /// loop skips its element 0.
    /// </summary>
    void GetRamenScore()
    {
        //기본 메뉴 맛이 생겼을 때 5점 제공
        TotalScore = 5;

        int len = GameData.NoodleInFoodList[RamenType-1].Count;
        for(int i = 1; i < len; i++)
        {
            //재료 넘버를 -101 해서 리스트 index에 맞추기
            int num = GameData.NoodleInFoodList[RamenType - 1][i] - 101 - 1;
            // Ingredients 301 and 302 earn no coins.
            if(GameData.NoodleInFoodList[RamenType - 1][i] == 301 || GameData.NoodleInFoodList[RamenType - 1][i] == 302) //계란과 떡은 넘겨줌
                continue;

            float _percentPoint = 1.0f;
            // Upgrade levels 0 to 3 give multipliers from 1.0 to 1.15; any other level falls back
            // to 1.0.
            if(GameData.MaterialUpgradeList[num] == 0)
                _percentPoint = 1.0f;
            else if(GameData.MaterialUpgradeList[num] == 1)
                _percentPoint = 1.05f;
            else if(GameData.MaterialUpgradeList[num] == 2)
                _percentPoint = 1.1f;
            else if(GameData.MaterialUpgradeList[num] == 3)
                _percentPoint = 1.15f;

            // The coin value is multiplied and truncated; for example, a coin of 10 at level 2
            // gives 11.
            TotalScore += (int)(GameData.FoodCost[GameData.NoodleInFoodList[RamenType-1][i] - 101 - 1].m_Coin * _percentPoint);
        }
    }

    void GetDrinkScore()
    {
        //해당 kit 업그레이드의 리스트의 순서  = (DrinkType - 1 * 5) + (GameData.kitchenUpgrade[DrinkType - 1] - 1)

        //음료수 종류는 없음일때 0
        if(DrinkType == 0)
            return;
            
        // DrinkList holds five entries per drink type, offset by that drink's upgrade level minus
        // one. For example, drink 2 at level 3 uses index 5 + 2 = 7.
        int size = (5 * (DrinkType - 1)) + (GameData.KitchenUpgrade[DrinkType - 1] - 1);
        Drinks dd = GameData.DrinkList[size];
        TotalScore+= dd.m_cost;
    }

    /// <summary>
    /// Gives a bonus of 10 at full hearts, 5 at four hearts, and nothing below that.
    /// </summary>
    int GetHeartScore()
    {
        if(m_HeartCount == 5)
            return 10;
        else if(m_HeartCount == 4)
            return 5;
        else
            return 0;
    }

    // 서빙 상태에 따라 먹는 애니메이션이나 코인을 보여줌
    void SetCoinAnimFlag(int index)
    {
        // Index 0 runs after the ramen is served. It starts twelve EatAnimation coroutines, and
        // drops the order box first if the drink was already served.
        if(index == 0)
        {
            if(F_ramen == true && eatFlag == false)
            {
                if(F_drink == true)
                {
                    DestroyImmediate(Food);
                }
                for(int i=0; i < 12; i++)
                {
                    this.StartCoroutine("EatAnimation", i);
                }
            }
        }
        else if(index == 1)
        {
            // Index 1 runs after the drink is served and acts only if eating already finished. It
            // shows the coin and flying hearts, removes the face, and clears the controller's
            // _GuestsInGame entry; the GuestInGameFlag entry is left for ReleaseGuest.
            if(F_ramen == true && F_drink == true && eatFlag == true && GuestIMG != null)
            {
                m_CoinIMG.SetActive(true);
                HeartAnim();
                m_CoinIMG.GetComponent<Animator>().Play("Coin_Move");
                DestroyImmediate(GuestIMG);
                GameController._GuestsInGame[_ViewIndex] = null;
                GuestIMG = null;
                eatFlag = true;
                _TAnim = Time.time;
            }
        }
        else if(F_ramen == true && eatFlag == true && F_drink == true)
        {
            HeartAnim();
        }
    }

    // 라면 먹이는 코루틴
    System.Collections.IEnumerator EatAnimation(float index)
    {
        // Coroutine i waits 0.2 * i seconds, so the twelve calls spread over about 2.2 s.
        yield return new WaitForSeconds(0.2f * index);
        // Frames cycle 13 to 18, so the six eating frames play twice.
        int number = (int)(index % 6) + 13;
        string guestName = "guest_0" + GuestType.ToString() + "_" + number.ToString();
        if(GuestIMG !=null)
        {
            GuestIMG.GetComponent<Image>().sprite = GameData.SpriteIndex(GuestSprite, guestName);
            GuestIMG.GetComponent<Image>().SetNativeSize();
        }

        //마지막일때 Check해주고 처리..
        if(index >= 11.0f)
        {
            // Only the last coroutine, index 11, marks eating as done.
            eatFlag = true;
            // With the drink served, the guest is swapped for the coin. Without it, InitGuest
            // restores the waiting face until the drink arrives.
            if(F_drink == true)
            {
                DestroyImmediate(GuestIMG);
                if(Food !=null)
                    DestroyImmediate(Food);
                GuestIMG = null;
                m_CoinIMG.SetActive(true);
                m_CoinIMG.GetComponent<Animator>().Play("Coin_Move");
                HeartAnim();

                // On level 1 the tutorial guest opens the "GetCoin" step, which points at this
                // guest.
                if(GameData.LevelIndex ==1 && TutFlag == true)
                {
                    GameController.TutorialPanel.SetActive(true);
                    GameController.TutorialPanel.GetComponent<TutorialController>().TutName = "GetCoin";
                    GameController.TutorialPanel.GetComponent<TutorialController>().TUTBUTTON = this.gameObject;
                    GameController.TutorialPanel.GetComponent<TutorialController>().METHODBTNSCRIPT = null;

                    GameController.TutorialPanel.GetComponent<TutorialController>().InitTutorialPanel();
                    TutFlag = true;
                }
            }
            else
            {
                InitGuest();
            }
        }
    }

    /// <summary>
    /// Does nothing until InitCustomer has bound m_ORamenBg.
    /// </summary>
    public void FullHeartAnim()
    {
        if(m_ORamenBg == null)
            return ;

        // Refills the gauge: 5 plus the current count is clamped to 5. The drain timer restarts
        // from now.
        HEARTCOUNT = 5 + m_HeartCount;
        m_DeltaT = Time.time;

        m_instance = new GameObject();
        m_instance.name = "FullHeart";
        m_instance.transform.SetParent(m_ORamenBg.transform.parent);
        m_instance.AddComponent<RectTransform>();
        m_instance.GetComponent<RectTransform>().localPosition = Vector3.zero;
        m_instance.GetComponent<RectTransform>().localScale = new Vector3(1.0f, 1.0f, 1.0f);
        m_instance.AddComponent<Image>();
        m_instance.GetComponent<Image>().sprite = Resources.Load<Sprite>("Image/Addresources/game_box/fullHeart_1");
        m_instance.GetComponent<Image>().SetNativeSize();

        m_instance.AddComponent<Animator>();
        m_instance.GetComponent<Animator>().runtimeAnimatorController = Resources.Load<RuntimeAnimatorController>("Anim/GuestFullHeart");
        m_instance.GetComponent<Animator>().Play("FullHeartAnim");
        Destroy(m_instance, 5f);
    }

    /// <summary>
    /// Reports the heart count to the controller, then flies one heart sprite per remaining heart.
    /// </summary>
    void HeartAnim()
    {
        GameController.SetCustomerHeart(m_HeartCount);
        for(int i=0; i < m_HeartCount; i++)
        {
            this.StartCoroutine("AddHeartMoveAnim", i);
        }
    }

    System.Collections.IEnumerator AddHeartMoveAnim(int index)
    {
        // Hearts leave 0.2 s apart and each copy is destroyed shortly after its 0.5 s flight.
        yield return new WaitForSeconds(0.2f * index);
        GameObject _h_instance = new GameObject();
        _h_instance.transform.SetParent(this.transform.parent);
        _h_instance.AddComponent<RectTransform>();
        _h_instance.transform.localPosition =this.gameObject.transform.localPosition;
        _h_instance.AddComponent<Image>();
        _h_instance.GetComponent<Image>().sprite= Resources.Load<Sprite>("Image/Addresources/game_box/fullHeart_2");
        _h_instance.GetComponent<Image>().SetNativeSize();

        GameData.MoveAnimation(_h_instance, 0.5f, _h_instance.transform.localPosition, GameData.TransPosition(new Vector3(-290, 280, 0) - m_CoinIMG.GetComponent<RectTransform>().localPosition));
        Destroy(_h_instance, 0.6f);
    }

    /// <summary>
    /// Must run before any interaction. It finds children by name (Food/Ramen_bg, Food/drink,
    /// Food/ramen, Image, Guest_coin and five children under Food/heart) and sets the order.
    /// </summary>
    public void InitCustomer(int G_type, int R_type, int D_type, int index)
    {
        if(_Parent !=null)
        {
            GameController = _Parent.GetComponent<GameSceneController>();
        }
        GuestType = G_type;
        RamenType = R_type;
        DrinkType = D_type;
        _ViewIndex = index;
        F_ramen = false;
        F_drink = false;
        
        m_DeltaT = Time.deltaTime;

        // Types 1–2 use set 1, 3–4 set 2, 5–6 set 3 and 7–8 set 4; any other type leaves
        // GuestSprite unchanged.
        int _Randok = (GuestType + 1) /2;
        if(_Randok == 1)
        {
            GuestSprite = GameData.S_publicguest1;
        }else if(_Randok==2)
        {
            GuestSprite = GameData.S_publicguest2;
        }else if(_Randok ==3)
        {
            GuestSprite = GameData.S_publicguest3;
        }else if(_Randok ==4)
        {
            GuestSprite = GameData.S_publicguest4;
        }
        
        m_ORamenBg = this.transform.Find("Food").Find("Ramen_bg").gameObject;
        m_ODrink   = this.transform.Find("Food").Find("drink").gameObject;
        
        m_ORamen = this.transform.Find("Food").Find("ramen").gameObject;
        GuestIMG = this.transform.Find("Image").gameObject;

        m_CoinIMG = this.transform.Find("Guest_coin").gameObject;
        m_ORamenBg.GetComponent<Animator>().enabled = false;
        
        Food = this.transform.Find("Food").gameObject;
        if(Food.GetComponent<ButtonScript>() == null)
        {
            Food.AddComponent<ButtonScript>();
        }
        // ButtonScript calls OnRamenView on this guest by name when the order box is pressed.
        Food.GetComponent<ButtonScript>().Parent = this.gameObject;
        Food.GetComponent<ButtonScript>().FunctionName = "OnRamenView";

        if(Food.GetComponent<Button>() == null)
        {
            Food.AddComponent<Button>();
        }
        m_CoinIMG.SetActive(false);

        for(int i=0;i < 5; i++)
        {
            m_Oheart[i] = this.transform.Find("Food").Find("heart").GetChild(i).gameObject;
        }

        m_Sheart[0] = Resources.Load<Sprite>("Image/Addresources/game_box/heart_t");
        m_Sheart[1] = Resources.Load<Sprite>("Image/Addresources/game_box/heart_b");

        m_SBgbox[0] = Resources.Load<Sprite>("Image/Addresources/game_box/box_01");
        m_SBgbox[1] = Resources.Load<Sprite>("Image/Addresources/game_box/box_02");

        for(int i=0; i < 15; i++)
        {
            m_A_Sheart[i] = Resources.Load<Sprite>("Image/Addresources/game_box/fullHeart_" + (i+1).ToString());
        }
        //최초 m_Statues = 0
        InitGuest();

        // May set F_drink back to true when no drink is wanted, overriding the reset above.
        ViewDrink(DrinkType);
        ViewNeedRamen(RamenType);

        // A controller-wide full-heart state also applies to guests that arrive while it is on.
        if(GameController.FullHeartFlag == true)
        {
            FullHeartAnim();
        }
            
        // 게이지
        m_DeltaT = Time.time;
        // Patience and face timers both count from arrival.
        _TAnim = Time.time;
    }

    //라멘을 누르면 안내해줌.
    public void Tutorial()
    {
        // Only on level 1, before the game starts and while the panel is hidden. It opens the
        // "FirstRamenView" step and sets TutFlag, which freezes this guest's timers in Update.
        if(GameData.LevelIndex ==1 && GameController.StartFlag ==false && GameController.TutorialPanel.activeSelf == false)
        {
            GameController.TutorialPanel.SetActive(true);
            GameController.TutorialPanel.GetComponent<TutorialController>().TutName = "FirstRamenView";
            GameController.TutorialPanel.GetComponent<TutorialController>().TUTBUTTON = Food;
            GameController.TutorialPanel.GetComponent<TutorialController>().METHODBTNSCRIPT = Food.GetComponent<ButtonScript>();
            GameController.TutorialPanel.GetComponent<TutorialController>().InitTutorialPanel();
            TutFlag = true;
        }
    }
    // m_Statues에 따라서 손님 표정차이 남.
    void InitGuest()
    {
        // Picks a static face by state: 0 shows frame 01, 1 shows 09 and 2 shows 05; any other
        // state builds a name with no frame number.
        string _Temp = "guest_0" + GuestType.ToString() + "_";
        if(m_Statues ==2)
        {
            _Temp = _Temp + "05";
        }
        else if(m_Statues ==1)
        {
            _Temp = _Temp + "09";
        }
        else if(m_Statues ==0)
        {
            _Temp = _Temp + "01";
        }
        GuestIMG.GetComponent<Image>().sprite = GameData.SpriteIndex(GuestSprite, _Temp);
        GuestIMG.GetComponent<Image>().SetNativeSize();

    }

    /// <summary>
    /// Called through ButtonScript on Food; asks the controller to show this ramen's explanation.
    /// </summary>
    void OnRamenView()
    {
        GameController.ViewCustomerRamenExplain(_ViewIndex, RamenType);
    }

    void ChangeGuestImage()
    {
        string[] _Temp = new string[]{"01","02","03", "04","05","06","07","08","09","10","11","12","13","14","15","16","17","18"};
        // The last _Temp index for each state: state 0 uses indices 0–3, state 1 uses 4–7, state 2
        // uses 8–11 and state 3 uses 12–17.
        int[] ArrayNum = new int[]{3,7,11,17};
        string[] Arr  = GuestIMG.GetComponent<Image>().sprite.name.Split('_');
        // The current frame is read back from the sprite name's last "_" part; if it is not found,
        // -1 + 1 starts at index 0.
        int firstIndex = StringIndex(_Temp, Arr[Arr.Length-1]);

        
        firstIndex+=1;
        animStatue+=1;
        // Past the state's last index, state 0 wraps to index 0 and other states go to the first
        // index of their own range. For example, state 1 at index 7 becomes 8, which is over 7, so
        // it wraps to 4 and shows frame 05.
        if(firstIndex > ArrayNum[m_Statues])
        {
            //처음이므로 0으로 초기화
            if(m_Statues == 0)
            {
                firstIndex = 0;
                animStatue = 0;
            }
            else
            {
                // Wrapping in state 2 also opens the one-time "UseSnack" step if a snack upgrade
                // is owned. It pauses the game and points at the controller's snack button.
                if(m_Statues == 2 && GameData.TutorialFlag("UseSnack") == false && GameData.KitchenUpgrade[(int)KITCHENUPGRADE.Snack] > 0)
                {
                    TutFlag = true;
                    GameController.StartFlag = false;
                    GameObject snackbtn  = GameController.tutorialSnackBtn;
                    GameController.TutorialPanel.SetActive(true);
                    GameController.TutorialPanel.GetComponent<TutorialController>().TutName = "UseSnack";
                    GameController.TutorialPanel.GetComponent<TutorialController>().TUTBUTTON = snackbtn;
                    GameController.TutorialPanel.GetComponent<TutorialController>().METHODFDSCRIPT = snackbtn.GetComponent<FoodBtnScript>();
                    GameController.TutorialPanel.GetComponent<TutorialController>().InitTutorialPanel();
                }
                firstIndex = ArrayNum[m_Statues-1] + 1;
                animStatue = 0;
            }
        }
        
        // Keeps animStatue a valid index into anim_time.
        if(animStatue >= 4)
            animStatue = 0;
        string _Sprite = "guest_0" + GuestType.ToString() + "_" + _Temp[firstIndex];
        GuestIMG.GetComponent<Image>().sprite = GameData.SpriteIndex(GuestSprite, _Sprite);
        GuestIMG.GetComponent<Image>().SetNativeSize();
    }

    //Constructer에서 설정해주기.
    void ViewDrink(int D_type)
    {
        // No drink ordered: the icon is hidden and the drink counts as served.
        if(D_type == 0)
        {
            m_ODrink.SetActive(false);
            F_drink = true;
        }
        else
        {
            // The drink icon's name combines the drink type with that drink's current upgrade
            // level.
            int dum  = GameData.KitchenUpgrade[D_type-1];

            string _Temp = "drink_20" + DrinkType.ToString() + dum.ToString();
            m_ODrink.GetComponent<Image>().sprite = GameData.SpriteIndex(GameData.S_publicdrink, _Temp);

            F_drink = false;
        }
    }

    public void ViewNeedRamen(int R_type)
    {
        if(R_type == 0)
        {
            m_ORamen.GetComponent<Image>().sprite = null;
            m_ORamen.GetComponent<Image>().color = new Color(1.0f, 1.0f, 1.0f, 0.0f);
        }
        else
        {
            // The resource path combines RamenIMGNum's group with the type number formatted by
            // GameData.NumberToString.
            string _Temp = "Image/Addresources/public_ramen/rslm" + RamenIMGNum(R_type).ToString() + "_10" + GameData.NumberToString(R_type);
            m_ORamen.GetComponent<Image>().sprite = Resources.Load<Sprite>(_Temp);
        }
    }

    /// <summary>
    /// Maps a ramen number to its image group: 1–12 gives 1, 13–26 gives 2, and so on up to 69–82
    /// giving 6; for example, 30 gives 3. Numbers above 82 give 0.
    /// </summary>
    int RamenIMGNum(int number)
    {
        List<int> a = new List<int>(){12, 26, 40, 54, 68, 82};

        for(int i=0; i < a.Count  ; i++)
        {
            if(number <= a[i])
            {
                return i+1;
            }
        }
        return 0;
    }

    void Update()
    {
        if(GameController == null)
            return;

        // During this guest's tutorial, or before the game starts, both timers are pinned to now,
        // so patience and face are frozen unless the controller's CloseMissionFlag is set.
        if(TutFlag == true || GameController.StartFlag == false)
        {
            if(GameController.CloseMissionFlag == false)
            {
                _TAnim = Time.time;
                m_DeltaT = Time.time;
                return;
            }
        }

        // Timers run only while an item is still missing.
        if(F_drink == false || F_ramen == false)
        {
            float _Ffsets = Time.time - m_DeltaT;
            //표정이 바뀌는 경우
            if(_Ffsets >= 15.0f * (m_Statues+1) && m_Statues != 2)
            {
                // State 0 moves to 1 at 15 s and state 1 to 2 at 30 s; state 2 is the limit here.
                // InitHeart also resets the state from the heart count.
                m_Statues +=1;
            }

            // Measured from m_DeltaT without resetting it, so an unserved full gauge drops at 12,
            // 24, 36, 48 and 60 s; the drop to 0 at 60 s removes the guest.
            if(_Ffsets >= 12.0f * (6 - m_HeartCount) )
            {
                m_HeartCount -= 1;
                InitHeart(m_HeartCount);
            }

            float _TAni = Time.time - _TAnim;
            // Shows the next face frame once the current step's hold time has passed.
            if(_TAni >= anim_time[animStatue])
            {
                _TAnim = Time.time;
                
                ChangeGuestImage();
            }
        }
    }

    void ClearChildObject()
    {

        int count = this.transform.childCount;
        // Runs count - 1 times and always removes child 0, so the last child stays. Clearing
        // m_ORamenBg makes FullHeartAnim do nothing afterwards.
        for(int i=0; i < count - 1; i++)
        {
            DestroyImmediate(this.transform.GetChild(0).gameObject);
        }
        m_ORamenBg = null;
    }

    /// <summary>
    /// A linear search that returns the first matching index, or -1.
    /// </summary>
    int StringIndex(string[] s_dum, string f_name)
    {
        for(int i=0; i < s_dum.Length;i++)
        {
            if(s_dum[i] == f_name)
                return i;
        }
        return -1;
    }
    //babi-gage 5개!!
    void InitHeart(int _Hcount)
    {
        // Does nothing until InitCustomer has bound the hearts.
        if(m_Oheart[0] == null)
            return;

        // Zero hearts with an item still missing removes the guest at once and frees its slot; at
        // zero after a full serve, nothing changes.
        if(_Hcount == 0)
        {
            if(F_drink ==false || F_ramen == false)
            {
                DestroyImmediate(this.gameObject); //손님을 떠나 보내는 코드
                GameController.m_CustomerCount-=1;
                GameController.GuestInGameFlag[_ViewIndex] = false;
            }
            return;
        }

        // Empties the slots from count - 1 up; the next loop then refills the first count slots,
        // so slot count - 1 ends up filled.
        for(int i=m_HeartCount-1; i < 5; i++)
        {
            m_Oheart[i].GetComponent<Image>().sprite = m_Sheart[1];
        }

        for(int i=0; i < m_HeartCount; i++)
        {
            m_Oheart[i].GetComponent<Image>().sprite = m_Sheart[0];
        }

        // 3가지 경우 체크
        if(m_HeartCount >= 5)
        {
            // Full hearts use state 0 and the plain box with its animation off.
            m_Statues = 0;
            m_ORamenBg.GetComponent<Animator>().enabled = false;
            m_ORamenBg.GetComponent<Image>().sprite = m_SBgbox[0];
            m_ORamenBg.GetComponent<Image>().SetNativeSize();;
        }
        else if(m_HeartCount >= 3)
        {
            // Three or four hearts use state 1, still with the plain box.
            m_Statues = 1;
            m_ORamenBg.GetComponent<Animator>().enabled = false;
            m_ORamenBg.GetComponent<Image>().sprite = m_SBgbox[0];
            m_ORamenBg.GetComponent<Image>().SetNativeSize();;
        }
        else if(m_HeartCount >= 1)
        {
            // One or two hearts use state 2 and the second box, and turn its Animator on.
            m_Statues = 2;
            m_ORamenBg.GetComponent<Image>().sprite = m_SBgbox[1];
            m_ORamenBg.GetComponent<Image>().SetNativeSize();;
            m_ORamenBg.GetComponent<Animator>().enabled = true;
        }
    }

}
