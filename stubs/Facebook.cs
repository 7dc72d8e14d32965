/*
 * Stands in for Facebook's SDK (Facebook.Unity): initialization, app activation and link sharing.
 * No network work: it keeps whether it is initialized and says in one line what it does.
 */
using System;
using UnityEngine;

namespace Facebook.Unity
{
    public delegate void InitDelegate();

    public delegate void HideUnityDelegate(bool isUnityShown);

    public static class FB
    {
        public static bool IsInitialized { get; internal set; }

        public static void Init(InitDelegate onInitComplete = null, HideUnityDelegate onHideUnity = null)
        {
            IsInitialized = true;
            Engine.Print("Facebook initialized");
            onInitComplete?.Invoke();
        }

        public static void ActivateApp() => Engine.Print("Facebook app activated");

        public static void ShareLink(Uri contentURL, string contentTitle = "", string contentDescription = "", Uri photoURL = null) =>
            Engine.Print($"Facebook share: {contentURL} \"{contentTitle}\" \"{contentDescription}\" {photoURL}");
    }
}
