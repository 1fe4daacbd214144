/*
 * Serializable set of references to localized string entries for chat, login status and the Obb
 * preloader screens. Each field pairs a RequireType restriction, which limits it to a
 * LocalizedStringEntry, with a GlobalLocalizedString attribute that carries the English default
 * text for that entry. The class has no logic of its own.
 */
#pragma warning disable 0414
using UnityEngine;
using System;

[Serializable]
public class GlobalCommonLocalizedStringData
{
    /// <summary>
    /// Every field follows the same pattern, so a new string needs both attributes: the type
    /// restriction and the default text.
    /// </summary>
    [RequireType( typeof( LocalizedStringEntry ) )]
    [GlobalLocalizedString( "Failed to send message: Your chat priveleges have been temporarily suspended due to bad behavior." )]
    public ManagedEntryRef Chat_Suspended;

    [RequireType( typeof( LocalizedStringEntry ) )]
    [GlobalLocalizedString( "Logging in. . ." )]
    public ManagedEntryRef Login_Status_LoggingIn;

    [RequireType( typeof( LocalizedStringEntry ) )]
    [GlobalLocalizedString( "Syncing with servers. . ." )]
    public ManagedEntryRef Login_Status_Syncing;

    /// <summary>
    /// The ObbPreloader strings cover being unable to reach the operating system, missing external
    /// storage, a required download and a failed load, along with matching button labels.
    /// </summary>
    [RequireType( typeof( LocalizedStringEntry ) )]
    [GlobalLocalizedString( "The game cannot start. Unable to connect to the Android operating system." )]
    public ManagedEntryRef ObbPreloader_NonAndroid;

    [RequireType( typeof( LocalizedStringEntry ) )]
    [GlobalLocalizedString( "The game cannot start. Unable to access external storage." )]
    public ManagedEntryRef ObbPreloader_NoExternalStorage;

    [RequireType( typeof( LocalizedStringEntry ) )]
    [GlobalLocalizedString( "The game needs to download extra content. We recommend you do this on Wifi." )]
    public ManagedEntryRef ObbPreloader_MustDownload;

    [RequireType( typeof( LocalizedStringEntry ) )]
    [GlobalLocalizedString( "Start Download" )]
    public ManagedEntryRef ObbPreloader_DownloadButton;

    [RequireType( typeof( LocalizedStringEntry ) )]
    [GlobalLocalizedString( "The game failed to load associated extra content. Please try again." )]
    public ManagedEntryRef ObbPreloader_CouldntLoad;

    [RequireType( typeof( LocalizedStringEntry ) )]
    [GlobalLocalizedString( "Retry Download" )]
    public ManagedEntryRef ObbPreloader_Retry;

    [RequireType( typeof( LocalizedStringEntry ) )]
    [GlobalLocalizedString( "Logging in. . ." )]
    public ManagedEntryRef ObbPreloader_LoadingAgain;
}
