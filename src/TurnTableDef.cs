/// <summary>
/// Holds one turn table entry: a type, a double amount, an integer weight and a show image name,
/// stored without checks.
/// </summary>
public class TurnTableDef : BasedDef
{
    private int _type;
    private double _number;
    private int _weight;
    private string _showImg;

    public int Type
    {
        get => _type;
        set => _type = value;
    }

    public double Number
    {
        get => _number;
        set => _number = value;
    }

    public int Weight
    {
        get => _weight;
        set => _weight = value;
    }

    public string ShowImg
    {
        get => _showImg;
        set => _showImg = value;
    }
}
