/*
 * Serializable level stamp kinds, with STAMP_NONE as the zero default.
 */
using System;

[global::System.Serializable]
public enum LevelStamp
{
    STAMP_NONE = 0,
    STAMP_RED = 1,
    STAMP_GOLD = 2,
}
