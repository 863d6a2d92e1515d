/*
 * Serializable golem states numbered 0 to 22 without gaps; Idle is zero, so an unset field reads
 * as Idle.
 */
using System;

[global::System.Serializable]
public enum GolemState
{
    Idle = 0,
    Walking = 1,
    /// <summary>
    /// Values follow declaration order, so adding a member in the middle shifts every later number.
    /// </summary>
    Fly = 2,
    AutoWalk = 3,
    Fusion = 4,
    Electro = 5,
    Fall = 6,
    Fall2 = 7,
    Levitate = 8,
    Die = 9,
    Burn = 10,
    WallCrash = 11,
    GetRune = 12,
    GetRuneRun = 13,
    LevelEnd = 14,
    FloatDead = 15,
    Paused = 16,
    Sit = 17,
    FusionA = 18,
    FusionB = 19,
    Fall3 = 20,
    Jump = 21,
    Hang = 22,
}
