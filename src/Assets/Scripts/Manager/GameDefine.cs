/*
 * Shared enums, plain data structs and callback delegate types used by the managers and the UI.
 * Several enums are read by position elsewhere: LgManager indexes its education names by
 * XueLiType, and ChengJiuManager indexes its entry list by ChengJiuType, so member order matters.
 */
using System.Collections.Generic;

/// <summary>
/// Marker interface with no members; implementing it requires nothing.
/// </summary>
public interface IUIManager
{
}

public interface IGameManager
{
}

public enum ProjectType
{
    xiaoshuo = 0,
    dongzuo,
    ertong,
    juesebanyan,
    jingsu,
    kapai,
    moni,
    tiyu,
    xiuxian,
    yizhi,
    zuanshi,
    /// <summary>
    /// As the last member its value is 11, the number of real types; LgManager gives it no name.
    /// </summary>
    ProjectType_count,
}

/// <summary>
/// LgManager's GetPeoTypeStr treats any value other than chengxu as meishu.
/// </summary>
public enum PeopleType
{
    meishu = 0,
    chengxu,
}

/// <summary>
/// Order matches LgManager's name array; values outside 0 to 4 wrap there, so 5 shows the first
/// name.
/// </summary>
public enum XueLiType
{
    XueLi_gaozhong = 0,   // 高中
    XueLi_dazhuan,        // 大专
    XueLi_benke,          // 本科
    XueLi_shuoshi,        // 硕士
    XueLi_boshi,          // 博士
}

public enum ZhaoPingType
{
    ZhaoPingType_xiaozhao = 0,  // 校园招聘
    ZhaoPingType_shehui,        // 社会招聘
    ZhaoPingType_lietou,        // 猎头
}

public enum TitelType
{
    TitelType_name = 0,
    TitelType_ability,
    TitelType_age,
    TitelType_wages,
    TitelType_xueli,
    TitelType_zhiwei,
    TitelType_sex,
    TitelType_entrytime,
    TitelType_birthday,
    TitelType_jianlitime,
    TitelType_xiangmu,
}

/// <summary>
/// Values must stay contiguous from 0: ChengJiuManager builds its list in enum order and indexes it
/// by value.
/// </summary>
public enum ChengJiuType
{
    studioname_0 = 0,
    projectname_5,
    projectname_10,
    projectname_50,
    ChengJiuType_pochang_5,
    ChengJiuType_pochang_15,
    ChengJiuType_xiaozhao_500,
    ChengJiuType_playads_5,
    ChengJiuType_playads_15,
    ChengJiuType_playads_40,
    ChengJiuType_playads_60,
    ChengJiuType_playads_80,
    ChengJiuType_playads_150,
    ChengJiuType_playads_512,
    ChengJiuType_feiqiu_1,
    ChengJiuType_feiqiu_5,
    ChengJiuType_feiqiu_20,
    ChengJiuType_feiqiu_50,
    ChengJiuType_ouhuang_1,
    ChengJiuType_ouhuang_5,
    ChengJiuType_ouhuang_20,
    ChengJiuType_ouhuang_50,
    ChengJiuType_diyitongjin_100,
    ChengJiuType_xiaomubiao,
}

public enum GameState
{
    GameState_mainUI = 0,
    GameState_funcUI,
    GameState_yuanGongUI,
    GameState_gaikuangUI,
    GameState_chengJiuUI,
    GameState_settUI,
}

public enum EventPriority
{
    high = 0,
    medium,
    low,
    very_low,
}

public enum LogType
{
    LogType_good = 0,
    LogType_error,
}

// GlobaleData.GetUIColor 的颜色表下标
public enum UIColor
{
    xuanzhonglv = 0,
    biaotihei,
    wenbenhei,
    disable,
    beijinghui,
    baise,
    mihuang,
    zhonghui,
    hongse,
    touminghui,
}

public enum BtnState
{
    BtnState_n = 0,
    BtnState_p,
    BtnState_h,
    BtnState_d,
}

public enum SaveType
{
    saveFile = 0,
    fetchFile,
}

public enum InputInfoType
{
    InputInfoType_editHotelName = 0,
}

public enum InputInfoBox_Type
{
    InputInfoBox_type_ok = 0,
    InputInfoBox_type_no = 1,
}

public enum MyPlatformType
{
    Platform_Tap = 0,
    Platform_Ios,
    Platform_haouyou,
    Platform_4399,
}

public enum GameType
{
    GameType_kjxxl = 0,
    GameType_kjxxl2,
    GameType_yibixiao,
    GameType_litijihe6,
    GameType_lifangqishi,
    GameType_heibaidiedai,
    GameType_liusemipan,
    GameType_renshengzhilu,
    GameType_fanhkuaiguiwei,
    GameType_zhixingyingjkiu,
    GameType_shuzimiti,
    /// <summary>
    /// Value 11, the number of members before it.
    /// </summary>
    GameType_count,
}

public enum SoundType
{
    SoundType_bgm = 0,
    SoundType_btn,
    SoundType_cell,
    SoundType_refresh,
}

public struct TimeInfo
{
    public int year;
    public int month;
    public int day;
    public int weekDay;
    public int totalDay;
}

public struct ZhaoPinResult
{
    public bool isOk;
    public int wages;
    public float ablity;
    public XueLiType xueli;
    public int age;
    /// <summary>
    /// LgManager's name helpers read true as the male list.
    /// </summary>
    public bool sex;
}

/// <summary>
/// Callback signatures: four of these nine return an int and the other five return nothing.
/// </summary>
public delegate int PopBoxDelegate(int type);
public delegate int NewProjectDelegate(Projectinfo info);
public delegate void ProjectDetailDelegate(Projectinfo info);
public delegate void YuanGongDetailDelegate(int type);
public delegate int ZhaoPinSetUIDelegate(int type, ZhaoPinInfo info);
public delegate int InputInfoDelegate(int type, string inputStr);
public delegate void CellClickDelegate(CellDataInfo data);
public delegate void MulClickDelegate(int maxnum);
public delegate void BackEventDelegate();

/// <summary>
/// Groups three strings, an int type and an InputInfoDelegate, which receives that type and the
/// entered string.
/// </summary>
public struct InputInfo
{
    public string titleStr;
    public string desStr;
    public string defaultStr;
    public int type;
    public InputInfoDelegate onCallback;
}

/// <summary>
/// Bundles a title, the CellDataInfo rows, the TitelType columns, a multi-select flag and three
/// callbacks; ChengJiuManager.GetChengJiuList fills a list of the row type held here.
/// </summary>
public class CommonListUIInfo
{
    public string title;
    public List<CellDataInfo> cellDataInfoList;
    public List<TitelType> titleList;
    public bool isCanMulSel;
    public CellClickDelegate onClickDelegate;
    public MulClickDelegate onMulClickDelegate;
    public BackEventDelegate backEvent;
}
