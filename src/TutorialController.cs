/*
 * Runs a step-by-step tutorial overlay. A step name in TutName picks, inside InitTutorialPanel,
 * where the guide character, text box, arrow and highlight mask go, which localized line is shown,
 * and sometimes which step name comes next. Most steps add their name to GameData.TutorialText and
 * then save through GameSaveController. _TutIndex decides what a tap on the overlay itself does: 0
 * rebuilds the panel for the current TutName, 9 ignores the tap and 99 hides the overlay. In
 * masked steps, AddMaskChild places a clone of m_tutBtn, or a transparent hit area, inside the
 * mask. That object calls OnTutBtnMethod, which hides the overlay and forwards the click to the
 * target stored through TUTBUTTON, METHODBTNSCRIPT or METHODFDSCRIPT, so those setters must run
 * before such a step is built.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

//检查是否是新手 1.如果是新手，修改相应的值（Text，箭头的方向，GuideBox的大小和位置）；2.如果不是新手，关闭按钮。
//方法OnPointerClick是用来关闭按钮的，其中涉及到新手第五步的操作
public class TutorialController : MonoBehaviour,IPointerClickHandler
{
    /// <summary>
    /// This class is to method to TutorialPanel button
    /// </summary>
    public GameObject MaskImage;
    /// <summary>
    /// Guide character; InitTutorialPanel moves it for each step and reads the guide Text from its
    /// child 1, then that child's child 0.
    /// </summary>
    public GameObject Guide_girl;
    /// <summary>
    /// Arrow whose Image sprite changeArrowImage swaps and whose TweenPosition
    /// GuidArrowMoveAnimation drives.
    /// </summary>
    public GameObject Guide_Arrow;
    /// <summary>
    /// Text box frame; each step resets its sizeDelta and localPosition, so none of its layout
    /// carries over from an earlier step.
    /// </summary>
    public GameObject GuideBox;
    /// <summary>
    /// 这是说明教程的文字
    /// </summary>
    private Text Guide_text;
    // 箭头的方向，0是没有箭头，1左，2上，3右，4下
    private int _direction; 
    /// <summary>
    /// Current step name that InitTutorialPanel branches on. Some branches move it on ("Welcome" to
    /// "FirstBtn", "FirstDrink" to "ClickDrink") or clear it, and AddMaskChild and OnTutBtnMethod
    /// read it too. An unmatched name, including empty, makes InitTutorialPanel change nothing.
    /// </summary>
    public string TutName=string.Empty;
    /// <summary>
    /// Overlay tap mode read by OnPointerClick: 0 rebuilds, 9 ignores, 99 closes, 4 becomes 5.
    /// Every InitTutorialPanel branch that runs assigns it.
    /// </summary>
    private int _TutIndex;
    /// <summary>
    /// Object and method name copied from whichever target script was set last; OnTutBtnMethod uses
    /// them with SendMessage for tags 1 and 2.
    /// </summary>
    private GameObject M_Parent;
    private string M_Function;
    /// <summary>
    /// The two setters keep these from both being non-null, because setting a non-null one clears
    /// the other. Which one is set decides the tag AddMaskChild gives the mask button.
    /// </summary>
    private  ButtonScript M_btnScript;
    private FoodBtnScript M_FoodScript;
    /// <summary>
    /// Target button of the current step. AddMaskChild and the Achievement and NewItem1 steps clone
    /// it, and OnTutBtnMethod sends tag-0 clicks to its GuestController.
    /// </summary>
    private GameObject m_tutBtn;

    /// <summary>
    /// Assigning the direction redraws the arrow at once. InitTutorialPanel therefore sets
    /// DIRECTION before GuidArrowMoveAnimation, which reads _direction.
    /// </summary>
    public int DIRECTION { set { _direction = value; changeArrowImage();} }
    /// <summary>
    /// Unlike DIRECTION, this only stores the value and touches no UI.
    /// </summary>
    public int TUTINDEX { set { _TutIndex = value; } }
    public GameObject TUTBUTTON { set { m_tutBtn = value; } }
    public ButtonScript METHODBTNSCRIPT
    {
        set
        {
            M_btnScript = value;
            // A null value is stored but leaves M_FoodScript, M_Parent and M_Function as they
            // were.
            if (value != null)
            {
                // Clears the food target so AddMaskChild sees only a button target and picks tag
                // 2.
                M_FoodScript = null;
                M_Parent = value.Parent;
                M_Function = value.FunctionName;
            }
        }
    }
    public FoodBtnScript METHODFDSCRIPT
    {
        // The button target is cleared even when value is null. If both end up null, AddMaskChild
        // leaves the tag at 0 and the click goes to m_tutBtn's GuestController.
        set { M_FoodScript = value;M_btnScript = null;
            if (value != null)
            {
                M_Parent = value._Parent;
                M_Function = value._FunctionName;
            }
        }
    }
	void Start ()
    {
	}
    /// <summary>
    /// 当一个事件发生时，这个方法会被EventSystem调用
    /// </summary>
    /// <param name="eventData">发生的事件对应的数据</param>
   public void OnPointerClick(PointerEventData eventData)
    {
        // A tap in mode 0 builds the step named by TutName, and that branch sets the next mode.
        // For example, "Welcome" keeps mode 0 and sets TutName to "FirstBtn", so the next tap
        // builds the FirstBtn step if its flag is not yet set.
        if (_TutIndex == 0)
        {
            InitTutorialPanel();
        }
        else if (_TutIndex == 9)
        {          
            // In mode 9 the overlay swallows taps; the step moves on only through the mask
            // button's OnTutBtnMethod.
            return;
        }
        else if (_TutIndex == 99)
        {
            // Mode 99 is set only by the FirstPerson step, so there a tap anywhere closes the
            // overlay.
            this.gameObject.SetActive(false);
        }
        // This check runs after the chain above, but no branch in InitTutorialPanel sets 4, so
        // only a value set through TUTINDEX reaches it. The new value 5 matches none of the cases,
        // so later taps do nothing.
        if (_TutIndex == 4)
        {
            TUTINDEX = 5;
        }
    }

    /// <summary>
    /// change the image of arrow in Guid_Arrow
    /// </summary>
    private void changeArrowImage()
    {
        // The arrow is switched on first so that case 0 can switch it off and cases 1 to 4 show
        // it. Any other value leaves it visible with its current sprite.
        Guide_Arrow.SetActive(true);
        if (_direction == 0) //0是没有图片，就关闭箭头
        {
            Guide_Arrow.SetActive(false);
        }
        else if (_direction == 1) //1是箭头朝左
        {
            Guide_Arrow.GetComponent<Image>().sprite= GameData.SpriteIndex(GameData.S_guide, "arrows_left");
        }
        else if (_direction == 2) //2是箭头朝上
        {
            Guide_Arrow.GetComponent<Image>().sprite = GameData.SpriteIndex(GameData.S_guide, "arrows_top");
        }
        else if (_direction == 3) //3是箭头朝右
        {
            Guide_Arrow.GetComponent<Image>().sprite = GameData.SpriteIndex(GameData.S_guide, "arrows_right");
        }
        else if (_direction == 4) //4是箭头朝下
        {
            Guide_Arrow.GetComponent<Image>().sprite= GameData.SpriteIndex(GameData.S_guide, "arrows_down");
        }
        // Resizes the Image to the chosen sprite's pixel size, since the four arrow sprites are
        // set without a size. This also runs when case 0 has hidden the arrow.
        Guide_Arrow.GetComponent<Image>().SetNativeSize();
    }
    public void InitTutorialPanel()//判断是否是新手，赋值不同的文字，摆放不同的位置
    {
        // The Text is looked up again on every call, so this child path must stay the same in the
        // Guide_girl hierarchy.
        Guide_text = Guide_girl.transform.GetChild(1).GetChild(0).GetComponent<Text>();
        Guide_text.fontSize = 22;
        // check if it is first to "Welcome"
        if (TutName == "Welcome" && !GameData.TutorialFlag(TutName))
        {
            // Recording the step name happens before the save, so the saved data already includes
            // this step.
            GameData.TutorialText.Add("Welcome");
            // call game save to update save
            this.GameSave();
            // Dark overlay at 0.6 alpha with no highlight, because the mask parent is hidden
            // below.
            this.GetComponent<Image>().color = new Color(0, 0, 0, 0.6f);


            Guide_girl.GetComponent<RectTransform>().localPosition = new Vector3(-128, 140, 0);
            MaskImage.transform.parent.gameObject.SetActive(false);
            // Direction 0 hides the arrow, so no arrow animation runs for this step.
            DIRECTION = 0;
            // Keeping mode 0 lets the next overlay tap run InitTutorialPanel again with the step
            // name set below.
            _TutIndex = 0;
            GuideBox.GetComponent<RectTransform>().localPosition = new Vector3(110, -155, 0);
            GuideBox.GetComponent<RectTransform>().sizeDelta = new Vector2(408, 177);
            // Every step reads its line the same way,
            // LanguageYindao[LanguageIndex][ResYindao].RESYINDAO[n], with its own n; this step
            // uses entry 0.
            Guide_text.text = GameData.LanguageYindao[GameData.LanguageIndex][(int)ResIndex.ResYindao].RESYINDAO[0];
            TutName = "FirstBtn";
        }
        // check if it is level selected first
        else if (TutName == "FirstBtn" && !GameData.TutorialFlag(TutName))
        {
            // From here on, the overlay Image is transparent and the visible highlight comes from
            // MaskImage and its child.
            GameData.TutorialText.Add("FirstBtn");
            Debug.Log("This is First level select line");
            this.GetComponent<Image>().color = new Color(1, 1, 1, 0);
            MaskImage.transform.parent.gameObject.SetActive(true);
            Guide_girl.GetComponent<RectTransform>().localPosition = new Vector3(-150, 86, 0);
            MaskImage.GetComponent<RectTransform>().localPosition = new Vector3(-99, -300, 0);
            // SetNativeSize after the sprite swap sizes the mask to that sprite, and
            // AddMaskChild's transparent-area path copies that sizeDelta.
            MaskImage.GetComponent<Image>().sprite= GameData.SpriteIndex(GameData.S_guide, "mask_checked");
            MaskImage.GetComponent<Image>().SetNativeSize();
            MaskImage.GetComponent<Image>().color = new Color(1, 1, 1, 0.4f);
            DIRECTION = 4;
            // Mode 9: overlay taps are ignored until the cloned button inside the mask is pressed.
            _TutIndex = 9;
            GuideBox.GetComponent<RectTransform>().sizeDelta = new Vector2(330, 125);
            GuideBox.GetComponent<RectTransform>().localPosition = new Vector3(75, -130, 0);
            Guide_Arrow.GetComponent<RectTransform>().localPosition = new Vector3(-105, -175, 0);
            // Called after DIRECTION and the arrow position are set, because the tween is built
            // around the arrow's current position and axis.
            GuidArrowMoveAnimation();
            Guide_text.text = GameData.LanguageYindao[GameData.LanguageIndex][(int)ResIndex.ResYindao].RESYINDAO[1];
            GameSave();
            // TutName is cleared before AddMaskChild, so AddMaskChild makes a clone of m_tutBtn
            // rather than the transparent hit area.
            TutName = string.Empty;
            AddMaskChild();
            // Child 0 is now the clone AddMaskChild made with its children hidden. Making it
            // opaque and turning those children back on shows the full button inside the mask.
            MaskImage.transform.GetChild(0).GetComponent<Image>().color = new Color(1, 1, 1, 1);
            for(int i = 0,length= MaskImage.transform.GetChild(0).childCount; i < length; i++)
            {
                MaskImage.transform.GetChild(0).GetChild(i).gameObject.SetActive(true);
            }
        }
        // check if it is Chose first drink line
        else if (TutName == "FirstDrink")
        {
            // This step has no TutorialFlag check and adds nothing to TutorialText, so it runs
            // whenever TutName is "FirstDrink". Mode 0 then lets the next tap build "ClickDrink".
            this.GetComponent<Image>().color = new Color(0, 0, 0, 0);
            Guide_girl.GetComponent<RectTransform>().localPosition = new Vector3(-177, 385, 0);
            GuideBox.GetComponent<RectTransform>().sizeDelta = new Vector2(250, 85);
            GuideBox.GetComponent<RectTransform>().localPosition = new Vector3(35, -110, 0);
            MaskImage.transform.parent.gameObject.SetActive(false);
            DIRECTION = 0;
            _TutIndex = 0;
            Guide_text.text = GameData.LanguageYindao[GameData.LanguageIndex][(int)ResIndex.ResYindao].RESYINDAO[12];
            TutName = "ClickDrink"; 
        }
        else if(TutName == "ClickDrink")
        {
            this.GetComponent<Image>().color = new Color(1, 1, 1, 0);
            MaskImage.transform.parent.gameObject.SetActive(true);
            Guide_girl.GetComponent<RectTransform>().localPosition = new Vector3(-190, 285, 0);
            GuideBox.GetComponent<RectTransform>().sizeDelta = new Vector2(250, 85);
            GuideBox.GetComponent<RectTransform>().localPosition = new Vector3(35, -110, 0);
            MaskImage.GetComponent<RectTransform>().localPosition = new Vector3(-74, 10, 0);
            MaskImage.GetComponent<Image>().sprite= GameData.SpriteIndex(GameData.S_guide, "mask_achievement");
            MaskImage.GetComponent<Image>().SetNativeSize();
            // With showMaskGraphic off, the mask still clips its children but its own sprite is
            // not drawn.
            MaskImage.GetComponent<Mask>().showMaskGraphic = false;
            DIRECTION = 4;
            _TutIndex = 9;
            // AddMaskChild runs while TutName is still "ClickDrink", which is not one of its
            // hit-area names, so a clone is made.
            AddMaskChild();
            // The clone's own Image is set to zero alpha and its children stay hidden, which
            // leaves an invisible click area over the target.
            MaskImage.transform.GetChild(0).GetComponent<Image>().color = new Color(1, 1, 1, 0);
            Guide_Arrow.GetComponent<RectTransform>().localPosition = new Vector3(-74, 79, 0);
            GuidArrowMoveAnimation();
            Guide_text.text = GameData.LanguageYindao[GameData.LanguageIndex][(int)ResIndex.ResYindao].RESYINDAO[13];
            // Clearing TutName makes a later InitTutorialPanel call change nothing until a caller
            // sets a new step name.
            TutName = string.Empty;

        }
        //check if it is first to "LevelStartBtn"
        else if (TutName == "LevelStartBtn" && !GameData.TutorialFlag(TutName))
        {
            // Gated by TutorialFlag like Welcome and FirstBtn, so this step is built only while
            // the flag for "LevelStartBtn" is unset.
            this.GetComponent<Image>().color = new Color(0, 0, 0, 0.3f);
            MaskImage.transform.parent.gameObject.SetActive(true);
            Guide_girl.GetComponent<RectTransform>().localPosition = new Vector3(-50, 195, 0);
            GuideBox.GetComponent<RectTransform>().sizeDelta = new Vector2(250, 80);
            GuideBox.GetComponent<RectTransform>().localPosition = new Vector3(45, -115, 0);
            MaskImage.GetComponent<RectTransform>().localPosition = new Vector3(0, -90, 0);
            MaskImage.GetComponent<Image>().sprite = GameData.SpriteIndex(GameData.S_guide, "mask_play");
            // The mask sprite is drawn fully opaque here, unlike the hidden mask graphics of most
            // later steps.
            MaskImage.GetComponent<Mask>().showMaskGraphic = true;
            MaskImage.GetComponent<Image>().color = new Color(1, 1, 1, 1f);
            MaskImage.GetComponent<Image>().SetNativeSize();
            DIRECTION = 4;
            _TutIndex = 9;
            Guide_Arrow.GetComponent<RectTransform>().localPosition = new Vector3(0, -5, 0);
            GuidArrowMoveAnimation();
            Guide_text.text = GameData.LanguageYindao[GameData.LanguageIndex][(int)ResIndex.ResYindao].RESYINDAO[2];
            // Recorded after the text is set but before the save, so the saved data includes this
            // step.
            GameData.TutorialText.Add("LevelStartBtn");
            GameSave();
            AddMaskChild();
            // As in FirstBtn, the clone and its children are shown so the real-looking button
            // appears in the mask.
            MaskImage.transform.GetChild(0).GetComponent<Image>().color = new Color(1, 1, 1, 1);
            for (int i = 0, length = MaskImage.transform.GetChild(0).childCount; i < length; i++)
            {
                MaskImage.transform.GetChild(0).GetChild(i).gameObject.SetActive(true);
            }
        }
        // check if it is first to "change Person"
        else if (TutName == "FirstPerson")
        {
            // No TutorialFlag check: this step is recorded and saved each time TutName is
            // "FirstPerson".
            GameData.TutorialText.Add(TutName);
            GameSave();
            this.GetComponent<Image>().color = new Color(1, 1, 1, 0);
            // Mask hidden and mode 99 below, so this step is a message that the next overlay tap
            // closes.
            MaskImage.transform.parent.gameObject.SetActive(false);
            Guide_girl.GetComponent<RectTransform>().localPosition = new Vector3(-210, 312, 0);
            GuideBox.GetComponent<RectTransform>().sizeDelta = new Vector2(328, 105);
            GuideBox.GetComponent<RectTransform>().localPosition = new Vector3(70, -130, 0);
            DIRECTION = 0;
            _TutIndex = 99;
            Guide_text.text = GameData.LanguageYindao[GameData.LanguageIndex][(int)ResIndex.ResYindao].RESYINDAO[3];

        }
        else if (TutName == "FirstRamenView")
        {
            // The remaining steps follow the same pattern: record the name, save, move the guide,
            // mask and arrow, set mode 9, then build the mask button. Only positions, sprites,
            // directions and text indices differ.
            GameData.TutorialText.Add(TutName);
            GameSave();
            this.GetComponent<Image>().color = new Color(1, 1, 1, 0);
            Guide_girl.GetComponent<RectTransform>().localPosition = new Vector3(-222, 404, 0);
            GuideBox.GetComponent<RectTransform>().sizeDelta = new Vector2(250, 85);
            GuideBox.GetComponent<RectTransform>().localPosition = new Vector3(45, -110, 0);
            MaskImage.transform.parent.gameObject.SetActive(true);
            // The mask position is in the mask parent's space; AddMaskChild puts its clone at the
            // mask's centre, so this value decides what the clone covers.
            MaskImage.GetComponent<RectTransform>().localPosition = new Vector3(80, 278, 0);
            MaskImage.GetComponent<Image>().sprite = GameData.SpriteIndex(GameData.S_guide, "mask_achievement");
            MaskImage.GetComponent<Mask>().showMaskGraphic = false;
            MaskImage.GetComponent<Image>().SetNativeSize();
            DIRECTION = 1;
            _TutIndex = 9;
            // Set before GuidArrowMoveAnimation because the tween swings 10 units either side of
            // this point.
            Guide_Arrow.GetComponent<RectTransform>().localPosition = new Vector3(-18, 295, 0);
            GuidArrowMoveAnimation();
            AddMaskChild();
            MaskImage.transform.GetChild(0).GetComponent<Image>().color = new Color(1, 1, 1, 0);
            Guide_text.text = GameData.LanguageYindao[GameData.LanguageIndex][(int)ResIndex.ResYindao].RESYINDAO[4];
        }
        else if (TutName == "FirstFood")
        {
            GameData.TutorialText.Add(TutName);
            GameSave();
            this.GetComponent<Image>().color = new Color(1, 1, 1, 0);
            Guide_girl.GetComponent<RectTransform>().localPosition = new Vector3(-232, 257, 0);
            MaskImage.transform.parent.gameObject.SetActive(true);
            MaskImage.GetComponent<RectTransform>().localPosition = new Vector3(-201, -10, 0);
            MaskImage.GetComponent<Image>().sprite = GameData.SpriteIndex(GameData.S_guide, "mask_achievement");
            MaskImage.GetComponent<Mask>().showMaskGraphic = false;
            MaskImage.GetComponent<Image>().SetNativeSize();
            DIRECTION = 4;
            _TutIndex = 9;
            Guide_Arrow.GetComponent<RectTransform>().localPosition = new Vector3(-209, 70, 0);
            GuidArrowMoveAnimation();
            AddMaskChild();
            MaskImage.transform.GetChild(0).GetComponent<Image>().color = new Color(1, 1, 1, 0);
            // Entry 5 of the localized list; each step's index is fixed in code and must match the
            // list order.
            Guide_text.text = GameData.LanguageYindao[GameData.LanguageIndex][(int)ResIndex.ResYindao].RESYINDAO[5];
        }
        else if (TutName == "SecondFood")
        {
            GameData.TutorialText.Add(TutName);
            GameSave();
            this.GetComponent<Image>().color = new Color(1, 1, 1, 0);
            Guide_girl.GetComponent<RectTransform>().localPosition = new Vector3(-166, 165, 0);
            GuideBox.GetComponent<RectTransform>().sizeDelta = new Vector2(250, 85);
            GuideBox.GetComponent<RectTransform>().localPosition = new Vector3(45, -110, 0);
            MaskImage.transform.parent.gameObject.SetActive(true);
            MaskImage.GetComponent<RectTransform>().localPosition = new Vector3(-163, -97, 0);
            MaskImage.GetComponent<Image>().sprite = GameData.SpriteIndex(GameData.S_guide, "mask_achievement");
            MaskImage.GetComponent<Mask>().showMaskGraphic = false;
            MaskImage.GetComponent<Image>().SetNativeSize();
            DIRECTION = 4;
            _TutIndex = 9;
            Guide_Arrow.GetComponent<RectTransform>().localPosition = new Vector3(-155, -20, 0);
            GuidArrowMoveAnimation();
            AddMaskChild();
            MaskImage.transform.GetChild(0).GetComponent<Image>().color = new Color(1, 1, 1, 0);
            Guide_text.text = GameData.LanguageYindao[GameData.LanguageIndex][(int)ResIndex.ResYindao].RESYINDAO[6];
        }
        else if (TutName == "SoupFood")
        {
            GameData.TutorialText.Add(TutName);
            GameSave();
            this.GetComponent<Image>().color = new Color(1, 1, 1, 0);
            Guide_girl.GetComponent<RectTransform>().localPosition = new Vector3(144, 163, 0);
            GuideBox.GetComponent<RectTransform>().sizeDelta = new Vector2(250, 85);
            GuideBox.GetComponent<RectTransform>().localPosition = new Vector3(45, -110, 0);
            MaskImage.transform.parent.gameObject.SetActive(true);
            MaskImage.GetComponent<RectTransform>().localPosition = new Vector3(224, -105, 0);
            MaskImage.GetComponent<Image>().sprite = GameData.SpriteIndex(GameData.S_guide, "mask_achievement");
            MaskImage.GetComponent<Mask>().showMaskGraphic = false;
            MaskImage.GetComponent<Image>().SetNativeSize();
            DIRECTION = 4;
            _TutIndex = 9;
            Guide_Arrow.GetComponent<RectTransform>().localPosition = new Vector3(229,-25, 0);
            GuidArrowMoveAnimation();
            AddMaskChild();
            MaskImage.transform.GetChild(0).GetComponent<Image>().color = new Color(1, 1, 1, 0);
            Guide_text.text = GameData.LanguageYindao[GameData.LanguageIndex][(int)ResIndex.ResYindao].RESYINDAO[7];
        }
        else if (TutName == "CompleteFood")
        {
            GameData.TutorialText.Add(TutName);
            GameSave();
            this.GetComponent<Image>().color = new Color(1, 1, 1, 0);
            Guide_girl.GetComponent<RectTransform>().localPosition = new Vector3(-197, 265, 0);
            GuideBox.GetComponent<RectTransform>().sizeDelta = new Vector2(250, 85);
            GuideBox.GetComponent<RectTransform>().localPosition = new Vector3(45, -110, 0);
            MaskImage.transform.parent.gameObject.SetActive(true);
            MaskImage.GetComponent<RectTransform>().localPosition = new Vector3(77, 155, 0);
            MaskImage.GetComponent<Image>().sprite = GameData.SpriteIndex(GameData.S_guide, "mask_achievement");
            MaskImage.GetComponent<Mask>().showMaskGraphic = false;
            MaskImage.GetComponent<Image>().SetNativeSize();
            // This is one of the three names for which AddMaskChild makes a transparent hit area,
            // so the click is routed as tag 0 to m_tutBtn's GuestController.
            AddMaskChild();
            DIRECTION = 1;
            _TutIndex = 9;
            Guide_Arrow.GetComponent<RectTransform>().localPosition = new Vector3(10, 145, 0);
            GuidArrowMoveAnimation();
            Guide_text.text = GameData.LanguageYindao[GameData.LanguageIndex][(int)ResIndex.ResYindao].RESYINDAO[8];
        }
        else if (TutName == "GetCoin")
        {
            GameData.TutorialText.Add(TutName);
            GameSave();
            // Same layout pattern as CompleteFood with a different mask height and arrow offset;
            // it also uses the tag-0 hit-area path.
            this.GetComponent<Image>().color = new Color(0, 0, 0, 0);
            Guide_girl.GetComponent<RectTransform>().localPosition = new Vector3(-197, 250, 0);
            GuideBox.GetComponent<RectTransform>().sizeDelta = new Vector2(250, 85);
            GuideBox.GetComponent<RectTransform>().localPosition = new Vector3(45, -110, 0);
            MaskImage.transform.parent.gameObject.SetActive(true);
            MaskImage.GetComponent<RectTransform>().localPosition = new Vector3(77, 105, 0);
            MaskImage.GetComponent<Image>().sprite = GameData.SpriteIndex(GameData.S_guide, "mask_achievement");
            MaskImage.GetComponent<Image>().SetNativeSize();
            MaskImage.GetComponent<Mask>().showMaskGraphic = false;
            AddMaskChild();
            DIRECTION = 1;
            _TutIndex = 9;
            Guide_Arrow.GetComponent<RectTransform>().localPosition = new Vector3(10, 130, 0);
            GuidArrowMoveAnimation();
            Guide_text.text = GameData.LanguageYindao[GameData.LanguageIndex][(int)ResIndex.ResYindao].RESYINDAO[9];
        }
        else if (TutName == "SendGuestDrink")
        {
            GameData.TutorialText.Add(TutName);
            GameSave();
            this.GetComponent<Image>().color = new Color(0, 0, 0, 0);
            Guide_girl.GetComponent<RectTransform>().localPosition = new Vector3(-197, 260, 0);
            GuideBox.GetComponent<RectTransform>().sizeDelta = new Vector2(250, 85);
            GuideBox.GetComponent<RectTransform>().localPosition = new Vector3(35, -110, 0);
            MaskImage.transform.parent.gameObject.SetActive(true);
            MaskImage.GetComponent<RectTransform>().localPosition = new Vector3(77, 105, 0);
            MaskImage.GetComponent<Image>().sprite= GameData.SpriteIndex(GameData.S_guide, "mask_achievement");
            MaskImage.GetComponent<Image>().SetNativeSize();
            MaskImage.GetComponent<Mask>().showMaskGraphic = false;
            // Also uses the hit-area path, so the click reaches m_tutBtn's GuestController rather
            // than a stored target script.
            AddMaskChild();
            DIRECTION = 1;
            _TutIndex = 9;
            Guide_Arrow.GetComponent<RectTransform>().localPosition = new Vector3(10, 155, 0);
            GuidArrowMoveAnimation();
            Guide_text.text = GameData.LanguageYindao[GameData.LanguageIndex][(int)ResIndex.ResYindao].RESYINDAO[14];
        }
        else if (TutName == "Achievement")
        {
            GameData.TutorialText.Add(TutName);
            GameSave();
            // The dark overlay at 0.4 alpha dims everything outside the mask for this step.
            this.GetComponent<Image>().color = new Color(0, 0, 0, 0.4f);
            Guide_girl.GetComponent<RectTransform>().localPosition = new Vector3(80, -78, 0);
            GuideBox.GetComponent<RectTransform>().sizeDelta = new Vector2(200, 130);
            GuideBox.GetComponent<RectTransform>().localPosition = new Vector3(56, -134, 0);
            MaskImage.transform.parent.gameObject.SetActive(true);
            MaskImage.GetComponent<RectTransform>().localPosition = new Vector3(-167, -221, 0);
            MaskImage.GetComponent<Image>().sprite = GameData.SpriteIndex(GameData.S_guide, "mask_achievement");
            MaskImage.GetComponent<Mask>().showMaskGraphic = false;
            MaskImage.GetComponent<Image>().SetNativeSize();
            DIRECTION = 3;
            _TutIndex = 9;
            Guide_Arrow.GetComponent<RectTransform>().localPosition = new Vector3(-70, -215, 0);
            GuidArrowMoveAnimation();
            //when it is "Achieve" TUTORIAL,we need the defferent objectacts in MaskImaage
            for(int i = 0,length = MaskImage.transform.childCount; i < length; i++)
            {
                // Always removes child 0. DestroyImmediate takes it out of the hierarchy at once,
                // so the next child moves to index 0; a deferred Destroy would hit the same child
                // every pass.
                DestroyImmediate(MaskImage.transform.GetChild(0).gameObject);
            }
            // The clone is made here instead of through AddMaskChild. Its children stay active and
            // no ButtonScript routing to OnTutBtnMethod is added, so it keeps whatever behaviour
            // it was cloned with.
            GameObject achieAni = GameObject.Instantiate(m_tutBtn);
            // The original's rect gives the size, so the clone matches it whatever anchors or
            // scale it had.
            Rect scaleRec1 = m_tutBtn.GetComponent<RectTransform>().rect;
            Vector3 pos1 = MaskImage.GetComponent<RectTransform>().localPosition;
            achieAni.transform.SetParent(MaskImage.transform);
            achieAni.GetComponent<RectTransform>().sizeDelta = new Vector2(scaleRec1.width, scaleRec1.height);
            achieAni.GetComponent<RectTransform>().localScale = new Vector3(1, 1, 1);
            // The mask sits at pos1 in its parent, so placing the clone at -pos1 inside the mask
            // puts it at the parent's origin. With the mask at (-167,-221), the clone goes to
            // (167,221) in mask space, which is (0,0) in the parent's space when the mask has unit
            // scale and no rotation.
            achieAni.GetComponent<RectTransform>().localPosition =-pos1;

            Guide_text.text = GameData.LanguageYindao[GameData.LanguageIndex][(int)ResIndex.ResYindao].RESYINDAO[10];
        }
        else if (TutName == "AchieveClaim")
        {
            GameData.TutorialText.Add(TutName);
            GameSave();
            this.GetComponent<Image>().color = new Color(0, 0, 0, 0.4f);
            Guide_girl.GetComponent<RectTransform>().localPosition = new Vector3(-100, 60, 0);
            GuideBox.GetComponent<RectTransform>().sizeDelta = new Vector2(380, 105);
            GuideBox.GetComponent<RectTransform>().localPosition = new Vector3(70, -120, 0);
            MaskImage.transform.parent.gameObject.SetActive(true);
            MaskImage.GetComponent<RectTransform>().localPosition = new Vector3(170, 85, 0);
            MaskImage.GetComponent<Image>().sprite = GameData.SpriteIndex(GameData.S_guide, "mask_award");
            // Here the mask graphic is drawn, tinted by the colour set below.
            MaskImage.GetComponent<Mask>().showMaskGraphic = true;
            MaskImage.GetComponent<Image>().SetNativeSize();
            MaskImage.GetComponent<Image>().color = new Color(0.9137255f, 0.79607844f, 0.49411765f, 0.05f);
            DIRECTION = 2;
            _TutIndex = 9;
            Guide_Arrow.GetComponent<RectTransform>().localPosition = new Vector3(128, 15, 0);
            GuidArrowMoveAnimation();
            AddMaskChild();
            // Child 0 is the clone AddMaskChild just made; its children were hidden there and are
            // shown again so the award button appears complete.
            GameObject go = MaskImage.transform.GetChild(0).gameObject;
            for (int i = 0, length = go.transform.childCount; i < length; i++)
            {
                go.transform.GetChild(i).gameObject.SetActive(true);
            }
            Guide_text.text = GameData.LanguageYindao[GameData.LanguageIndex][(int)ResIndex.ResYindao].RESYINDAO[11];
            GameSave();
        }
        else if (TutName == "UnlikeRamen")
        {
            GameData.TutorialText.Add(TutName);
            GameSave();
            this.GetComponent<Image>().color = new Color(1, 1, 1, 0);
            Guide_girl.GetComponent<RectTransform>().localPosition = new Vector3(-223, -135, 0);
            GuideBox.GetComponent<RectTransform>().sizeDelta = new Vector2(250, 85);
            GuideBox.GetComponent<RectTransform>().localPosition = new Vector3(45, -110, 0);
            MaskImage.transform.parent.gameObject.SetActive(true);
            MaskImage.GetComponent<RectTransform>().localPosition = new Vector3(-173,-378, 0);
            MaskImage.GetComponent<Image>().sprite = GameData.SpriteIndex(GameData.S_guide, "mask_achievement");
            MaskImage.GetComponent<Mask>().showMaskGraphic = false;
            MaskImage.GetComponent<Image>().SetNativeSize();
            DIRECTION = 4;
            _TutIndex = 9;
            Guide_Arrow.GetComponent<RectTransform>().localPosition = new Vector3(-174, -325, 0);
            GuidArrowMoveAnimation();
            AddMaskChild();
            MaskImage.transform.GetChild(0).GetComponent<Image>().color = new Color(1, 1, 1, 0);
            Guide_text.text = GameData.LanguageYindao[GameData.LanguageIndex][(int)ResIndex.ResYindao].RESYINDAO[16];
        }

        else if (TutName == "UsedUp")//这是第二关的第一行的TUTORIAL
        {
            // TutName keeps the value "UsedUp" after this branch, and OnTutBtnMethod checks it to
            // set GameSceneController.StartFlag when the mask button is pressed.
            GameData.TutorialText.Add(TutName);
            GameSave();
            // No overlay colour is set in this step, so the overlay keeps the colour left by the
            // previous one.
            Guide_girl.GetComponent<RectTransform>().localPosition = new Vector3(-151, -280, 0);
            GuideBox.GetComponent<RectTransform>().sizeDelta = new Vector2(303, 100);
            GuideBox.GetComponent<RectTransform>().localPosition = new Vector3(60, -110, 0);
            MaskImage.transform.parent.gameObject.SetActive(true);
            MaskImage.GetComponent<RectTransform>().localPosition = new Vector3(223, -340, 0);
            MaskImage.GetComponent<Image>().sprite = GameData.SpriteIndex(GameData.S_guide, "mask_achievement");
            MaskImage.GetComponent<Mask>().showMaskGraphic = false;            
            MaskImage.GetComponent<Image>().SetNativeSize();
            AddMaskChild();

            // Invisible clone: the click area is over the target while nothing extra is drawn.
            MaskImage.transform.GetChild(0).GetComponent<Image>().color = new Color(1,1,1,0); 
            DIRECTION = 1;
            _TutIndex = 9;
            Guide_Arrow.GetComponent<RectTransform>().localPosition = new Vector3(110, -395, 0);
            GuidArrowMoveAnimation();

            Guide_text.text = GameData.LanguageYindao[GameData.LanguageIndex][(int)ResIndex.ResYindao].RESYINDAO[15];          
        }
        else if (TutName == "NewItem1")//新东西的
        {
            GameData.TutorialText.Add(TutName);
            GameSave();
            this.GetComponent<Image>().color = new Color(0, 0, 0, 0.4f);
            Guide_girl.GetComponent<RectTransform>().localPosition = new Vector3(-185, -250, 0);
            GuideBox.GetComponent<RectTransform>().sizeDelta = new Vector2(250, 85);
            GuideBox.GetComponent<RectTransform>().localPosition = new Vector3(45, -110, 0);
            MaskImage.transform.parent.gameObject.SetActive(true);
            MaskImage.GetComponent<RectTransform>().localPosition = new Vector3(-24, -218, 0);
            MaskImage.GetComponent<Image>().sprite = GameData.SpriteIndex(GameData.S_guide, "mask_checked");
            MaskImage.GetComponent<Mask>().showMaskGraphic = false;
            MaskImage.GetComponent<Image>().SetNativeSize();
            DIRECTION = 2;
            _TutIndex = 9;
            Guide_Arrow.GetComponent<RectTransform>().localPosition = new Vector3(-23, -315, 0);
            GuidArrowMoveAnimation();
            //when it is "NEW ITEM TUTORIAL",we need the defferent objectacts in MaskImaage
            for (int i = 0, length = MaskImage.transform.childCount; i < length; i++)
            {
                // Empties the mask the same way as the Achievement step before the new clone is
                // added.
                DestroyImmediate(MaskImage.transform.GetChild(0).gameObject);
            }
            // As in Achievement, the clone keeps its own components and active children instead of
            // getting a ButtonScript routed to OnTutBtnMethod.
            GameObject achieAni = GameObject.Instantiate(m_tutBtn);
            Rect scaleRec1 = m_tutBtn.GetComponent<RectTransform>().rect;
            Vector3 pos1 = MaskImage.GetComponent<RectTransform>().localPosition;
            achieAni.transform.SetParent(MaskImage.transform);
            achieAni.GetComponent<RectTransform>().sizeDelta = new Vector2(scaleRec1.width, scaleRec1.height);
            achieAni.GetComponent<RectTransform>().localScale = new Vector3(1, 1, 1);
            // Cancels the mask's offset so the clone lines up with where the original sits
            // relative to the mask's parent.
            achieAni.GetComponent<RectTransform>().localPosition = -pos1;

            Guide_text.text = GameData.LanguageYindao[GameData.LanguageIndex][(int)ResIndex.ResYindao].RESYINDAO[18];
        }
        else if (TutName == "NewItem2")
        {
            GameData.TutorialText.Add(TutName);
            GameSave();
            this.GetComponent<Image>().color = new Color(1, 1, 1, 0);
            Guide_girl.GetComponent<RectTransform>().localPosition = new Vector3(-50, 350, 0);
            GuideBox.GetComponent<RectTransform>().sizeDelta = new Vector2(250, 85);
            GuideBox.GetComponent<RectTransform>().localPosition = new Vector3(45, -110, 0);
            MaskImage.transform.parent.gameObject.SetActive(true);
            MaskImage.GetComponent<RectTransform>().localPosition = new Vector3(-239, 315, 0);
            MaskImage.GetComponent<Image>().sprite = GameData.SpriteIndex(GameData.S_guide, "mask_achievement");
            MaskImage.GetComponent<Mask>().showMaskGraphic = false;
            MaskImage.GetComponent<Image>().SetNativeSize();
            DIRECTION = 2;
            _TutIndex = 9;
            Guide_Arrow.GetComponent<RectTransform>().localPosition = new Vector3(-240, 215, 0);
            GuidArrowMoveAnimation();
            AddMaskChild();
            // The transparent clone leaves the mask as a click area only; this step's arrow points
            // up at it from below.
            MaskImage.transform.GetChild(0).GetComponent<Image>().color = new Color(1, 1, 1, 0);
            Guide_text.text = GameData.LanguageYindao[GameData.LanguageIndex][(int)ResIndex.ResYindao].RESYINDAO[19];
        }
        else if (TutName == "UseSnack")
        {
            GameData.TutorialText.Add(TutName);
            GameSave();
            this.GetComponent<Image>().color = new Color(1, 1, 1, 0);
            Guide_girl.GetComponent<RectTransform>().localPosition = new Vector3(-120, 115, 0);
            GuideBox.GetComponent<RectTransform>().sizeDelta = new Vector2(250, 85);
            GuideBox.GetComponent<RectTransform>().localPosition = new Vector3(45, -110, 0);
            MaskImage.transform.parent.gameObject.SetActive(true);
            MaskImage.GetComponent<RectTransform>().localPosition = new Vector3(182,- 15, 0);
            MaskImage.GetComponent<Image>().sprite = GameData.SpriteIndex(GameData.S_guide, "mask_achievement");
            MaskImage.GetComponent<Mask>().showMaskGraphic = false;
            MaskImage.GetComponent<Image>().SetNativeSize();
            DIRECTION = 1;
            _TutIndex = 9;
            Guide_Arrow.GetComponent<RectTransform>().localPosition = new Vector3(120,-18, 0);
            GuidArrowMoveAnimation();
            AddMaskChild();
            MaskImage.transform.GetChild(0).GetComponent<Image>().color = new Color(1, 1, 1, 0);
            // Entry 17 of the localized list; the indices are not in step order, so each branch
            // names its own.
            Guide_text.text = GameData.LanguageYindao[GameData.LanguageIndex][(int)ResIndex.ResYindao].RESYINDAO[17];
        }
    }
	
	void Update ()
    {
	}
    /// <summary>
    /// 向MaskImage添加子物体
    /// </summary>
    void AddMaskChild()
    {
        // The count is taken once, and child 0 is destroyed that many times; DestroyImmediate
        // removes each child at once, so this empties MaskImage.
        int length = MaskImage.transform.childCount;
        for (int i = 0; i < length; i++)
        {
            DestroyImmediate(MaskImage.transform.GetChild(0).gameObject);
        }
        // The route code stored in the button's LevelIndex for OnTutBtnMethod: 0 sends a click to
        // m_tutBtn's GuestController, 1 sends the food script and 2 the button script through
        // SendMessage.
        int tag = 0;
        //if this maskimage is for point，we need diffirent mehtod button
        if (TutName == "GetCoin" || 
            TutName == "CompleteFood" ||
            TutName == "SendGuestDrink")
        {
            // For these three steps no clone is made; a bare RectTransform and Image form the hit
            // area, and the tag stays 0.
            GameObject go = new GameObject();
            go.AddComponent<RectTransform>();
            // Copies the mask's sizeDelta, which the caller has already set with SetNativeSize, so
            // the area covers the whole mask sprite.
            go.GetComponent<RectTransform>().sizeDelta = MaskImage.GetComponent<RectTransform>().sizeDelta;
            tag = 0;
            // Scale, anchors and position are set after SetParent because reparenting keeps the
            // world placement and changes local values. Resetting them afterwards centres the
            // object in the mask at unit scale.
            go.transform.SetParent(MaskImage.transform);
            go.GetComponent<RectTransform>().localScale = new Vector3(1, 1, 1);
            go.GetComponent<RectTransform>().anchorMax = new Vector2(0.5f, 0.5f);
            go.GetComponent<RectTransform>().anchorMin = new Vector2(0.5f, 0.5f);
            go.GetComponent<RectTransform>().localPosition = Vector3.zero;
            go.AddComponent<Image>();
            go.GetComponent<Image>().sprite = null;
            // A null sprite with zero alpha draws nothing, yet the Image remains a graphic the
            // object can be clicked through.
            go.GetComponent<Image>().color = new Color(1, 1, 1, 0);
            go.AddComponent<ButtonScript>();
            // The ButtonScript points back to this controller and OnTutBtnMethod, with the route
            // code in LevelIndex.
            go.GetComponent<ButtonScript>().Parent = this.gameObject;
            go.GetComponent<ButtonScript>().FunctionName = "OnTutBtnMethod";
            go.GetComponent<ButtonScript>().LevelIndex = tag;
        }
        else
        {
            // For the other steps the target button is cloned so the highlight has its exact shape
            // and size.
            GameObject mask = GameObject.Instantiate(m_tutBtn);
            Rect scaleRec = m_tutBtn.GetComponent<RectTransform>().rect;
            mask.transform.SetParent(MaskImage.transform);
            // Reuses length, which now counts the clone's children instead of the mask's.
            length = mask.transform.childCount;
            //if this button have some childs，just close it
            for (int i = 0; i < length; i++)
            {
                // Children are hidden so only the clone's own Image remains. Steps that want the
                // full button turn them back on, and others set the clone's alpha to 0.
                mask.transform.GetChild(i).gameObject.SetActive(false);
            }
            // Size comes from the original's rect, and the clone is then centred in the mask at
            // unit scale, as in the hit-area path.
            mask.GetComponent<RectTransform>().sizeDelta = new Vector2(scaleRec.width, scaleRec.height);
            mask.GetComponent<RectTransform>().localScale = new Vector3(1, 1, 1);
            mask.GetComponent<RectTransform>().anchorMax = new Vector2(0.5f, 0.5f);
            mask.GetComponent<RectTransform>().anchorMin = new Vector2(0.5f, 0.5f);
            mask.GetComponent<RectTransform>().localPosition = Vector3.zero;

            // A food target gets tag 1, and the FoodBtnScript copied from the original is removed
            // from the clone.
            if (M_btnScript == null && M_FoodScript != null)
            {
                tag = 1;
                DestroyImmediate(mask.GetComponent<FoodBtnScript>());
            }
            else if (M_btnScript != null && M_FoodScript == null)
            {
                // A button target gets tag 2, and the copied ButtonScript is removed so the one
                // added below carries the route.
                DestroyImmediate(mask.GetComponent<ButtonScript>()); 
                tag = 2;
            }

            // Added in every clone case, so the click goes through OnTutBtnMethod. When neither
            // target is set, the tag stays 0.
            mask.AddComponent<ButtonScript>();
            mask.GetComponent<ButtonScript>().Parent = this.gameObject;
            mask.GetComponent<ButtonScript>().FunctionName = "OnTutBtnMethod";
            mask.GetComponent<ButtonScript>().LevelIndex = tag;
        }      
    }
    /// <summary>
    /// Receives the ButtonScript added by AddMaskChild; its LevelIndex holds the route code chosen
    /// there.
    /// </summary>
    public void OnTutBtnMethod(ButtonScript _script)
    {
        if (TutName == "UsedUp")
        {
            // The object is found by name at click time, so an object named "GameControllerPanel"
            // with a GameSceneController must exist in the scene.
            GameObject.Find("GameControllerPanel").GetComponent<GameSceneController>().StartFlag = true;
        }
        
        // The overlay is hidden before the click is forwarded, so the forwarded action runs with
        // the tutorial closed.
        this.gameObject.SetActive(false);
        int flag = _script.LevelIndex;
        if (flag == 0)
            {  
            // A new PointerEventData built on the scene's EventSystem is passed directly to the
            // original button's GuestController, without going through a raycast.
            PointerEventData pointr = new PointerEventData(GameObject.Find("EventSystem").GetComponent<EventSystem>());
            m_tutBtn.GetComponent<GuestController>().OnPointerClick(pointr);
            }
            else if (flag == 2)
            {
                // Passes the stored ButtonScript to M_Parent's method named M_Function.
                // DontRequireReceiver means no error is raised when no receiver exists.
                M_Parent.SendMessage(M_Function, M_btnScript, SendMessageOptions.DontRequireReceiver);
            }
            else if (flag == 1)
            {
                // Same forwarding for the food target, with the stored FoodBtnScript as the
                // argument.
                M_Parent.SendMessage(M_Function, M_FoodScript, SendMessageOptions.DontRequireReceiver);
            }
    }
    /// <summary>
    /// use animation to Guide_Arrow
    /// </summary>
    void GuidArrowMoveAnimation()
    {
        // Must run after the arrow is placed and DIRECTION is set, because the swing is built
        // around this position and _direction picks the axis.
        Vector3 pos = Guide_Arrow.transform.localPosition;
        // The swing is 20 units: horizontal for left and right, vertical for up and down. With
        // direction 0 both stay 0, so from and to are equal and the arrow stays still.
        float tempX = 0, tempY = 0;
        if (_direction == 1 || _direction == 3)
        {
            tempX = 20;
        }
        else if (_direction == 2 || _direction == 4)
        {
            tempY = 20;
        }
        // The TweenPosition is added once and reused, so each call only changes its endpoints and
        // restarts it.
        if (Guide_Arrow.GetComponent<TweenPosition>() == null)
        {
            Guide_Arrow.AddComponent<TweenPosition>();
        }
        // Centred on the current point. For example, direction 4 at (-105,-175) tweens from
        // (-105,-185) to (-105,-165) and back every 0.5 seconds.
        Guide_Arrow.GetComponent<TweenPosition>().from = new Vector3(pos.x - tempX / 2, pos.y - tempY / 2, pos.z);
        Guide_Arrow.GetComponent<TweenPosition>().to = new Vector3(pos.x + tempX / 2, pos.y + tempY / 2, pos.z);
        Guide_Arrow.GetComponent<TweenPosition>().duration = 0.5f;
        Guide_Arrow.GetComponent<TweenPosition>().style = UITweener.Style.PingPong;
        Guide_Arrow.GetComponent<TweenPosition>().PlayForward();

    }
    void GameSave()
    {
        // A new GameSaveController is created for every save and its GameDataSave is called.
        GameSaveController game = new GameSaveController();
        game.GameDataSave();
    }
}
