// Stand-in for the ad service (AdsManager, PalyAdsInfo, AdsState): shows no ad and reports every ad as watched, so the game's rewards run.
using System;

public enum AdsState
{
    AdsState_notPlayed,
    AdsState_playOk,
}

public class PalyAdsInfo
{
    public AdsState asdState;
    public Action<PalyAdsInfo> palyAdsCallBack;
}

public class AdsManager
{
    public static AdsManager Instance { get; } = new AdsManager();

    public void Ready() { }

    public void PlayAds(PalyAdsInfo info)
    {
        info.asdState = AdsState.AdsState_playOk;
        info.palyAdsCallBack?.Invoke(info);
    }
}
