/*
 * Tracks one progress entry per ChengJiuType value plus seven counters, kept across saves in one
 * XML file under the persistent data path. InitInfo must run first: it resets, builds one entry
 * per enum value in value order, and, if the file exists, loads the counters from the root's
 * attributes and each child's finish flag. Save writes the counters and every entry's own Save
 * output back in that shape. Add methods raise counters, Get methods read them, DailySettlement
 * hands the day to every entry, and GetChengJiuList copies the entries out.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Xml;
using UnityEngine;

/// <summary>
/// 成就管理: 计数和已完成的成就跨存档保存在 chengjiu.xml
/// </summary>
public class ChengJiuManager : IGameManager
{
    /// <summary>
    /// An entry's position in the list equals the int value of its type; the load loop depends on
    /// that.
    /// </summary>
    private List<ChengJiuInfo> chengjiuList = new List<ChengJiuInfo>();

    private int studioNameCount;
    private int projectNameCount;
    private int pochanCount;
    private int xiaozhaoCount;
    private int playAdsCount;
    private int feiqiuCount;
    private int ouhuangCount;

    private string GetFilePath()
    {
        return string.Format("{0}{1}", Application.persistentDataPath, "/chengjiu.xml");
    }

    public void InitInfo()
    {
        // Clearing first keeps a repeated InitInfo from doubling the list.
        Reset();
        // Enum.GetValues returns values in ascending order, and ChengJiuType runs from 0 to 23
        // without gaps, so index and value line up.
        foreach (ChengJiuType type in Enum.GetValues(typeof(ChengJiuType)))
        {
            ChengJiuInfo info = new ChengJiuInfo();
            info.ChengJiuType = type;
            chengjiuList.Add(info);
        }

        string filepath = GetFilePath();
        if (!File.Exists(filepath))
        {
            return;
        }
        XmlDocument xmlDoc = new XmlDocument();
        // With no resolver, external DTDs or entities named in the file are not fetched.
        xmlDoc.XmlResolver = null;
        xmlDoc.Load(filepath);
        XmlElement xml = (XmlElement)xmlDoc.SelectSingleNode("kakaku");
        studioNameCount = int.Parse(xml.GetAttribute("studioname"));
        projectNameCount = int.Parse(xml.GetAttribute("projectname"));
        pochanCount = int.Parse(xml.GetAttribute("pochan"));
        xiaozhaoCount = int.Parse(xml.GetAttribute("xiaozhao"));
        playAdsCount = int.Parse(xml.GetAttribute("playads"));
        feiqiuCount = int.Parse(xml.GetAttribute("feiqiu"));
        ouhuangCount = int.Parse(xml.GetAttribute("ouhuang"));
        // Load drops the newlines Save puts between entries, so every child is an element; only
        // the saved finish flag is kept, copied onto the entry whose index is the saved type.
        foreach (XmlElement xe in xml.ChildNodes)
        {
            ChengJiuInfo saved = new ChengJiuInfo();
            saved.Open(xe);
            chengjiuList[(int)saved.ChengJiuType].IsFinish = saved.IsFinish;
        }
    }

    public void Save()
    {
        string str = string.Format("<kakaku studioname=\"{0}\" projectname=\"{1}\" pochan=\"{2}\" xiaozhao=\"{3}\" playads=\"{4}\" feiqiu=\"{5}\" ouhuang=\"{6}\">",
            studioNameCount, projectNameCount, pochanCount, xiaozhaoCount, playAdsCount, feiqiuCount, ouhuangCount);
        foreach (ChengJiuInfo info in chengjiuList)
        {
            str = string.Format("{0}\n{1}", str, info.Save());
        }
        // Rewrites the whole file each time.
        File.WriteAllText(GetFilePath(), string.Format("{0}\n</kakaku>", str));
    }

    public void Reset()
    {
        chengjiuList.Clear();
        studioNameCount = 0;
        projectNameCount = 0;
        pochanCount = 0;
        xiaozhaoCount = 0;
        playAdsCount = 0;
        feiqiuCount = 0;
        ouhuangCount = 0;
    }

    public void DailySettlement(int day)
    {
        foreach (ChengJiuInfo info in chengjiuList)
        {
            info.CheckUpdate(day);
        }
    }

    /// <summary>
    /// Appends without clearing infoList and returns the finished count: 24 entries with 3 done
    /// returns 3.
    /// </summary>
    public int GetChengJiuList(List<CellDataInfo> infoList)
    {
        int finishCount = 0;
        foreach (ChengJiuInfo info in chengjiuList)
        {
            infoList.Add(info);
            if (info.IsFinish)
            {
                finishCount++;
            }
        }
        return finishCount;
    }

    public void AddStudioNameCount() { studioNameCount++; }
    public void AddProjectNameCount() { projectNameCount++; }
    public void AddPoChangCount() { pochanCount++; }
    public void AddXiaoZhaoYGCount() { xiaozhaoCount++; }
    public void AddPalyAdsCount() { playAdsCount++; }
    public void AddFeiQiuCount() { feiqiuCount++; }

    public int GetStudioNameCount() { return studioNameCount; }
    public int GetProjectNameCount() { return projectNameCount; }
    public int GetPoChanCount() { return pochanCount; }
    public int GetXiaoZhaoPeopleCount() { return xiaozhaoCount; }
    public int GetPlayAdsCount() { return playAdsCount; }
    public int GetFeiQiuCount() { return feiqiuCount; }
    public int GetOuHuangCount() { return ouhuangCount; }

    public long GetMoney()
    {
        return Game.GameDataManager.HotelMoney;
    }
}
