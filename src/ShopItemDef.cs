/// <summary>
/// Holds one shop item definition: type, free-unlock value, skin ID and a SkinDef reference. SkinId
/// and SkinDef are set independently, so nothing here keeps them consistent.
/// </summary>
public class ShopItemDef : BasedDef
{
    private int _type;
    private int _freeUnlock;
    private int _skinId;
    private SkinDef _skin;

    public int Type
    {
        get => _type;
        set => _type = value;
    }

    public int freeUnlock
    {
        get => _freeUnlock;
        set => _freeUnlock = value;
    }

    public int SkinId
    {
        get => _skinId;
        set => _skinId = value;
    }

    public SkinDef SkinDef
    {
        get => _skin;
        set => _skin = value;
    }
}
