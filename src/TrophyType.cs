/*
 * Serializable trophy grades; None is zero and the rest rise from Bronze to Gold.
 */
using System;

[global::System.Serializable]
public enum TrophyType
{
    None = 0,
    Bronze = 1,
    Silver = 2,
    Gold = 3,
}
