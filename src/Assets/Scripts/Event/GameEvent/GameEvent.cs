/*
 * Base for day-driven events. Callers pass the current day to Step, which gates on IsCanBegin,
 * advances StepDay and delegates to the overridable Update. Subclasses set IsDone when they
 * finish. Save and Open round-trip the common fields through one XML element, and SaveOther and
 * OpenOther let subclasses add their own attributes.
 */
using UnityEngine;
using System.Xml;

public class GameEvent
{
    public GameEvent(int beginDay)
    {
        BeginDay = beginDay;
        EndDay   = beginDay;
        StepDay  = 0;
        IsDone   = false;
        Priority = EventPriority.low;
    }

    public GameEvent()
    {
        BeginDay = 0;
        EndDay   = 0;
        StepDay  = 0;
        IsDone   = false;
        Priority = EventPriority.low;
    }

    public EventPriority Priority
    {
        get; set;
    }

    public GameEventType EventType
    {
        get; set;
    }

    public int BeginDay
    {
        get; protected set;
    }

    public int EndDay
    {
        get; protected set;
    }

    public int StepDay
    {
        get; protected set;
    }

    public virtual bool IsCanBegin(int day)
    {
        // StepDay grows by one per successful Step, so each run needs a later day: with BeginDay
        // 10, day 10 runs once, and the next run needs day 11.
        int sday = BeginDay + StepDay;
        if (sday <= day)
            return true;
        return false;
    }

    public virtual void Stop()
    {
        IsDone = true;
    }

    protected int GetDuration()
    {
        // Inclusive count; both constructors set EndDay equal to BeginDay, which gives 1 unless
        // Open loads a different EndDay.
        return EndDay - BeginDay + 1;
    }

    protected int  GetWhatDay(int day)
    {
        return day - BeginDay + 1;
    }

    public bool IsDone
    {
        get; protected set;
    }
    public virtual bool Step(int day)
    {
        if (IsCanBegin(day))
        {
            StepDay++;
            return Update(day);
        }
        return false;
    }

    public virtual bool Update(int day)
    {
    
        return false;
    }

    public virtual string Save()
    {
        string  otherSave = SaveOther();
        // SaveOther's text is inserted before the closing slash, so it must be well-formed
        // attribute text.
        string outText = string.Format("<event type=\"{0}\" beginday=\"{1}\" endday=\"{2}\" stepday=\"{3}\" {4} /> ",
                     (int)EventType,      BeginDay,     EndDay,      StepDay, otherSave);
        return outText;
    }

    public virtual void Open(XmlElement elm)
    {
        EventType = (GameEventType)int.Parse(elm.GetAttribute("type"));
        // int.Parse throws if an attribute does not hold an integer.
        BeginDay  = int.Parse(elm.GetAttribute("beginday"));
        EndDay    = int.Parse(elm.GetAttribute("endday"));
        StepDay   = int.Parse(elm.GetAttribute("stepday"));
        OpenOther(elm);
    }

    public virtual string SaveOther()
    {
        string outText = "";
        return outText;
    }

    public virtual void OpenOther(XmlElement elm)
    {
    }
}
