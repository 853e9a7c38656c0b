/*
 * Declares enums and plain data structs with no behavior of their own: resource indices, ad, click
 * and SDK kinds, lifecycle stages, customer, ramen, upgrade, food and drink records, plus tween
 * trigger, direction and enable/disable options under the AnimationOrTween namespace.
 */
using System.Net.Security;
using UnityEngine;

/// <summary>
/// Members take values from zero in declaration order, so inserting one shifts the number of every
/// later member.
/// </summary>
public enum ResIndex
{
	//指引
	ResYindao,
	//打钩
	ResChecked,
	//升级弹窗
	ResUpgrade,
	//升级
	ResMarketUpgrades,
	//提示
	ResHints,
	//点击
	ResAim,
	//补充
	ResRefill,
	//弹窗
	ResTasks,
	//ramen任务
	ResTasksRamen,
	//cola任务弹窗2D
	ResTasksDrinks,
	//顾客任务弹窗2D
	ResTasksCustomers,
	//每日红包
	ResClosing,
	//商店
	ResStore,
	//商品介绍
	ResStoreIntroduce,
	ResLock,
    ResMoreGame
}
[HideInInspector]
public enum ADType
{
	NORMAL_1,
	NORMAL_2,
	NATIVE_1,
	NATIVE_2,
	NATIVE_MUL,
	BANNER,
	BANNER_NATIVE,
	BANNER_TEMPLET
}
/// <summary>
/// 购买
/// </summary>
public enum ClickType
{
	NONE,
	FREE_COINS,
	FREE_CASH,
	FREE_LIFE
}
public enum SDKType
{
	NORMAL,
    DEMO,
	AD
}

public enum LifeType{
	AWAKE,
	ONENABLE,
	START,
	UPDATE,
	ONDISABLE,
	ONDESTROY
}


/// <summary>
/// As a struct, assigning or passing it copies all fields, so changing a copy leaves the original
/// untouched.
/// </summary>
public struct _Guest
{
    public int Type;
    public string Name;
    public int Cash;
    public int Point;
    public int AppearLevel;
};
public struct _RAMEN
{
    public int RamenType;  //_ramen_
    public string Name;
    public int RamenCash;
    public int RamenPoint;
    public int DrinkType;
};
public struct KitUpgrade
{
	public int m_Coin;
	public int m_Cash;
	public int m_needLevel;
	public int m_GiveNow;
	public int m_GiveAfter;
}
public struct MatUpgrade
{
	public int Level;
	public string m_Name;
	public string m_Conntent;
	public int m_NeedStar;
}
public struct FoodCost
{
	public int m_Type;
	public string m_Name;
	public string m_FileName;
	public int m_Coin;
	public int m_Supply;
}

public struct Drinks
{
	public int m_cost;
	public string m_Name;
	public string m_FileName;
	public int m_Cash;
	public int m_Coin;
}

enum BTNTYPE
{
	STARTBTN,
	RAMENBTN,
	DRINKBTN,
	CUSTOMERBTN,
	NORMALBTN,
	BUYBTN,//红点
	UPGRADEBTN,
	LEVELBTN
}
/// <summary>
/// Numbering starts at 1, so boy is 1 and specialman is 8; zero matches no member.
/// </summary>
enum GTYPE
{
	boy = 1,
	girl,
	oldman,
	oldlady,
	uncle,
	jgirl,
	samurai,
	specialman
}
enum KITCHENUPGRADE
{
	DrinkTea,
	DrinkBeer,
	DrinkWine,
	FortuneCat,
	Snack,
	Telephone,
	Kitchen
}
namespace AnimationOrTween
{
	public enum Trigger
	{
		OnClick,
		OnHover,
		OnPress,
		OnHoverTrue,
		OnHoverFalse,
		OnPressTrue,
		OnPressFalse,
		OnActivate,
		OnActivateTrue,
		OnActivateFalse,
		OnDoubleClick,
		OnSelect,
		OnSelectTrue,
		OnSelectFalse,
	}

	/// <summary>
	/// The explicit -1, 0 and 1 values let a direction be cast to int and used as a sign.
	/// </summary>
	public enum Direction
	{
		Reverse = -1,
		Toggle = 0,
		Forward = 1,
	}

	public enum EnableCondition
	{
		DoNothing,
		EnableThenPlay,
		IgnoreDisabledState,
	}

	/// <summary>
	/// Follows the same sign scheme as Direction: DisableAfterForward is 1 and DisableAfterReverse
	/// is -1, matching Forward and Reverse.
	/// </summary>
	public enum DisableCondition
	{
		DoNotDisable = 0,
		DisableAfterForward = 1,
		DisableAfterReverse = -1,
	}
}
