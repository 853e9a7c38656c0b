/*
 * Holds one block of localised UI strings, tagged with ResName, so callers read it only through
 * properties of the matching kind. Storage is a few slots: one title string plus the intro,
 * explain, m_cash, m_coin and m_energy arrays. Each setter retags the object with its kind name
 * and writes its slot. Each getter returns the slot only when the tag matches, and otherwise
 * returns null (or an empty string for single-string properties). Properties of one kind share a
 * tag, so they coexist; setting a property of another kind retags the object and hides the earlier
 * values.
 */
using UnityEngine;

/// <summary>
/// Used as one instance per resource kind; the kitchen panel reads the ResMarketUpgrades entry of
/// GameData.LanguageYindao for the current language.
/// </summary>
public class LanguageRes
{

    //资源名字
    string ResName;
    //标题描述
    string title;
    //介绍描述
    string[] intro;
    //游戏指南
    string[] explain;
    /// <summary>
    /// The three currency arrays are used only by the ResStore and ResStoreIntroduce kinds.
    /// </summary>
    string[] m_cash;
    string[] m_coin;
    string[] m_energy;


    public LanguageRes()
    {

    }
    /// <summary>
    /// Setting RESNAME directly changes which properties answer without touching any slot.
    /// </summary>
    public string RESNAME
    {
        set { ResName = value; }
        get { return ResName; }
    }
    

    /// <summary>
    /// Returns intro[index] only for the ResYindao kind, else an empty string; an index outside
    /// intro throws IndexOutOfRangeException, and a null intro throws NullReferenceException.
    /// </summary>
    public string YINDAOINDEX(int index)
    {
        if (ResName == "ResYindao")
        {
            return intro[index];
        }
        return string.Empty;
    }

    /// <summary>
    /// 设置获取当前语言 实质存储资源数组
    /// </summary>
    public string[] RESYINDAO
    {
        get
        {
            if (ResName == "ResYindao")
            {
                return intro;
            }
            // A kind mismatch returns null rather than an empty array, so callers indexing the
            // result must check for it.
            return null;
        }
        set
        {
            if (ResName != "ResYindao")
            {
                // Retagging happens before the write, so the setter always leaves the object
                // readable as ResYindao.
                ResName = "ResYindao";
            }
            this.intro = value;

        }
    }
    /// <summary>
    /// 检查页面标题语言
    /// </summary>
    public string RESCHECK
    {
        get
        {
            if (ResName == "ResChecked")
            {
                return title;
            }
            // Single-string kinds return an empty string on mismatch, unlike the array kinds.
            return string.Empty;
        }
        set
        {
            if (ResName != "ResChecked")
            {
                ResName = "ResChecked";
            }
            this.title = value;

        }
    }

    /// <summary>
    /// RESUPGRADETITLE, RESUPGRADEINTRO and RESUPGRADEEXPLAIN all tag ResUpgrade, so one instance
    /// can hold the title, intro and explain together.
    /// </summary>
    public string RESUPGRADETITLE
    {
        get
        {
            if (ResName == "ResUpgrade")
            {
                return title;
            }
            return string.Empty;
        }
        set
        {
            if (ResName != "ResUpgrade")
            {
                ResName = "ResUpgrade";
            }
            this.title = value;

        }
    }
    //升级页面功能介绍
    public string[] RESUPGRADEINTRO
    {
        get
        {
            if (ResName == "ResUpgrade")
            {
                return intro;
            }
            return null;
        }
        set
        {
            if (ResName != "ResUpgrade")
            {
                ResName = "ResUpgrade";
            }
            this.intro = value;

        }
    }
    //升级文字说明
    public string[] RESUPGRADEEXPLAIN
    {
        get
        {
            if (ResName == "ResUpgrade")
            {
                return explain;
            }
            return null;
        }
        set
        {
            if (ResName != "ResUpgrade")
            {
                ResName = "ResUpgrade";
            }
            this.explain = value;

        }
    }

    /// <summary>
    /// The name list for market upgrades lives in intro and is indexed by upgrade slot.
    /// </summary>
    public string[] RESMARKETUPGRADENAME
    {
        get
        {
            if (ResName == "ResMarketUpgrades")
            {
                return intro;
            }
            return null;
        }
        set
        {
            if (ResName != "ResMarketUpgrades")
            {
                ResName = "ResMarketUpgrades";
            }
            this.intro = value;

        }
    }
    //升级文字说明
    public string[] RESMARKETUPGRADEINTO
    {
        // The descriptions for market upgrades live in explain, the same tag as the names, so both
        // stay readable together.
        get
        {
            if (ResName == "ResMarketUpgrades")
            {
                return explain;
            }
            return null;
        }
        set
        {
            if (ResName != "ResMarketUpgrades")
            {
                ResName = "ResMarketUpgrades";
            }
            this.explain = value;

        }
    }
    /// <summary>
    /// Shares intro with many kinds. Setting RESHINT after RESUPGRADEINTRO replaces intro and
    /// retags the object as ResHints, so RESUPGRADEEXPLAIN then returns null even though explain
    /// still holds data.
    /// </summary>
    public string[] RESHINT
    {
        get
        {
            if (ResName == "ResHints")
            {
                return intro;
            }
            return null;
        }
        set
        {
            if (ResName != "ResHints")
            {
                ResName = "ResHints";
            }
            this.intro = value;

        }
    }
    public string[] RESAIM
    {
        get
        {
            if (ResName == "ResAim")
            {
                return intro;
            }
            return null;
        }
        set
        {
            if (ResName != "ResAim")
            {
                ResName = "ResAim";
            }
            this.intro = value;

        }
    }
    /// <summary>
    /// Like RESCHECK and RESUPGRADETITLE, this writes the shared title slot under its own tag.
    /// </summary>
    public string RESREFILL
    {
        get
        {
            if (ResName == "ResRefill")
            {
                return title;
            }
            return string.Empty;
        }
        set
        {
            if (ResName != "ResRefill")
            {
                ResName = "ResRefill";
            }
            this.title = value;

        }
    }

