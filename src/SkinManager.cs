/*
 * Tracks the selected skin from a menu listing. On Initialize it loads each skin and the saved
 * choice. It broadcasts a skin-changed event when the selection changes, at Start, and on a force
 * event. The selection is stored in PlayerPrefs under the ActiveSkin key, whose default value
 * names the fallback skin.
 */
using UnityEngine;
using CyleBex;
using CyleBex.Utility;
using CyleBex.Events;

public class SkinManager : InitializableSingletonMB<SkinManager>
{
    [Tooltip("ScriptableObject holding skin options in the order they should be displayed on the menu")]
    public SkinMenuListing SkinsListing;

	public UnlockableSkin[] Skins
    {
        get
        {
            return SkinsListing.Skins;
        }
    }
    public UnlockableSkin CurrentSkin { get; private set; }

    public override void Initialize()
    {
        base.Initialize();
        Load();

        EventDispatcher.AddListener<ForceSkinChangedEvent>(Event_ForceSkinChanged);
    }

    /// <summary>
    /// Sends the current skin again at Start, in addition to any event already sent during Load.
    /// </summary>
    void Start()
    {
        DispatchSkinEvent();
    }

    void Load()
    {
        for (int i = 0; i < SkinsListing.Skins.Length; i++)
        {
            SkinsListing.Skins[i].Load();
        }

        // The saved UID goes through SetSkin(string), which only logs an error when the UID is
        // unknown.
        string skinUID = PlayerPrefHelper.GetValue(Constants.PlayerPrefs.ActiveSkin);
        SetSkin(skinUID);
        // A saved UID that no skin has any more leaves no skin set, so the default is used.
        if (CurrentSkin == null) { SetSkin((UnlockableSkin)null); }

        // On load, the default skin is bought if it is not yet owned.
        if(CurrentSkin.UID.Equals(Constants.PlayerPrefs.ActiveSkin.DefaultValue) && !CurrentSkin.Purchased)
        {
            CurrentSkin.Buy();
        }
    }

    /// <summary>
    /// The default skin is selected first, and then every other purchased skin is revoked.
    /// Global.Bool is saved once at the end.
    /// </summary>
    public void DisownAll()
    {
        SetSkin(Constants.PlayerPrefs.ActiveSkin.DefaultValue);

        for(int i = 0; i < SkinsListing.Skins.Length; i++)
        {
            if(SkinsListing.Skins[i].UID == Constants.PlayerPrefs.ActiveSkin.DefaultValue)
            {
                continue;
            }

            if(SkinsListing.Skins[i].Purchased)
            {
                SkinsListing.Skins[i].RevokeOwnership();
            }
        }
        Global.Bool.Save();
    }

    /// <summary>
    /// A linear search by UID that returns the first match, or null when none matches.
    /// </summary>
    public UnlockableSkin GetSkin(string uid)
    {
        for(int i = 0; i < Skins.Length; i++)
        {
            if(Skins[i].UID.Equals(uid))
            {
                return Skins[i];
            }
        }
        return null;
    }

    /// <summary>
    /// Asking for the current skin's UID returns early, with no save and no event.
    /// </summary>
    public void SetSkin(string uid)
    {
        if(CurrentSkin != null && CurrentSkin.UID == uid)
        {
            return;
        }
        UnlockableSkin skin = GetSkin(uid);
        if (skin == null)
        {
            LogErrorWithTypeContext("No skin with UID \"" + uid + "\"");
            return;
        }
        SetSkin(skin);
    }

    /// <summary>
    /// A null skin falls back to the default skin. Each real change is saved before the event goes
    /// out.
    /// </summary>
    void SetSkin(UnlockableSkin skin)
    {
        if(skin == null)
        {
            LogWarningWithTypeContext("Null skin provided to SetSkin, using default skin.");
            skin = GetSkin(Constants.PlayerPrefs.ActiveSkin.DefaultValue);
        }
        
        if(skin == CurrentSkin)
        {
            return;
        }

        CurrentSkin = skin;
        SaveCurrentSkin();
        DispatchSkinEvent();
    }

    void DispatchSkinEvent()
    {
        EventDispatcher.Dispatch(EventCache.GetSkinChangedEvent(CurrentSkin));
    }

    void SaveCurrentSkin()
    {
        PlayerPrefHelper.SetValue(Constants.PlayerPrefs.ActiveSkin, CurrentSkin.UID);
        PlayerPrefs.Save();
    }

    void Event_ForceSkinChanged(ForceSkinChangedEvent e)
    {
        DispatchSkinEvent();
    }
}
