/*
 * Wraps PlayerPrefs for small settings: the sound state (default 1), the current icon id (default
 * 0), and one unlock flag per icon id, stored under "icon" followed by the id.
 */
using UnityEngine;
public static class GameData
{
    public static string GetSoundKey()
    {
        return "sound";
    }
    public static int GetSoundState()
    {
        int retVal = 1;
        retVal = PlayerPrefs.GetInt(GetSoundKey(),1);
        return retVal;
    }
    public static string GetCurIconIdKey()
    {
        return "curIconId";
    }
    public static int GetCurIconId()
    {
        int retVal = 0;
        retVal = PlayerPrefs.GetInt(GetCurIconIdKey(),0);
        return retVal;
    }
    public static void SetCurIconId(int iconid)
    {
        PlayerPrefs.SetInt(GetCurIconIdKey(),iconid);
    }
    public static string GetIconKey(int iconId)
    {
        return "icon"+iconId;
    }
    public static int GetBgCellIsUnLock(int iconId)
    {
        int retVal = 0;
        retVal = PlayerPrefs.GetInt(GetIconKey(iconId),0);
        // Icons 0 and 1 always read as unlocked, whatever is stored for them.
        if(iconId==0 || iconId == 1)
        {
            retVal = 1;//默认常见开启
        }
        return retVal;
    }
    public static void SetBgCellIsUnLock(int iconId,int state)
    {
        PlayerPrefs.SetInt(GetIconKey(iconId),state);
    }
    public static void SetSoundState(int type)
    {
        PlayerPrefs.SetInt(GetSoundKey(),type);
    }
}
