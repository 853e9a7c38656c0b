/*
 * Fills the static GameData tables from text assets under Resources/Data, builds the kitchen
 * upgrade table from literal values, loads the sprite sheets under Resources/Image and
 * Resources/numFont, and then switches to LevelScene. Start runs the data pass and then the sprite
 * pass, and the sprite pass ends by queuing the scene change. Each table reader loads one asset,
 * splits it on newlines, skips blank rows and parses fields by tab, comma or space. Tables whose
 * first row is a header are read from index 1. Readers either append to GameData lists, which
 * DataRead clears first, or write into fixed slots of GameData arrays, which a repeated pass
 * overwrites.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Unity calls Start once, when this component first becomes active. Nothing in this class does any
/// work per frame.
/// </summary>
public class LoadingSceneController : MonoBehaviour {

    void Start () {
        // Both passes are synchronous, so every GameData table is filled before the NextScene call
        // queued at the end of SpriteRead fires. GameData members are static, so their values
        // carry over into LevelScene.
        DataRead();
        SpriteRead();
    }

    void Update () {
    }

    //read the game data
    private void DataRead() {
        // Each visit of this scene reads the tables anew, so the lists that the readers append to
        // start empty.
        GameData.DrinkList.Clear(); GameData.GuestList.Clear(); GameData.RamenList.Clear(); GameData.LevelBtnPos.Clear();
        GameData.FoodCost.Clear(); GameData.NewnoodleViewList.Clear(); GameData.FoodOnBowl.Clear();

        // The readers whose targets are not cleared above write into fixed array slots instead of
        // appending, so running the pass again overwrites them rather than adding to them. None of
        // these readers uses another reader's results.
        DrinkListDataRead();
        GuestListDataRead();
        RamenListdataRead();
        LevelBtnPosition();
        LevelNoodleviewDataRead();
        LevelScoreNumber();
        LanguageDataRead();
        NewNoodleViewData();
        FoodOnBowlData();
        LevelFoodBtnViewData();
        NoodleInFoodData();
        FoodCostDataRead();
        KitchenUpgradeDataRead();
    }

    private void GameDataRead() {

        GameSaveController gScontroller = new GameSaveController();
        gScontroller.GamedataRead();
    }

    //厨房升级的时候,的具体内容数据读取
    private void KitchenUpgradeDataRead() {

        //静态figure总数为7个；
        GameData.KitUpgradeList[(int)KITCHENUPGRADE.DrinkTea] = new KitUpgrade[6];
        // In every upgrade array, each row's m_GiveNow equals the m_GiveAfter of the row before
        // it. For example, DrinkTea row 0 ends at 15 and row 1 starts at 15, so the rows form one
        // chain. Keep that link when changing a value. KitUpgradeList must already have a slot for
        // each KITCHENUPGRADE value used here; this method only fills the inner arrays, which have
        // sizes 6, 6, 6, 5, 4, 4 and 4.
        KitUpgrade m_kitchen;
        // m_kitchen is reused for every row. Each row below sets all five fields before it is
        // stored, so no field keeps a value from the previous row by omission.
        m_kitchen = new KitUpgrade();
        m_kitchen.m_Cash = 0;
        m_kitchen.m_Coin = 0;
        m_kitchen.m_needLevel = 0;
        m_kitchen.m_GiveNow = 0;
        m_kitchen.m_GiveAfter = 15;
        GameData.KitUpgradeList[(int)KITCHENUPGRADE.DrinkTea][0] = m_kitchen;
        m_kitchen.m_GiveNow = 15; m_kitchen.m_GiveAfter = 25; m_kitchen.m_Cash = 0; m_kitchen.m_Coin = 5000; m_kitchen.m_needLevel = 0;
        GameData.KitUpgradeList[(int)KITCHENUPGRADE.DrinkTea][1] = m_kitchen;
        m_kitchen.m_GiveNow = 25; m_kitchen.m_GiveAfter = 35; m_kitchen.m_Cash = 30; m_kitchen.m_Coin = 10000; m_kitchen.m_needLevel = 16;
        GameData.KitUpgradeList[(int)KITCHENUPGRADE.DrinkTea][2] = m_kitchen;
        m_kitchen.m_GiveNow = 35; m_kitchen.m_GiveAfter = 45; m_kitchen.m_Cash = 50; m_kitchen.m_Coin = 20000; m_kitchen.m_needLevel = 81;
        GameData.KitUpgradeList[(int)KITCHENUPGRADE.DrinkTea][3] = m_kitchen;
        m_kitchen.m_GiveNow = 45; m_kitchen.m_GiveAfter = 55; m_kitchen.m_Cash = 70; m_kitchen.m_Coin = 40000; m_kitchen.m_needLevel = 121;
        GameData.KitUpgradeList[(int)KITCHENUPGRADE.DrinkTea][4] = m_kitchen;
        // The last DrinkTea row repeats the prices and level of row 4 and only moves the chain on
        // from 55 to 65. The DrinkBeer and DrinkWine tables end the same way (60 to 70 and 65 to
        // 75).
        m_kitchen.m_GiveNow = 55; m_kitchen.m_GiveAfter = 65; m_kitchen.m_Cash = 70; m_kitchen.m_Coin = 40000; m_kitchen.m_needLevel = 121;
        GameData.KitUpgradeList[(int)KITCHENUPGRADE.DrinkTea][5] = m_kitchen;

        GameData.KitUpgradeList[(int)KITCHENUPGRADE.DrinkBeer] = new KitUpgrade[6];
        m_kitchen.m_Cash = 0; m_kitchen.m_Coin = 6000; m_kitchen.m_needLevel = 16; m_kitchen.m_GiveNow = 0; m_kitchen.m_GiveAfter = 20;
        GameData.KitUpgradeList[(int)KITCHENUPGRADE.DrinkBeer][0] = m_kitchen;
        m_kitchen.m_Cash = 0; m_kitchen.m_Coin = 8000; m_kitchen.m_needLevel = 31; m_kitchen.m_GiveNow = 20; m_kitchen.m_GiveAfter = 30;
        GameData.KitUpgradeList[(int)KITCHENUPGRADE.DrinkBeer][1] = m_kitchen;
        m_kitchen.m_Cash = 40; m_kitchen.m_Coin = 15000; m_kitchen.m_needLevel = 46; m_kitchen.m_GiveNow = 30; m_kitchen.m_GiveAfter = 40;
        GameData.KitUpgradeList[(int)KITCHENUPGRADE.DrinkBeer][2] = m_kitchen;
        m_kitchen.m_Cash = 60; m_kitchen.m_Coin = 25000; m_kitchen.m_needLevel = 86; m_kitchen.m_GiveNow = 40; m_kitchen.m_GiveAfter = 50;
        GameData.KitUpgradeList[(int)KITCHENUPGRADE.DrinkBeer][3] = m_kitchen;
        m_kitchen.m_Cash = 80; m_kitchen.m_Coin = 45000; m_kitchen.m_needLevel = 126; m_kitchen.m_GiveNow = 50; m_kitchen.m_GiveAfter = 60;
        GameData.KitUpgradeList[(int)KITCHENUPGRADE.DrinkBeer][4] = m_kitchen;
        m_kitchen.m_Cash = 80; m_kitchen.m_Coin = 45000; m_kitchen.m_needLevel = 126; m_kitchen.m_GiveNow = 60; m_kitchen.m_GiveAfter = 70;
        GameData.KitUpgradeList[(int)KITCHENUPGRADE.DrinkBeer][5] = m_kitchen;

        GameData.KitUpgradeList[(int)KITCHENUPGRADE.DrinkWine] = new KitUpgrade[6];
        m_kitchen.m_Cash = 0; m_kitchen.m_Coin = 10000; m_kitchen.m_needLevel = 31; m_kitchen.m_GiveNow = 0; m_kitchen.m_GiveAfter = 25;
        GameData.KitUpgradeList[(int)KITCHENUPGRADE.DrinkWine][0] = m_kitchen;
        m_kitchen.m_Cash = 0; m_kitchen.m_Coin = 20000; m_kitchen.m_needLevel = 46; m_kitchen.m_GiveNow = 25; m_kitchen.m_GiveAfter = 35;
        GameData.KitUpgradeList[(int)KITCHENUPGRADE.DrinkWine][1] = m_kitchen;
        m_kitchen.m_Cash = 50; m_kitchen.m_Coin = 30000; m_kitchen.m_needLevel = 61; m_kitchen.m_GiveNow = 35; m_kitchen.m_GiveAfter = 45;
        GameData.KitUpgradeList[(int)KITCHENUPGRADE.DrinkWine][2] = m_kitchen;
        m_kitchen.m_Cash = 70; m_kitchen.m_Coin = 40000; m_kitchen.m_needLevel = 91; m_kitchen.m_GiveNow = 45; m_kitchen.m_GiveAfter = 55;
        GameData.KitUpgradeList[(int)KITCHENUPGRADE.DrinkWine][3] = m_kitchen;
        m_kitchen.m_Cash = 90; m_kitchen.m_Coin = 60000; m_kitchen.m_needLevel = 131; m_kitchen.m_GiveNow = 55; m_kitchen.m_GiveAfter = 65;
        GameData.KitUpgradeList[(int)KITCHENUPGRADE.DrinkWine][4] = m_kitchen;
        m_kitchen.m_Cash = 90; m_kitchen.m_Coin = 60000; m_kitchen.m_needLevel = 131; m_kitchen.m_GiveNow = 65; m_kitchen.m_GiveAfter = 75;
        GameData.KitUpgradeList[(int)KITCHENUPGRADE.DrinkWine][5] = m_kitchen;

        GameData.KitUpgradeList[(int)KITCHENUPGRADE.FortuneCat] = new KitUpgrade[5];
        m_kitchen.m_Cash = 30; m_kitchen.m_Coin = 30000; m_kitchen.m_needLevel = 16; m_kitchen.m_GiveNow = 0; m_kitchen.m_GiveAfter = 5;
        GameData.KitUpgradeList[(int)KITCHENUPGRADE.FortuneCat][0] = m_kitchen;
        m_kitchen.m_Cash = 80; m_kitchen.m_Coin = 50000; m_kitchen.m_needLevel = 31; m_kitchen.m_GiveNow = 5; m_kitchen.m_GiveAfter = 10;
        GameData.KitUpgradeList[(int)KITCHENUPGRADE.FortuneCat][1] = m_kitchen;
        m_kitchen.m_Cash = 250; m_kitchen.m_Coin = 20000; m_kitchen.m_needLevel = 76; m_kitchen.m_GiveNow = 10; m_kitchen.m_GiveAfter = 20;
        GameData.KitUpgradeList[(int)KITCHENUPGRADE.FortuneCat][2] = m_kitchen;
        m_kitchen.m_Cash = 300; m_kitchen.m_Coin = 30000; m_kitchen.m_needLevel = 96; m_kitchen.m_GiveNow = 20; m_kitchen.m_GiveAfter = 30;
        GameData.KitUpgradeList[(int)KITCHENUPGRADE.FortuneCat][3] = m_kitchen;
        // In FortuneCat, Snack, Telephone and Kitchen, the last row repeats the prices and level
        // of the row before it, but m_GiveNow and m_GiveAfter are equal, here 30 and 30.
        m_kitchen.m_Cash = 300; m_kitchen.m_Coin = 30000; m_kitchen.m_needLevel = 96; m_kitchen.m_GiveNow = 30; m_kitchen.m_GiveAfter = 30;
        GameData.KitUpgradeList[(int)KITCHENUPGRADE.FortuneCat][4] = m_kitchen;

        GameData.KitUpgradeList[(int)KITCHENUPGRADE.Snack] = new KitUpgrade[4];
        m_kitchen.m_Cash = 0; m_kitchen.m_Coin = 12000; m_kitchen.m_needLevel = 16; m_kitchen.m_GiveNow = 0; m_kitchen.m_GiveAfter = 2;
        GameData.KitUpgradeList[(int)KITCHENUPGRADE.Snack][0] = m_kitchen;
        m_kitchen.m_Cash = 20; m_kitchen.m_Coin = 15000; m_kitchen.m_needLevel = 31; m_kitchen.m_GiveNow = 2; m_kitchen.m_GiveAfter = 3;
        GameData.KitUpgradeList[(int)KITCHENUPGRADE.Snack][1] = m_kitchen;
        m_kitchen.m_Cash = 40; m_kitchen.m_Coin = 25000; m_kitchen.m_needLevel = 46; m_kitchen.m_GiveNow = 3; m_kitchen.m_GiveAfter = 5;
        GameData.KitUpgradeList[(int)KITCHENUPGRADE.Snack][2] = m_kitchen;
        m_kitchen.m_Cash = 40; m_kitchen.m_Coin = 25000; m_kitchen.m_needLevel = 46; m_kitchen.m_GiveNow = 5; m_kitchen.m_GiveAfter = 5;
        GameData.KitUpgradeList[(int)KITCHENUPGRADE.Snack][3] = m_kitchen;

        GameData.KitUpgradeList[(int)KITCHENUPGRADE.Telephone] = new KitUpgrade[4];
        m_kitchen.m_Cash = 0; m_kitchen.m_Coin = 0; m_kitchen.m_needLevel = 0; m_kitchen.m_GiveNow = 0; m_kitchen.m_GiveAfter = 1;
        GameData.KitUpgradeList[(int)KITCHENUPGRADE.Telephone][0] = m_kitchen;
        m_kitchen.m_Cash = 40; m_kitchen.m_Coin = 50000; m_kitchen.m_needLevel = 31; m_kitchen.m_GiveNow = 1; m_kitchen.m_GiveAfter = 2;
        GameData.KitUpgradeList[(int)KITCHENUPGRADE.Telephone][1] = m_kitchen;
        m_kitchen.m_Cash = 50; m_kitchen.m_Coin = 80000; m_kitchen.m_needLevel = 61; m_kitchen.m_GiveNow = 2; m_kitchen.m_GiveAfter = 4;
        GameData.KitUpgradeList[(int)KITCHENUPGRADE.Telephone][2] = m_kitchen;
        m_kitchen.m_Cash = 50; m_kitchen.m_Coin = 80000; m_kitchen.m_needLevel = 61; m_kitchen.m_GiveNow = 4; m_kitchen.m_GiveAfter = 4;
        GameData.KitUpgradeList[(int)KITCHENUPGRADE.Telephone][3] = m_kitchen;

        GameData.KitUpgradeList[(int)KITCHENUPGRADE.Kitchen] = new KitUpgrade[4];
        // Kitchen's chain falls instead of rising: 20, 15, 8, 4, 4. Its first row also starts
        // above 0 while costing nothing, unlike the other tables, whose first m_GiveNow is 0.
        m_kitchen.m_Cash = 0; m_kitchen.m_Coin = 0; m_kitchen.m_needLevel = 0; m_kitchen.m_GiveNow = 20; m_kitchen.m_GiveAfter = 15;
        GameData.KitUpgradeList[(int)KITCHENUPGRADE.Kitchen][0] = m_kitchen;
        m_kitchen.m_Cash = 60; m_kitchen.m_Coin = 60000; m_kitchen.m_needLevel = 16; m_kitchen.m_GiveNow = 15; m_kitchen.m_GiveAfter = 8;
        GameData.KitUpgradeList[(int)KITCHENUPGRADE.Kitchen][1] = m_kitchen;
        m_kitchen.m_Cash = 250; m_kitchen.m_Coin = 250000; m_kitchen.m_needLevel = 31; m_kitchen.m_GiveNow = 8; m_kitchen.m_GiveAfter = 4;
        GameData.KitUpgradeList[(int)KITCHENUPGRADE.Kitchen][2] = m_kitchen;
        m_kitchen.m_Cash = 250; m_kitchen.m_Coin = 250000; m_kitchen.m_needLevel = 31; m_kitchen.m_GiveNow = 4; m_kitchen.m_GiveAfter = 4;
        GameData.KitUpgradeList[(int)KITCHENUPGRADE.Kitchen][3] = m_kitchen;
    }

    //NoodleInFoodList，只读一次，因此放在这；
    private void NoodleInFoodData() {
        // Each row is a count n followed by n comma-separated values, so 3,a,b,c splits into four
        // fields and stores three values. There is no header row. Each row goes to
        // NoodleInFoodList at the same index as its position in the file.
        TextAsset m_text = Resources.Load<TextAsset>("Data/RamenFoodList");
        string[] lines = m_text.text.Split('\n');

        for (int i = 0, count = lines.Length; i < count; i++) {
            // A blank row is skipped without shifting the index, so the slot at that position is
            // left as it was.
            if (lines[i].Trim() == string.Empty) continue;
            string[] m_Temp = lines[i].Trim().Split(',');
            // The count is parsed as decimal. Non-numeric text throws FormatException, which
            // escapes Start and stops every later reader and the sprite pass.
            int m_length = System.Convert.ToInt16(m_Temp[0]);

            // On a count mismatch the method logs and returns. Rows before it stay filled, and no
            // later row is read.
            if (m_Temp.Length != m_length + 1) {
                Debug.Log("RamenFoodList Data isn't match!");
                return;
            }

            GameData.NoodleInFoodList[i] = new List<int>();
            for (int j = 1; j <= m_length; j++) {
                GameData.NoodleInFoodList[i].Add(GameData.HexToInt(m_Temp[j]));
            }
        }
    }

    //理由同NoodleInFood,只读一次,数据挺多的,格式有处理;
    private void LevelFoodBtnViewData() {
        // The first row is a header. In each later row, tab column 1 lists x values and column 2
        // lists y values, both comma-separated, and the j-th x is paired with the j-th y.
        TextAsset m_text = Resources.Load<TextAsset>("Data/FoodOnWorkBench");
        string[] m_lines = m_text.text.Split('\n');

        for (int i = 1, count = m_lines.Length; i < count; i++) {
            if (m_lines[i].Trim() == string.Empty) continue;

            string[] temp = m_lines[i].Trim().Split('\t');
            Vector2 v2Temp = Vector2.zero;
            string[] x = temp[1].Trim().Split(',');
            string[] y = temp[2].Trim().Split(',');
            // Unequal x and y counts log and end the method, leaving all later rows unread.
            if (x.Length != y.Length) {
                Debug.Log("LevelFoodBtnViewData isn't match!");
                return;
            }

            // File row i lands in slot i - 1, so slots follow file position and a blank row leaves
            // its slot untouched.
            GameData.FoodOnWorkBench[i - 1] = new List<Vector2>();
            for (int j = 0; j < x.Length; j++) {
                // Vector2 is a struct, so each Add stores the current x and y. Reusing v2Temp for
                // the next pair does not change entries already added.
                v2Temp.x = GameData.HexToInt(x[j]);
                v2Temp.y = GameData.HexToInt(y[j]);
                GameData.FoodOnWorkBench[i - 1].Add(v2Temp);
            }
        }
    }

    //读表 FoodPosInBowl
    private void FoodOnBowlData() {
        // There is no header row. Every non-blank row must be exactly two comma-separated decimal
        // integers, such as 120,-45, which become one Vector2 appended to FoodOnBowl in file
        // order.
        TextAsset m_text = Resources.Load<TextAsset>("Data/FoodPosInBowl");
        string[] m_line = m_text.text.Split('\n');

        for (int i = 0, count = m_line.Length; i < count; i++) {
            if (m_line[i].Trim() == string.Empty) continue;

            string[] m_temp = m_line[i].Trim().Split(',');
            // A row with more or fewer than two fields logs and ends the method, so every position
            // after it is missing from the list.
            if (m_temp.Length != 2) {
                Debug.Log("FoodOnBowlData isn't match!");
                return;
            }

            Vector2 m_v2temp;
            // Convert.ToInt16 accepts only -32768 to 32767. A coordinate outside that range throws
            // OverflowException, and non-numeric text throws FormatException.
            m_v2temp.x = System.Convert.ToInt16(m_temp[0]);
            m_v2temp.y = System.Convert.ToInt16(m_temp[1]);

            GameData.FoodOnBowl.Add(m_v2temp);
        }
    }

    //读表 NewNoodleView 300版本升级时，将hex-id,改成int-id,直接存为int；
    private void NewNoodleViewData() {

        // There is no header skip. Each non-blank row contributes only its last space-separated
        // token: for a row "3 4 1a", only "1a" goes through HexToInt and is appended.
        TextAsset m_text = Resources.Load<TextAsset>("Data/NewNoodleView");
        string[] m_line = m_text.text.Split('\n');

        for (int i = 0, count = m_line.Length; i < count; i++) {
            if (m_line[i].Trim() == string.Empty) continue;
            string[] m_temp = m_line[i].Trim().Split(' ');
            GameData.NewnoodleViewList.Add(GameData.HexToInt(m_temp[m_temp.Length - 1]));
        }
    }

    //生成关卡分数。要反过头查 level-level-12
    private void LevelScoreNumber() {
        // Reads exactly the first 180 rows and stores the last space-separated token of row i in
        // LevelScoreNumber[i]. A file with fewer than 180 entries after splitting makes m_lines[i]
        // throw IndexOutOfRangeException, and rows past 180 are ignored. A trailing newline yields
        // one extra empty entry, which counts toward the 180.
        TextAsset m_text = Resources.Load<TextAsset>("Data/LevelScore");
        string[] m_lines = m_text.text.Split('\n');

        for (int i = 0; i < 180; i++) {
            // A blank row keeps its index, leaving that level's score slot unchanged.
            if (m_lines[i].Trim() == string.Empty) {
                continue;
            }

            string[] m_x = m_lines[i].Trim().Split(' ');
            GameData.LevelScoreNumber[i] = GameData.HexToInt(m_x[m_x.Length - 1]);
        }

    }

    private void LanguageDataRead() {
        //3　种语音配置
        for (int i = 0; i < 3; i++) {

            // Language index 0 loads the asset with suffix 00, index 1 the one with suffix 01, and
            // index 2 the one with suffix 22. That index is the first subscript of LanguageYindao.
            string m_language = "Data/languageConfig_";
            if (i == 0) {
                m_language = m_language + "00";
            }
            else if (i == 1) {
                m_language = m_language + "01";
            }
            else if (i == 2) {
                m_language = m_language + "22";
            }

            TextAsset m_x = Resources.Load<TextAsset>(m_language);
            // The text is cut at every '>' into blocks. Within a block, the first line is a header
            // that names the resource, and each following line carries one key="value" pair.
            string[] m_tmptext = m_x.text.Split('>');

            // There are sixteen slots, addressed by ResIndex. A resource with no matching block in
            // the file leaves its slot unset.
            GameData.LanguageYindao[i] = new LanguageRes[16];
            //m_tmptext.length-2 因为最后一个括号之后是空行；
            for (int j = 0, count = m_tmptext.Length - 2; j < count; j++) {

                if (m_tmptext[j].Trim() == string.Empty) {
                    continue;
                }

                // The header checks below use Contains, and each branch ends with continue, so the
                // first matching branch wins. A block that matches none of them is ignored.
                string[] m_temp = m_tmptext[j].Trim().Split('\n');

                if (m_temp[0].Contains("ResYindao")) {

                    string[] i_m_return = ReturnLine(m_temp, string.Empty);
                    GameData.LanguageYindao[i][(int)ResIndex.ResYindao] = new LanguageRes();
                    GameData.LanguageYindao[i][(int)ResIndex.ResYindao].RESYINDAO = i_m_return;
                    continue;
                }
                if (m_temp[0].Contains("ResChecked")) {

                    // Only the first line after the header is used, blank or not. The text after
                    // the first '=' is split on double quotes and the piece between the first pair
                    // is kept, so text = "OK" gives OK. A blank line there has no '=', so indexing
                    // [1] throws IndexOutOfRangeException.
                    string temp = m_temp[1].Trim().Split('=')[1].Split('\"')[1];
                    GameData.LanguageYindao[i][(int)ResIndex.ResChecked] = new LanguageRes();
                    GameData.LanguageYindao[i][(int)ResIndex.ResChecked].RESCHECK = temp;
                    continue;
                }
                if (m_temp[0].Contains("ResUpgrade")) {

                    // The title comes from the first line after the header. The intro and explain
                    // values are gathered from every line of the block whose text contains those
                    // words.
                    string m_title = m_temp[1].Trim().Split('=')[1].Split('\"')[1];
                    GameData.LanguageYindao[i][(int)ResIndex.ResUpgrade] = new LanguageRes();
                    GameData.LanguageYindao[i][(int)ResIndex.ResUpgrade].RESUPGRADETITLE = m_title;

                    string[] m_intro = ReturnLine(m_temp, "intro");
                    GameData.LanguageYindao[i][(int)ResIndex.ResUpgrade].RESUPGRADEINTRO = m_intro;

                    string[] m_explain = ReturnLine(m_temp, "explain");
                    GameData.LanguageYindao[i][(int)ResIndex.ResUpgrade].RESUPGRADEEXPLAIN = m_explain;
                    continue;
                }
                if (m_temp[0].Contains("ResMarketUpgrades")) {

                    GameData.LanguageYindao[i][(int)ResIndex.ResMarketUpgrades] = new LanguageRes();

                    string[] m_upgradename = ReturnLine(m_temp, "upgradeName");
                    GameData.LanguageYindao[i][(int)ResIndex.ResMarketUpgrades].RESMARKETUPGRADENAME = m_upgradename;

                    string[] m_upgradeintro = ReturnLine(m_temp, "intro");
                    GameData.LanguageYindao[i][(int)ResIndex.ResMarketUpgrades].RESMARKETUPGRADEINTO = m_upgradeintro;

                    continue;
                }
                if (m_temp[0].Contains("ResHints")) {
                    GameData.LanguageYindao[i][(int)ResIndex.ResHints] = new LanguageRes();

                    string[] m_hint = ReturnLine(m_temp, string.Empty);
                    GameData.LanguageYindao[i][(int)ResIndex.ResHints].RESHINT = m_hint;
                    continue;
                }
                if (m_temp[0].Contains("ResAim")) {

                    GameData.LanguageYindao[i][(int)ResIndex.ResAim] = new LanguageRes();
                    string[] m_aim = ReturnLine(m_temp, string.Empty);
                    GameData.LanguageYindao[i][(int)ResIndex.ResAim].RESAIM = m_aim;
                    continue;
                }
                if (m_temp[0].Contains("ResRefill")) {
                    GameData.LanguageYindao[i][(int)ResIndex.ResRefill] = new LanguageRes();
                    string m_refill = m_temp[1].Trim().Split('=')[1].Split('\"')[1];
                    GameData.LanguageYindao[i][(int)ResIndex.ResRefill].RESREFILL = m_refill;
                    continue;
                }
                if (m_temp[0].Contains("ResTasksRamen")) {
                    GameData.LanguageYindao[i][(int)ResIndex.ResTasksRamen] = new LanguageRes();
                    string[] m_rn = ReturnLine(m_temp, string.Empty);
                    GameData.LanguageYindao[i][(int)ResIndex.ResTasksRamen].RESTASKSRAMENNAME= m_rn;
                    continue;
                }
                if (m_temp[0].Contains("ResTasksDrinks")) {
                    GameData.LanguageYindao[i][(int)ResIndex.ResTasksDrinks] = new LanguageRes();
                    string[] m_rd = ReturnLine(m_temp, string.Empty);
                    GameData.LanguageYindao[i][(int)ResIndex.ResTasksDrinks].RESTASKSDRINKNAME = m_rd;
                    continue;
                }
                if (m_temp[0].Contains("ResTasksCustomers")) {
                    GameData.LanguageYindao[i][(int)ResIndex.ResTasksCustomers] = new LanguageRes();
                    string[] m_cn = ReturnLine(m_temp, string.Empty);
                    GameData.LanguageYindao[i][(int)ResIndex.ResTasksCustomers].RESTASKSCUSTOMERNAME = m_cn;
                    continue;
                }
                // Must stay after the ResTasksRamen, ResTasksDrinks and ResTasksCustomers checks,
                // because Contains("ResTasks") also matches those headers and would put them in
                // the ResTasks slot.
                if (m_temp[0].Contains("ResTasks")) {
                    GameData.LanguageYindao[i][(int)ResIndex.ResTasks] = new LanguageRes();
                    string[] m_task = ReturnLine(m_temp, string.Empty);
                    GameData.LanguageYindao[i][(int)ResIndex.ResTasks].RESTASKS = m_task;
                    continue;
                }
                if (m_temp[0].Contains("ResClosing")) {
                    GameData.LanguageYindao[i][(int)ResIndex.ResClosing] = new LanguageRes();
                    string[] m_closing = ReturnLine(m_temp, string.Empty);
                    GameData.LanguageYindao[i][(int)ResIndex.ResClosing].RESCLOSING = m_closing;
                    continue;
                }
                // ResStore is a prefix of ResStoreIntroduce, so that header is excluded here and
                // handled by the next branch in its own slot.
                if (m_temp[0].Contains("ResStore") && !m_temp[0].Contains("ResStoreIntroduce")) {
                    GameData.LanguageYindao[i][(int)ResIndex.ResStore] = new LanguageRes();

                    // With an empty keyword, ReturnLine takes every value line. RESSTORENAME
                    // therefore also holds the values that the cash, coin, energy and label calls
                    // below pick out again.
                    string[] m_title = ReturnLine(m_temp, string.Empty);
                    GameData.LanguageYindao[i][(int)ResIndex.ResStore].RESSTORENAME = m_title;

                    string[] m_cashtitle = ReturnLine(m_temp, "cash");
                    GameData.LanguageYindao[i][(int)ResIndex.ResStore].RESSTORECASH = m_cashtitle;

                    string[] m_coin = ReturnLine(m_temp, "coin");
                    GameData.LanguageYindao[i][(int)ResIndex.ResStore].RESSTORECOIN = m_coin;

                    string[] m_energy = ReturnLine(m_temp, "energy");
                    GameData.LanguageYindao[i][(int)ResIndex.ResStore].RESSTOREENERGY = m_energy;

                    string[] m_label = ReturnLine(m_temp, "label");
                    GameData.LanguageYindao[i][(int)ResIndex.ResStore].RESSTORELABEL = m_label;

                    continue;
                }
                if (m_temp[0].Contains("ResStoreIntroduce")) {

                    GameData.LanguageYindao[i][(int)ResIndex.ResStoreIntroduce] = new LanguageRes();
                    // This applies the same cash filter that RESSTORECASH uses above, but to the
                    // ResStoreIntroduce block, and the result goes to RESSTOREINTRODUCECASH.
                    string[] m_intro = ReturnLine(m_temp, "cash");
                    GameData.LanguageYindao[i][(int)ResIndex.ResStoreIntroduce].RESSTOREINTRODUCECASH = m_intro;
                    string[] m_coin = ReturnLine(m_temp, "coin");
                    GameData.LanguageYindao[i][(int)ResIndex.ResStoreIntroduce].RESSTOREINTRODUCECOIN = m_coin;
                    string[] m_energy = ReturnLine(m_temp, "energy");
                    GameData.LanguageYindao[i][(int)ResIndex.ResStoreIntroduce].RESSTOREINTRODUCEENERGY= m_energy;
                    continue;
                }
                if (m_temp[0].Contains("ResLock")) {
                    GameData.LanguageYindao[i][(int)ResIndex.ResLock] = new LanguageRes();
                    string[] m_lockn = ReturnLine(m_temp, string.Empty);
                    GameData.LanguageYindao[i][(int)ResIndex.ResLock].RESLOCKNAME = m_lockn;
                    continue;
                }
                if (m_temp[0].Contains("ResMoreGame")) {
                    GameData.LanguageYindao[i][(int)ResIndex.ResMoreGame] = new LanguageRes();
                    string[] m_gamen = ReturnLine(m_temp, string.Empty);
                    GameData.LanguageYindao[i][(int)ResIndex.ResMoreGame].RESMOREGAMENAME = m_gamen;
                    continue;
                }


            }
        }

    }

    //清除空行，换Arry
    private string[] ReturnLine(string[] m_line, string m_keyword) {

        // Walks the block from the line after the header, skipping blank lines and lines that are
        // just '/'. It keeps the quoted value of each line that passes the keyword test, and an
        // empty keyword passes every line.
        List<string> m_Ist = new List<string>();
        for (int i = 1, count = m_line.Length; i < count; i++) {

            if (m_line[i].Trim() == string.Empty) continue;

            if (m_line[i].Trim() == "/") continue;

            if (m_keyword == string.Empty) {
                // The value is piece 1 of the text after the first '=', split on double quotes, so
                // name = "Ramen" gives Ramen. A line without '=' or without a quote makes an index
                // of 1 throw IndexOutOfRangeException.
                string[] m_temp = m_line[i].Trim().Split('=')[1].Split('\"');
                m_Ist.Add(m_temp[1]);
            }
            else {
                // The test is a case-sensitive substring match on the whole trimmed line. The
                // keyword also matches a longer key such as coinTitle, and it matches when it
                // appears inside the quoted text.
                if (m_line[i].Trim().Contains(m_keyword)) {
                    string[] m_temp = m_line[i].Trim().Split('=')[1].Split('\"');
                    m_Ist.Add(m_temp[1]);
                }
            }
        }

        // Copies the list into an array of the same length and order. If no line passed, the
        // result is an empty array.
        string[] m_IN = new string[m_Ist.Count];
        for (int i = 0; i < m_Ist.Count; i++) {
            m_IN[i] = m_Ist[i];
        }
        return m_IN;
    }


    private void DrinkListDataRead() {
        // The first row is a header. Each later row's tab columns are, in order: name, m_Cash,
        // m_Coin, sprite number and m_cost. Drinks are appended in file order.
        TextAsset m_x = Resources.Load<TextAsset>("Data/DrinkList");
        string[] lines = m_x.text.Split('\n');

        for (int i = 1, count = lines.Length; i < count; i++) {
            if (lines[i].Trim() == string.Empty) {
                continue;
            }

            string[] m_temp = lines[i].Trim().Split('\t');
            Drinks m_des = new Drinks();
            m_des.m_cost = GameData.HexToInt(m_temp[4]);
            m_des.m_Cash = GameData.HexToInt(m_temp[1]);
            m_des.m_Coin = GameData.HexToInt(m_temp[2]);
            m_des.m_Name = m_temp[0];
            // The file name is "drink_" followed by the decimal form of HexToInt's result, so a
            // result of 12 gives drink_12.
            m_des.m_FileName = "drink_" + GameData.HexToInt(m_temp[3]).ToString();

            GameData.DrinkList.Add(m_des);
        }
    }

    private void GuestListDataRead() {
        TextAsset m_x = Resources.Load<TextAsset>("Data/Customer");
        string[] lines = m_x.text.Split('\n');

        for (int i = 1, count = lines.Length; i < count; i++) {
            if (lines[i].Trim() == string.Empty) {
                continue;
            }
            string[] m_temp = lines[i].Trim().Split('\t');
            _Guest tmpGuest = new _Guest();
            // Type is the file row minus the header, not the list count. A blank row between
            // guests makes Type skip a number while the GuestList indices do not.
            tmpGuest.Type = i - 1;
            // Column 1 is the name, 2 is Cash, 3 is Point and 4 is AppearLevel. Column 0 is not
            // read.
            tmpGuest.Cash = GameData.HexToInt(m_temp[2]);
            tmpGuest.Point = GameData.HexToInt(m_temp[3]);
            tmpGuest.Name = m_temp[1];
            tmpGuest.AppearLevel = GameData.HexToInt(m_temp[4]);
            GameData.GuestList.Add(tmpGuest);
        }
    }

    private void RamenListdataRead() {
        TextAsset m_x = Resources.Load<TextAsset>("Data/RamenList");
        string[] lines = m_x.text.Split('\n');

        for (int i = 1, count = lines.Length; i < count; i++) {
            if (lines[i].Trim() == string.Empty) {
                continue;
            }

            string[] m_temp = lines[i].Trim().Split('\t');
            _RAMEN mRamen = new _RAMEN();
            // RamenType follows the file row like guest Type does, so a blank row leaves a gap in
            // the numbering but not in RamenList.
            mRamen.RamenType = i - 1;
            mRamen.RamenCash = GameData.HexToInt(m_temp[2]);
            mRamen.RamenPoint = GameData.HexToInt(m_temp[3]);
            mRamen.Name = m_temp[1];
            // DrinkType is set to 0 for every ramen; nothing in this reader sets any other value.
            mRamen.DrinkType = 0;
            GameData.RamenList.Add(mRamen);
        }
    }

    //LevelBtnPosition 跟随关卡读它;
    private void LevelBtnPosition() {
        // The first row is a header. Tab columns 2 and 3 are decimal x and y, appended in file
        // order, so a button's list index counts non-blank rows rather than file rows.
        TextAsset m_x = Resources.Load<TextAsset>("Data/LevelBtnPos");
        string[] lines = m_x.text.Split('\n');

        for (int i = 1, count = lines.Length; i < count; i++) {
            if (lines[i].Trim() == string.Empty) {
                continue;
            }
            Vector2 v2Temp;
            string[] m_temp = lines[i].Trim().Split('\t');
            // Convert.ToInt32 parses decimal only. Text with hex letters throws FormatException.
            v2Temp.x = System.Convert.ToInt32(m_temp[2]);
            v2Temp.y = System.Convert.ToInt32(m_temp[3]);
            GameData.LevelBtnPos.Add(v2Temp);
        }
    }

    private void LevelNoodleviewDataRead() {
        // The first row is a header. Tab column 1 of each row is a space-separated list whose
        // token count sets the size of the int array in slot i - 1; three tokens give an array of
        // three.
        TextAsset m_text = Resources.Load<TextAsset>("Data/NoodleView");
        string[] lines = m_text.text.Split('\n');

        for (int i = 1, count = lines.Length; i < count; i++) {
            if (lines[i].Trim() == string.Empty) {
                continue;
            }

            string[] m_ramen = lines[i].Trim().Split('\t')[1].Split(' ');
            GameData.LevelNoodleviewList[i - 1] = new int[m_ramen.Length];

            for (int j = 0; j < m_ramen.Length; j++) {
                GameData.LevelNoodleviewList[i - 1][j] = GameData.HexToInt(m_ramen[j]);
            }
        }
    }

    private void FoodCostDataRead() {
        // The first row is a header. The tab columns are type (decimal), name, m_Coin, m_Supply
        // and a file-name number. m_FileName is the decimal string of HexToInt's result, with no
        // prefix, unlike drink file names.
        TextAsset m_text = Resources.Load<TextAsset>("Data/FoodCost");
        string[] lines = m_text.text.Split('\n');

        for (int i = 1, count = lines.Length; i < count; i++) {
            if (lines[i].Trim() == string.Empty) {
                continue;
            }
            string[] m_temp = lines[i].Trim().Split('\t');
            FoodCost m_food = new FoodCost();
            m_food.m_Type = System.Convert.ToInt16(m_temp[0]);
            m_food.m_Name = m_temp[1];
            m_food.m_Coin = GameData.HexToInt(m_temp[2]);
            m_food.m_FileName = GameData.HexToInt(m_temp[4]).ToString();
            m_food.m_Supply = GameData.HexToInt(m_temp[3]);

            GameData.FoodCost.Add(m_food);
        }
    }
    //read sprite
    private void SpriteRead() {
        // LoadAll returns every Sprite in the asset at the given path, so each GameData field
        // receives all the sprites of one sheet as an array.
        GameData.S_addsnack = Resources.LoadAll<Sprite>("Image/add_snack");
        GameData.S_checked = Resources.LoadAll<Sprite>("Image/checked");
        GameData.S_closing = Resources.LoadAll<Sprite>("Image/closing");
        GameData.S_collection = Resources.LoadAll<Sprite>("Image/collection");
        GameData.S_estimate = Resources.LoadAll<Sprite>("Image/estimate");
        GameData.S_guide = Resources.LoadAll<Sprite>("Image/guide");
        GameData.S_gamefood = Resources.LoadAll<Sprite>("Image/game_food");
        GameData.S_gamesmoke = Resources.LoadAll<Sprite>("Image/game_smoke");
        GameData.S_gametable1 = Resources.LoadAll<Sprite>("Image/game_table1");
        GameData.S_gametable2 = Resources.LoadAll<Sprite>("Image/game_table2");
        GameData.S_gametable3 = Resources.LoadAll<Sprite>("Image/game_table3");
        GameData.S_guide = Resources.LoadAll<Sprite>("Image/guide");
        GameData.S_hintbox = Resources.LoadAll<Sprite>("Image/hint_box");
        GameData.S_levelbtn = Resources.LoadAll<Sprite>("Image/level_btn");
        GameData.S_levelfree = Resources.LoadAll<Sprite>("Image/level_free");
        GameData.S_levelui = Resources.LoadAll<Sprite>("Image/level_ui");
        GameData.S_lock = Resources.LoadAll<Sprite>("Image/lock");
        GameData.S_lockpoup = Resources.LoadAll<Sprite>("Image/lock_poup");
        GameData.S_noodlebox = Resources.LoadAll<Sprite>("Image/noodle_box");
        GameData.S_moregame = Resources.LoadAll<Sprite>("Image/more_game");
        GameData.S_pause = Resources.LoadAll<Sprite>("Image/pause");
        GameData.S_phone = Resources.LoadAll<Sprite>("Image/phone");
        GameData.S_public1 = Resources.LoadAll<Sprite>("Image/public_1");
        GameData.S_publicdrink = Resources.LoadAll<Sprite>("Image/public_drink");
        GameData.S_publicfoodbtn = Resources.LoadAll<Sprite>("Image/public_food_btn");
        GameData.S_publicguest1 = Resources.LoadAll<Sprite>("Image/public_guest_1");
        GameData.S_publicguest2 = Resources.LoadAll<Sprite>("Image/public_guest_2");
        GameData.S_publicguest3 = Resources.LoadAll<Sprite>("Image/public_guest_3");
        GameData.S_publicguest4 = Resources.LoadAll<Sprite>("Image/public_guest_4");
        GameData.S_publicramen = Resources.LoadAll<Sprite>("Image/public_ramen");
        GameData.S_publicupgradeimg = Resources.LoadAll<Sprite>("Image/public_upgrade_img");
        GameData.S_reward = Resources.LoadAll<Sprite>("Image/reward");
        GameData.S_setting = Resources.LoadAll<Sprite>("Image/setting");
        GameData.S_sjclose = Resources.LoadAll<Sprite>("Image/sj_close");
        GameData.S_sjlevel = Resources.LoadAll<Sprite>("Image/sj_level");
        GameData.S_store = Resources.LoadAll<Sprite>("Image/store");
        GameData.S_storecash = Resources.LoadAll<Sprite>("Image/store_cash");
        GameData.S_phone = Resources.LoadAll<Sprite>("Image/phone");
        GameData.S_storecoin = Resources.LoadAll<Sprite>("Image/store_coin");
        GameData.S_storepower = Resources.LoadAll<Sprite>("Image/store_power");
        GameData.S_top = Resources.LoadAll<Sprite>("Image/top");
        GameData.S_upgradefood = Resources.LoadAll<Sprite>("Image/upgrade_food");
        GameData.S_upgradekitchen = Resources.LoadAll<Sprite>("Image/upgrade_kitchen");
        GameData.S_welcome = Resources.LoadAll<Sprite>("Image/welcome");

        GameData.S_N_closing_rewards = Resources.LoadAll<Sprite>("numFont/closing_reward_num_00_0");
        GameData.S_N_closing_Score = Resources.LoadAll<Sprite>("numFont/closing_score_num_00_0");
        GameData.S_N_count_down = Resources.LoadAll<Sprite>("numFont/count_down_num_0");
        GameData.S_N_free_num = Resources.LoadAll<Sprite>("numFont/free_num_0");
        GameData.S_N_green_num = Resources.LoadAll<Sprite>("numFont/green_num_0");
        GameData.S_N_level_num = Resources.LoadAll<Sprite>("numFont/level_num_0");
        GameData.S_N_num = Resources.LoadAll<Sprite>("numFont/num_0");
        GameData.S_N_orange_num = Resources.LoadAll<Sprite>("numFont/orange_num_0");
        GameData.S_N_percent_num = Resources.LoadAll<Sprite>("numFont/percent_num_0");
        GameData.S_N_pirce_num = Resources.LoadAll<Sprite>("numFont/pirce_num_0");
        GameData.S_N_time_num = Resources.LoadAll<Sprite>("numFont/time_num_0");
        GameData.S_N_yellow_num = Resources.LoadAll<Sprite>("numFont/yellow_num_0");

        // Invoke finds NextScene by its name as a string after 0.5 seconds. Renaming that method
        // breaks the call without any compile error.
        Invoke("NextScene", 0.5f);
    }

    private void NextScene() {
        // Loads the scene named LevelScene, which must be in the build's scene list. This scene is
        // replaced, but the static GameData it filled remains.
        Application.LoadLevel("LevelScene");
    }
}
