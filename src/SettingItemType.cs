/// <summary>
/// The settings that SettingManager stores.
/// </summary>
public enum SettingItemType
{
    SoundMusic,
    SoundEffect,
    SettingLocale
}
