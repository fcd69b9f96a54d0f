/*
 * Advances the game day from Update, one frame at a time. Each frame adds Speed*0.01 to a step
 * counter, and reaching stepTime counts as one step. While paused, each step calls
 * Game.Instance.PauseDay. While running, a full step first checks popups and pending events, and
 * only when neither blocks does it queue a daily settlement event. curStep is cleared only by
 * NextDay or Reset, so until then every frame past the threshold repeats this check.
 */
using UnityEngine;

public class TurnBased : MonoBehaviour, IGameManager
{
    private float curStep;

    private float stepTime = 0.6f;//没有暂停时每个日子停留时间

    private float pauseStep;
    /// <summary>
    /// The game starts paused.
    /// </summary>
    private bool isPause = true;

    public float Speed { get; set; }//速度值跟时间对应关系  0.01f = 1秒

    public bool IsPause { 
        get { 
            return isPause; 
        }
        // PauseDay is called on every assignment, whether the value is true or false.
        set {
            isPause = value;
            Game.Instance.PauseDay();
        }
    }

    /// <summary>
    /// 加载文件时候重置
    /// </summary>
    public void Reset()
    {
        Speed = 1.0f;
        curStep = 0;
        pauseStep = 0;
    }

    public void NextDay()
    {
        curStep = 0;
    }


    public void InitInfo()
    {
        Reset();
    }

    private bool GameEventUpdate()
    {
        // A true result means "wait": an open popup box blocks settlement for this frame.
        if (Game.Instance.PopBox.IsShowIng()) {
            return true;
        }
        GameEventManager eventManager = Game.GameDataManager.GameEventM;
        // A true result from UpdateEvent for the current day also blocks settlement.
        if (eventManager.UpdateEvent(Game.GameDataManager.Day)) {
            return true;
        }
        return false;
    }

    private void Update()
    {
        if (IsPause)
        {
            // The count is per frame, not per second: at Speed 1 it grows by 0.01 per frame, so
            // 0.6 is reached after 60 frames.
            pauseStep += Speed * 0.01f;
            if (stepTime <= pauseStep)
            {
                Game.Instance.PauseDay();
                pauseStep = 0;
            }
            return;
        }

        curStep += Speed * 0.01f;
        if (stepTime <= curStep)
        {
            if(GameEventUpdate()) {
                return;
            }
            DailySettlement();
        }

    }

    /// <summary>
    /// 一天结算
    /// </summary>
    void DailySettlement()
    {
        // SaveFile(0) is called when the time info's day field equals 1, before the settlement
        // event is queued.
        if (Game.GameDataManager.GetTimeInfo().day == 1) {
            Game.GameDataManager.SaveFile(0);
        }
        GameEventManager eventManager = Game.GameDataManager.GameEventM;
        eventManager.AddDailySettlementEvent();
    }

}