    #region  任务介绍界面 资源
    /// <summary>
    /// Each task kind uses its own tag over the same intro slot, so one instance can hold only one
    /// of them.
    /// </summary>
    public string[] RESTASKS
    {
        get
        {
            if (ResName == "ResTasks")
            {
                return intro;
            }
            return null;
        }
        set
        {
            if (ResName != "ResTasks")
            {
                ResName = "ResTasks";
            }
            this.intro = value;

        }
    }
    public string[] RESTASKSRAMENNAME
    {
        get
        {
            if (ResName == "ResTasksRamen")
            {
                return intro;
            }
            return null;
        }
        set
        {
            if (ResName != "ResTasksRamen")
            {
                ResName = "ResTasksRamen";
            }
            this.intro = value;

        }
    }
    public string[] RESTASKSDRINKNAME
    {
        get
        {
            if (ResName == "ResTasksDrinks")
            {
                return intro;
            }
            return null;
        }
        set
        {
            if (ResName != "ResTasksDrinks")
            {
                ResName = "ResTasksDrinks";
            }
            this.intro = value;

        }
    }
    public string[] RESTASKSCUSTOMERNAME
    {
        get
        {
            if (ResName == "ResTasksCustomers")
            {
                return intro;
            }
            return null;
        }
        set
        {
            if (ResName != "ResTasksCustomers")
            {
                ResName = "ResTasksCustomers";
            }
            this.intro = value;

        }
    }
    #endregion
    /// <summary>
    /// Closing text is another intro-backed list under the ResClosing tag.
    /// </summary>
    public string[]RESCLOSING
    {
        get
        {
            if (ResName == "ResClosing")
            {
                return intro;
            }
            return null;
        }
        set
        {
            if (ResName != "ResClosing")
            {
                ResName = "ResClosing";
            }
            this.intro = value;

        }
    }
    /// <summary>
    /// The ResStore kind spreads its five lists across intro, m_cash, m_coin, m_energy and explain,
    /// all under one tag.
    /// </summary>
    public string[] RESSTORENAME
    {
        get
        {
            if (ResName == "ResStore")
            {
                return intro;
            }
            return null;
        }
        set
        {
            if (ResName != "ResStore")
            {
                ResName = "ResStore";
            }
            this.intro = value;

        }
    }
      public string[] RESSTORECASH
    {
        get
        {
            if (ResName == "ResStore")
            {
                return m_cash;
            }
            return null;
        }
        set
        {
            if (ResName != "ResStore")
            {
                ResName = "ResStore";
            }
            this.m_cash = value;

        }
    }
      public string[] RESSTORECOIN
    {
        get
        {
            if (ResName == "ResStore")
            {
                return m_coin;
            }
            return null;
        }
        set
        {
            if (ResName != "ResStore")
            {
                ResName = "ResStore";
            }
            this.m_coin = value;

        }
    }
      public string[] RESSTOREENERGY
    {
        get
        {
            if (ResName == "ResStore")
            {
                return m_energy;
            }
            return null;
        }
        set
        {
            if (ResName != "ResStore")
            {
                ResName = "ResStore";
            }
            this.m_energy = value;

        }
    }
      public string[] RESSTORELABEL
    {
        get
        {
            if (ResName == "ResStore")
            {
                return explain;
            }
            return null;
        }
        set
        {
            if (ResName != "ResStore")
            {
                ResName = "ResStore";
            }
            this.explain = value;

        }
    }
    

    /// <summary>
    /// ResStoreIntroduce writes the same m_cash, m_coin and m_energy slots as ResStore under a
    /// different tag, so one instance cannot serve both kinds at once.
    /// </summary>
    public string[] RESSTOREINTRODUCECASH
    {
        get
        {
            if (ResName == "ResStoreIntroduce")
            {
                return m_cash;
            }
            return null;
        }
        set
        {
            if (ResName != "ResStoreIntroduce")
            {
                ResName = "ResStoreIntroduce";
            }
            this.m_cash = value;

        }
    }
    public string[] RESSTOREINTRODUCECOIN
    {
        get
        {
            if (ResName == "ResStoreIntroduce")
            {
                return m_coin;
            }
            return null;
        }
        set
        {
            if (ResName != "ResStoreIntroduce")
            {
                ResName = "ResStoreIntroduce";
            }
            this.m_coin = value;

        }
    }
    public string[] RESSTOREINTRODUCEENERGY
    {
        get
        {
            if (ResName == "ResStoreIntroduce")
            {
                return m_energy;
            }
            return null;
        }
        set
        {
            if (ResName != "ResStoreIntroduce")
            {
                ResName = "ResStoreIntroduce";
            }
            this.m_energy = value;

        }
    }


    /// <summary>
    /// Lock names use intro under the ResLock tag.
    /// </summary>
    public string[] RESLOCKNAME
    {
        get
        {
            if (ResName == "ResLock")
            {
                return intro;
            }
            return null;
        }
        set
        {
            if (ResName != "ResLock")
            {
                ResName = "ResLock";
            }
            this.intro = value;

        }
    }
    /// <summary>
    /// The more-game name list uses intro under the ResMoreGame tag.
    /// </summary>
    public string[] RESMOREGAMENAME
    {
        get
        {
            if (ResName == "ResMoreGame")
            {
                return intro;
            }
            return null;
        }
        set
        {
            if (ResName != "ResMoreGame")
            {
                ResName = "ResMoreGame";
            }
            this.intro = value;

        }
    }


}
