using System;
using System.Collections.Generic;
using strange.extensions.context.impl;
using strange.extensions.dispatcher.eventdispatcher.api;
using UnityEngine;
using Xunit;

public class SettingManagerTests : IDisposable
{
    private readonly SettingManager settingManager;
    private readonly Model model;
    private readonly List<KeyValuePair<string, object>> events = new List<KeyValuePair<string, object>>();

    /// <summary>
    /// Binds Model and SettingManager as SignalsContext does, on a context whose dispatcher the
    /// test listens to.
    /// </summary>
    public SettingManagerTests()
    {
        UnityRuntime.Reset();
        PlayerPrefs.DeleteAll();
        // A game started by an earlier test turned saving on; a new Model saving while it loads would resolve itself again.
        ApplicationCmd.ifDisPatchSaveData = false;
        Context.firstContext = null;
        ContextView contextView = new GameObject("ContextView").AddComponent<ContextView>();
        MVCSContext context = new MVCSContext(contextView);
        contextView.context = context;
        context.injectionBinder.Bind<Model>().ToSingleton();
        context.injectionBinder.Bind<SettingManager>().ToSingleton();
        settingManager = context.injectionBinder.GetInstance<SettingManager>();
        model = context.injectionBinder.GetInstance<Model>();
        foreach (string key in new[] { "Setting_ItemValues", "Setting_ItemValueUpdated", "Setting_LocaleChanged" })
        {
            string type = key;
            context.dispatcher.AddListener(type, (IEvent evt) => events.Add(new KeyValuePair<string, object>(type, evt.data)));
        }
    }

    public void Dispose()
    {
        LocaleContextHolder.SetLocale(Locale.SIMPLIFIED_CHINESE);
        UnityRuntime.Reset();
    }

    [Fact]
    public void LocaleIsStoredMadeCurrentAndAnnouncedAsString()
    {
        settingManager.SetItemValue(SettingItemType.SettingLocale, Locale.ENGLISH);

        Assert.Equal(Locale.ENGLISH, model.GetLocale());
        Assert.Equal(Locale.ENGLISH, LocaleContextHolder.GetLocale());
        Assert.Equal(new[] { "Setting_ItemValueUpdated", "Setting_LocaleChanged" }, events.ConvertAll(e => e.Key));
        Assert.Equal(new object[] { SettingItemType.SettingLocale, Locale.ENGLISH }, (object[])events[0].Value);
        Assert.Equal(Locale.ENGLISH, Assert.IsType<string>(events[1].Value));
    }

    [Fact]
    public void VolumesAreStoredAsDoublesAndOnlyUpdatedIsDispatched()
    {
        string localeBefore = LocaleContextHolder.GetLocale();

        settingManager.SetItemValue(SettingItemType.SoundMusic, 0.25);
        settingManager.SetItemValue(SettingItemType.SoundEffect, 0.75);

        Assert.Equal(0.25, model.GetSoundMusicVolume());
        Assert.Equal(0.75, model.GetSoundEffectVolume());
        Assert.Equal(localeBefore, LocaleContextHolder.GetLocale());
        Assert.Equal(new[] { "Setting_ItemValueUpdated", "Setting_ItemValueUpdated" }, events.ConvertAll(e => e.Key));
        Assert.Equal(new object[] { SettingItemType.SoundMusic, 0.25 }, (object[])events[0].Value);
        Assert.Equal(new object[] { SettingItemType.SoundEffect, 0.75 }, (object[])events[1].Value);
    }

    [Fact]
    public void SendSettingItemsDispatchesTheStoredValues()
    {
        settingManager.SetItemValue(SettingItemType.SettingLocale, Locale.ENGLISH);
        settingManager.SetItemValue(SettingItemType.SoundMusic, 0.25);
        events.Clear();

        settingManager.SendSettingItems();

        Assert.Equal("Setting_ItemValues", Assert.Single(events).Key);
        Dictionary<SettingItemType, object> values = Assert.IsType<Dictionary<SettingItemType, object>>(events[0].Value);
        Assert.Equal(Locale.ENGLISH, values[SettingItemType.SettingLocale]);
        Assert.Equal(0.25, values[SettingItemType.SoundMusic]);
        Assert.Equal(model.GetSoundEffectVolume(), values[SettingItemType.SoundEffect]);
    }
}
