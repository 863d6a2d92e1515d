/*
 * Serializable score menu phases numbered 0 to 3; one member shares the enum's own name.
 */
using System;

[global::System.Serializable]
public enum ScoreMenuState
{
    FadeInState = 0,
    ScoreMenuState = 1,
    FadeOutState = 2,
    FinalState = 3,
}
