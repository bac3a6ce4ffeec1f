/// <summary>
/// Holds one raw mission record: an integer id and untyped goal and low ball IDs.
/// </summary>
public class RawDefMission : RawDefBased
{
    private int _id;
    private object _goalBallId;
    private object _lowBallId;

    public int id
    {
        get => _id;
        set => _id = value;
    }

    public object goalBallId
    {
        get => _goalBallId;
        set => _goalBallId = value;
    }

    public object lowBallId
    {
        get => _lowBallId;
        set => _lowBallId = value;
    }
}
