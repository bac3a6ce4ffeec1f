/// <summary>
/// One reward box definition: a count range plus three slots, each with a type, number and weight.
/// GameDefManager.InitRedBoxItems fills each instance from a rewardBox record with
/// LitJsonUtils.CopyProperties and stores it by the inherited Id in ascending order, so a repeated
/// Id makes loading fail.
/// </summary>
public class KeyBoxDef : BasedDef
{
    private int _minCount;
    private int _maxCount;
    private int _type1;
    private int _number1;
    private double _weight1;
    private int _type2;
    private int _number2;
    private double _weight2;
    private int _type3;
    private int _number3;
    private double _weight3;

    public int minCount
    {
        get { return _minCount; }
        set { _minCount = value; }
    }
    public int maxCount
    {
        get { return _maxCount; }
        set { _maxCount = value; }
    }
    public int type1
    {
        get { return _type1; }
        set { _type1 = value; }
    }
    public int number1
    {
        get { return _number1; }
        set { _number1 = value; }
    }
    public double weight1
    {
        get { return _weight1; }
        set { _weight1 = value; }
    }
    public int type2
    {
        get { return _type2; }
        set { _type2 = value; }
    }
    public int number2
    {
        get { return _number2; }
        set { _number2 = value; }
    }
    public double weight2
    {
        get { return _weight2; }
        set { _weight2 = value; }
    }
    public int type3
    {
        get { return _type3; }
        set { _type3 = value; }
    }
    public int number3
    {
        get { return _number3; }
        set { _number3 = value; }
    }
    public double weight3
    {
        get { return _weight3; }
        set { _weight3 = value; }
    }
}
