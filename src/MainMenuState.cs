/*
 * Serializable main menu states; Idle is zero and the default.
 */
using System;

[global::System.Serializable]
public enum MainMenuState
{
    Idle = 0,
    OptionsOpened = 1,
    InformationOpened = 2,
}
