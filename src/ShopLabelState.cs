/// <summary>
/// Which shop tab the price label shows. Ball comes first, so a buy before the first label
/// update uses the ball price.
/// </summary>
public enum ShopLabelState
{
    Ball,
    Bg
}
