/*
 * Serializable Golempedia states; Idle is zero and the default.
 */
using System;

[global::System.Serializable]
public enum GolempediaState
{
    Idle = 0,
    GolemSelected = 1,
    Fusion = 2,
}
