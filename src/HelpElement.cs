/*
 * Serializable help topics numbered 0 to 7; Crystal is zero, so an unset field reads as Crystal,
 * not None.
 */
using System;

[global::System.Serializable]
public enum HelpElement
{
    Crystal = 0,
    Air = 1,
    Darkness = 2,
    Earth = 3,
    Fire = 4,
    Water = 5,
    Planet = 6,
    None = 7,
}
