/*
 * Serializable profile slots 1 to 3, with ProfileNone at zero for no slot.
 */
using System;

[global::System.Serializable]
public enum PROFILE_RACK
{
    ProfileNone = 0,
    Profile1 = 1,
    Profile2 = 2,
    Profile3 = 3,
}
