/*
 * Holds plain mutable state with public fields. keliuAddRate starts at 1, xiujia starts false, and
 * the numeric fields start at 0.
 */
using UnityEngine;

public class HotelInfo
{
    public int level = 0;
    public string name;
    public long money = 0;
    public int shengwang = 0;

    public ProjectType curPopulargGame;
    public int posnum;

    public int time1;
    public int time2;

    public bool isSaturday;
    public bool isSunday;
    public bool isFinishTarget;
    public float keliuAddRate = 1;
    public bool xiujia = false;
}
