/// <summary>
/// Holds one shop price definition: type, buy count and price, all plain integers with no
/// validation.
/// </summary>
public class ShopPriceDef : BasedDef
{
    private int _type;
    private int _buyCount;
    private int _price;

    public int Type
    {
        get => _type;
        set => _type = value;
    }

    public int BuyCount
    {
        get => _buyCount;
        set => _buyCount = value;
    }

    public int Price
    {
        get => _price;
        set => _price = value;
    }
}
