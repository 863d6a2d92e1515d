/*
 * Serializable golem kinds numbered 0 to 16 without gaps; Crystal, at zero, is what an unset field
 * holds.
 */
using System;

[global::System.Serializable]
public enum GolemType
{
    Crystal = 0,
    Air = 1,
    Darkness = 2,
    Earth = 3,
    Fire = 4,
    Water = 5,
    Nature = 6,
    Plasma = 7,
    Steam = 8,
    Mist = 9,
    Obsidian = 10,
    Smoke = 11,
    Ice = 12,
    Lava = 13,
    Sand = 14,
    Mud = 15,
    Planet = 16,
}
