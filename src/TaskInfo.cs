/*
 * Tracks a kill-count task. KillAmountTask serializes a target count and a running kill count, and
 * BaseTask is an empty serializable base for it.
 */
using System.Runtime.Serialization;

[DataContract(Namespace = "http://gamestudio.example/2015/02/killdead")]
public class BaseTask
{
    public BaseTask()
    {

    }
}

[KnownType(typeof(BaseTask))]
[DataContract(Namespace = "http://gamestudio.example/2015/02/killdead")]
public class KillAmountTask : BaseTask
{
    [DataMember]
    private int _toKill;
    [DataMember]
    private int _killed;

    public readonly TaskType Task;

    public KillAmountTask(int amount)
    {
        _toKill = amount;
        _killed = 0;
    }

    public KillAmountTask()
    {

    }

    public int GetToKillAmount()
    {
        return _toKill;
    }

    public int GetKilledAmount()
    {
        return _killed;
    }

    public void SetKilledAmount(int kill)
    {
        _killed = kill;
    }

    public void SetToKillAmount(int toKill)
    {
        _toKill = toKill;
    }

    /// <summary>
    /// Adds one kill with no upper bound, so _killed can pass _toKill.
    /// </summary>
    public void IncreaseKilledAmount()
    {
        _killed++;
    }
}
