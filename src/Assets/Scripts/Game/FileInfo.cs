/*
 * Holds plain fields with no behavior of its own: a name, level, money, day, a time text and long,
 * an Index, and flags.
 */
using UnityEngine;

public class FileInfo : CellDataInfo
{
    public string hotelName;
    public int lvl;
    public long money;
    public int shengwang;
    public int day;

    public string time;
    public long timeLong;
    public int Index { get; set; }

    public bool isNew;
    public bool isUnLock;

    public bool IsNull { get; set; }
}
