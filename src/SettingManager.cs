using System.Collections.Generic;
using strange.extensions.context.api;
using strange.extensions.dispatcher.eventdispatcher.api;
using UnityEngine;

/// <summary>
/// Keeps the player's settings (locale, music and effect volume) in Model and tells the game about
/// them on the context dispatcher. SettingCommand calls it for the Setting_* requests.
/// </summary>
public class SettingManager
{
    [Inject]
    public Model Model { get; set; }

    [Inject(ContextKeys.CONTEXT_DISPATCHER)]
    public IEventDispatcher ContextDispatcher { get; set; }

    /// <summary>
    /// The stored locale becomes the current one when the settings start.
    /// </summary>
    [PostConstruct]
    public void Initialize()
    {
        LocaleContextHolder.SetLocale(Model.GetLocale());
    }

    /// <summary>
    /// Dispatches "Setting_ItemValues" with every stored value, keyed by SettingItemType.
    /// </summary>
    public void SendSettingItems()
    {
        Dictionary<SettingItemType, object> values = new Dictionary<SettingItemType, object>();
        values[SettingItemType.SettingLocale] = Model.GetLocale();
        values[SettingItemType.SoundMusic] = Model.GetSoundMusicVolume();
        values[SettingItemType.SoundEffect] = Model.GetSoundEffectVolume();
        ContextDispatcher.Dispatch("Setting_ItemValues", values);
    }

    /// <summary>
    /// A locale is a string and a volume a double. After the value is stored, "Setting_ItemValueUpdated"
    /// carries { itemType, stored value }; a locale also becomes the current locale and is sent as
    /// the string payload of "Setting_LocaleChanged".
    /// </summary>
    public void SetItemValue(SettingItemType itemType, object value)
    {
        object storedValue = null;
        if (itemType == SettingItemType.SettingLocale)
        {
            Model.SetLocale((string)value);
            storedValue = Model.GetLocale();
            LocaleContextHolder.SetLocale(Model.GetLocale());
        }
        else if (itemType == SettingItemType.SoundMusic)
        {
            Model.SetSoundMusicVolume((double)value);
            storedValue = Model.GetSoundMusicVolume();
        }
        else if (itemType == SettingItemType.SoundEffect)
        {
            Model.SetSoundEffectVolume((double)value);
            storedValue = Model.GetSoundEffectVolume();
        }
        Debug.Log(string.Format("[Setting] {0} = {1}", itemType, storedValue));

        ContextDispatcher.Dispatch("Setting_ItemValueUpdated", new object[] { itemType, storedValue });
        if (itemType == SettingItemType.SettingLocale)
        {
            ContextDispatcher.Dispatch("Setting_LocaleChanged", Model.GetLocale());
        }
    }
}
