/*
 * Serializable platform names numbered 0 to 7 without gaps.
 */
using System;

[global::System.Serializable]
public enum PlatformName
{
    /// <summary>
    /// Values 0 to 3 are the FREMIUM set and 4 to 7 the PREMIUM set, each ordered phone Android,
    /// phone iPhone, tablet Android, tablet iPhone.
    /// </summary>
    FREMIUM_PHONE_ANDROID = 0,
    FREMIUM_PHONE_IPHONE = 1,
    FREMIUM_TABLET_ANDROID = 2,
    FREMIUM_TABLET_IPHONE = 3,
    PREMIUM_PHONE_ANDROID = 4,
    PREMIUM_PHONE_IPHONE = 5,
    PREMIUM_TABLET_ANDROID = 6,
    PREMIUM_TABLET_IPHONE = 7,
}
