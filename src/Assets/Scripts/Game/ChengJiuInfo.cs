/*
 * Tracks one achievement: its type, whether it is finished, and the target it must reach.
 * GetCurValue reads the matching counter from Game.GameDataManager.ChengJiuM and sets MaxValue for
 * the type as a side effect, and CheckUpdate compares the two to set IsFinish. Save writes an XML
 * element only for finished achievements, and Open restores the type and flag from such an
 * element.
 */
using System.Xml;
using UnityEngine;



public class ChengJiuInfo : CellDataInfo
{
    public ChengJiuType ChengJiuType { get; set; }
    public override string GetName()
    {
        return LgManager.GetChengJiuName(ChengJiuType);
    }
    public string GetDes()
    {
        return LgManager.GetChengJiuDes(ChengJiuType);
    }
    public bool IsFinish { get; set; }

    /// <summary>
    /// Set only inside GetCurValue, so it reads 0 on a fresh instance until that method has run
    /// once.
    /// </summary>
    public long MaxValue { get; private set; }

    public int desId;
    

    public ChengJiuInfo()
    {
    }


    /// <summary>
    /// Returns an empty string while unfinished, so only finished achievements are written, and a
    /// written isfinish is then always 1.
    /// </summary>
    public string Save()
    {
        string s = string.Empty;
        if (IsFinish)
        {
            s = string.Format("<chengjiu type=\"{0}\" isfinish=\"{1}\" />", (int)ChengJiuType, IsFinish ? 1 : 0);
        }

        return s;
    }


    /// <summary>
    /// int.Parse throws if either attribute is missing or not an integer, and the type is set
    /// before the flag is read.
    /// </summary>
    public void Open(XmlElement zhaopinElm)
    {
        ChengJiuType = (ChengJiuType)int.Parse(zhaopinElm.GetAttribute("type"));
        IsFinish = int.Parse(zhaopinElm.GetAttribute("isfinish")) == 1;
    }

    /// <summary>
    /// Each case picks which counter to read and the target it must reach. For example,
    /// projectname_10 with 7 projects named returns 7 and sets MaxValue to 10. Types that share a
    /// counter differ only in their target.
    /// </summary>
    public long GetCurValue()
    {
        long curvalue = 0;
        switch (ChengJiuType)
        {
            case ChengJiuType.studioname_0:
                curvalue = Game.GameDataManager.ChengJiuM.GetStudioNameCount();
                MaxValue = 1;
                break;
            case ChengJiuType.projectname_5:
                curvalue = Game.GameDataManager.ChengJiuM.GetProjectNameCount();
                MaxValue = 5;
                break;
            case ChengJiuType.projectname_10:
                curvalue = Game.GameDataManager.ChengJiuM.GetProjectNameCount();
                MaxValue = 10;
                break;
            case ChengJiuType.projectname_50:
                curvalue = Game.GameDataManager.ChengJiuM.GetProjectNameCount();
                MaxValue = 50;
                break;
            case ChengJiuType.ChengJiuType_pochang_5:
                curvalue = Game.GameDataManager.ChengJiuM.GetPoChanCount();
                MaxValue = 5;
                break;
            case ChengJiuType.ChengJiuType_pochang_15:
                curvalue = Game.GameDataManager.ChengJiuM.GetPoChanCount();
                MaxValue = 15;
                break;
            case ChengJiuType.ChengJiuType_xiaozhao_500:
                curvalue = Game.GameDataManager.ChengJiuM.GetXiaoZhaoPeopleCount();
                MaxValue = 500;
                break;
            case ChengJiuType.ChengJiuType_playads_5:
                curvalue = Game.GameDataManager.ChengJiuM.GetPlayAdsCount();
                MaxValue = 5;
                break;
            case ChengJiuType.ChengJiuType_playads_15:
                curvalue = Game.GameDataManager.ChengJiuM.GetPlayAdsCount();
                MaxValue = 15;
                break;
            case ChengJiuType.ChengJiuType_playads_40:
                curvalue = Game.GameDataManager.ChengJiuM.GetPlayAdsCount();
                MaxValue = 40;
                break;
            case ChengJiuType.ChengJiuType_playads_60:
                curvalue = Game.GameDataManager.ChengJiuM.GetPlayAdsCount();
                MaxValue = 60;
                break;
            case ChengJiuType.ChengJiuType_playads_80:
                curvalue = Game.GameDataManager.ChengJiuM.GetPlayAdsCount();
                MaxValue = 80;
                break;
            case ChengJiuType.ChengJiuType_playads_150:
                curvalue = Game.GameDataManager.ChengJiuM.GetPlayAdsCount();
                MaxValue = 150;
                break;
            case ChengJiuType.ChengJiuType_playads_512:
                curvalue = Game.GameDataManager.ChengJiuM.GetPlayAdsCount();
                MaxValue = 521;
                break;


            case ChengJiuType.ChengJiuType_feiqiu_1:
                curvalue = Game.GameDataManager.ChengJiuM.GetFeiQiuCount();
                MaxValue = 1;
                break;
            case ChengJiuType.ChengJiuType_feiqiu_5:
                curvalue = Game.GameDataManager.ChengJiuM.GetFeiQiuCount();
                MaxValue = 5;
                break;
            case ChengJiuType.ChengJiuType_feiqiu_20:
                curvalue = Game.GameDataManager.ChengJiuM.GetFeiQiuCount();
                MaxValue = 20;
                break;
            case ChengJiuType.ChengJiuType_feiqiu_50:
                curvalue = Game.GameDataManager.ChengJiuM.GetFeiQiuCount();
                MaxValue = 50;
                break;



            case ChengJiuType.ChengJiuType_ouhuang_1:
                curvalue = Game.GameDataManager.ChengJiuM.GetOuHuangCount();
                MaxValue = 1;
                break;
            case ChengJiuType.ChengJiuType_ouhuang_5:
                curvalue = Game.GameDataManager.ChengJiuM.GetOuHuangCount();
                MaxValue = 5;
                break;
            case ChengJiuType.ChengJiuType_ouhuang_20:
                curvalue = Game.GameDataManager.ChengJiuM.GetOuHuangCount();
                MaxValue = 20;
                break;
            case ChengJiuType.ChengJiuType_ouhuang_50:
                curvalue = Game.GameDataManager.ChengJiuM.GetOuHuangCount();
                MaxValue = 50;
                break;


            case ChengJiuType.ChengJiuType_diyitongjin_100:
                curvalue = Game.GameDataManager.ChengJiuM.GetMoney();
                MaxValue = 1000000;
                break;
            case ChengJiuType.ChengJiuType_xiaomubiao:
                curvalue = Game.GameDataManager.ChengJiuM.GetMoney();

                MaxValue = 100000000;
                break;


            // An unlisted type returns 0 and leaves MaxValue at its previous value.
            default:
                break;
        }


        return curvalue;
    }

    /// <summary>
    /// Calls GetCurValue first so that MaxValue is current before the comparison. IsFinish only
    /// becomes true here and is never cleared, so a later drop in the counter does not undo
    /// completion.
    /// </summary>
    public bool CheckUpdate(int day)
    {
        long curvalue = GetCurValue();
        if (MaxValue <= curvalue)
        {
            IsFinish = true;
        }

        return IsFinish;
    }
}
