/*
 * Serializable mouse target kinds; None is zero and the default.
 */
using System;

[global::System.Serializable]
public enum MouseTargetType
{
    None = 0,
    Golem = 1,
    Catapult = 2,
    Balloons = 3,
}
