/*
 * Retained event command that forwards two dispatcher events to the injected setting manager: one
 * asks it to send the setting items, the other stores a new value for one item type.
 */
using strange.extensions.command.impl;
using strange.extensions.context.api;
using strange.extensions.dispatcher.eventdispatcher.api;
using UnityEngine;

public class SettingCommand : EventCommand
{
    private SettingManager _settingManager;
    [Inject]
    public SettingManager SettingManager
    {
        get { return _settingManager; }
        set { _settingManager = value; }
    }

    public override void Execute()
    {
        Retain();
        dispatcher.AddListener("Setting_GetItemValues", Setting_GetItemValues);
        dispatcher.AddListener("Setting_SetItemValueReq", Setting_SetItemValue);

        Debug.Log(string.Format("[Setting] SettingCommand Initialized."));
    }

    private void Setting_GetItemValues(IEvent evt)
    {
        Debug.Log(string.Format("[Setting] Setting_GetItemValues"));
        SettingManager.SendSettingItems();
    }

    private void Setting_SetItemValue(IEvent evt)
    {
        Debug.Log(string.Format("[Setting] Setting_SetItemValue {0}", ObjectUtils.NullSafeToString(evt.data, true)));
        // Expects an object array holding the item type first and its value second; other data
        // throws on the cast or index.
        object[] datas = (object[])evt.data;
        SettingItemType itemType = (SettingItemType)datas[0];
        object value = datas[1];
        SettingManager.SetItemValue(itemType, value);
    }
}
