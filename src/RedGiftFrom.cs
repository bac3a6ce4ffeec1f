/// <summary>
/// Why a red gift info reply is sent to the menu. Gift (1) makes the menu check again as on the
/// first check.
/// </summary>
public enum RedGiftFrom
{
    Gift = 1
}
