/*
 * Serializable enum of enemy kinds; None is zero, so an unset field reads as no enemy.
 */
using System;

[global::System.Serializable]
public enum EnemyType
{
    None = 0,
    Normal = 1,
    Fire = 2,
    Water = 3,
    Special = 4,
    Wizard = 5,
    BigRock = 6,
    SmallRock = 7,
}
