/// <summary>
/// Base for quests held by a QuestLog, which must be assigned to questLog before RequirementsMet or
/// the completion paths run. A quest can be added only when the log isn't holding it and, by
/// default, hasn't already completed it. Subclasses update their state and call CheckComplete,
/// which reports to the log through OnCompleteBase when IsComplete holds. OnFailBase reports a
/// failure instead, and both paths then run the OnComplete hook.
/// </summary>
public abstract class Quest
{
    public QuestLog questLog;

    public bool forceComplete;
    public bool forceFailed;

    protected bool complete;
    
    public abstract int Id
    {
        get;
    }
    
    public virtual string Name
    {
        get
        { 
            return "Not implemented.";
        }
    }

    public virtual bool IsComplete()
    {
        return complete;
    }

    public virtual bool IsFailed()
    {
        return false;
    }

    public virtual void OnStart()
    {
        
    }

    public bool RequirementsMet()
    {
        return !questLog.HasQuest( Id ) && SpecificRequirementsMet();
    }

    protected virtual bool SpecificRequirementsMet()
    {
        return !questLog.IsQuestCompleted( Id );
    }

    public virtual string GetText()
    {
        return string.Format("Quest {0}: Text not found.", Id);
    }

    protected void OnCompleteBase()
    {
        questLog.QuestCompleted(this);
        OnComplete();
    }
    
    protected void OnFailBase()
    {
        questLog.QuestFailed(this);
        OnComplete();
    }

    protected virtual void OnComplete()
    {
    }

    public void CheckComplete()
    {
        if (IsComplete ())
        {
            OnCompleteBase ();
        }
    }

    public void ForceComplete()
    {
        forceComplete = true;
    }

    public void ForceFail()
    {
        forceFailed = true;
    }
}
