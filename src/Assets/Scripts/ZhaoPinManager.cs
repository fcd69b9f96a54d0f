/*
 * Keeps the list of active recruitment entries. It passes daily settlement on to each entry, hands
 * the entries to lists as cell data and builds the summary text from people counts and
 * GetZhaopinSaveCount. It also writes the list to XML and rebuilds it from XML. Reset and Open
 * both clear the list first.
 */
using System.Collections.Generic;
using UnityEngine;
using System.Xml;

public class ZhaoPinManager : IGameManager
{
    public List<ZhaoPinInfo> zhaoPinList = new List<ZhaoPinInfo>();

    public void InitInfo()
    {
        Reset();
    }

    public void DailySettlement()
    {
        foreach (ZhaoPinInfo info in zhaoPinList) {
            info.DailySettlement();
        }
    }

    /// <summary>
    /// The entries are appended and infoList is not cleared, so the caller must pass an empty list
    /// to avoid duplicates.
    /// </summary>
    public void GetZhaoPingList(List<CellDataInfo> infoList)
    {
        foreach (ZhaoPinInfo info in zhaoPinList) {
            infoList.Add(info);
        }
    }

    public void RemoveZhaoPinInfo(ZhaoPinInfo info)
    {
        zhaoPinList.Remove(info);
    }

    /// <summary>
    /// 移除 招聘中的人员
    /// </summary>
    /// <param name="info"></param>
    /// <param name="peo"></param>
    public void RemovePeople(ZhaoPinInfo info, PeopleInfo peo)
    {
        info.RemovePeople(peo);
    }

    public void BeginZhaoPin(ZhaoPinInfo info, int times)
    {
        // The entry starts with the given times before it is added; the same entry can be added
        // more than once, because List allows duplicates.
        info.BeginZhaoPin(times);
        zhaoPinList.Add(info);
    }

    /// <summary>
    /// 界面显示的文本信息
    /// </summary>
    /// <returns></returns>
    public string GetZhaoPinInfoString()
    {
        int totalpeo = 0;
        int bzc = 0;
        bool isHaveTime = false;
        foreach (ZhaoPinInfo info in zhaoPinList) {
            if(0 < info.Time) {
                isHaveTime = true;
            }
            int tempPeo = info.GetCurPeopleCount(); 
            totalpeo += tempPeo;
            // An entry adds one GetZhaopinSaveCount to the maximum while it still has time or
            // still holds people. For example, with one entry at Time 3 holding 2 people and one
            // at Time 0 holding 0, the totals are 2 people and one save count.
            if (0 < info.Time || 0 < tempPeo) {
                bzc += ZhaoPinInfo.GetZhaopinSaveCount();
            }
        }
        // The string is empty when no entry has time left and no people are waiting.
        if(!isHaveTime && totalpeo == 0) {
            return string.Empty;
        }
        string str = LgManager.GetCurAndMax2(totalpeo, bzc);
        return str;
    }

    public string Save()
    {
        string listStr = string.Empty;
        foreach (ZhaoPinInfo info in zhaoPinList) {
            string tempStr = info.Save();
            // Each entry is written after a newline, so the text inside the tag starts with a
            // newline.
            listStr = string.Format("{0}\n{1}", listStr, tempStr);
        }
        string str = string.Format("<zhaopinlist>{0}\n</zhaopinlist>", listStr);
        return str;
    }

    public void Open(XmlElement elm)
    {
        zhaoPinList.Clear();
        XmlNodeList nodeList = elm.ChildNodes;
        // Each child must be an element with an integer type attribute; int.Parse throws
        // otherwise. The type is read first because the ZhaoPinInfo constructor needs it.
        foreach (XmlElement xe in nodeList) {
            ZhaoPingType type = (ZhaoPingType)int.Parse(xe.GetAttribute("type"));
            ZhaoPinInfo info = new ZhaoPinInfo(type);
            info.Open(xe);
            zhaoPinList.Add(info);
        }

    }

    public void Reset()
    {
        zhaoPinList.Clear();
    }

}
