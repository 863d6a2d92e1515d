/*
 * Serializable tutorial steps numbered 0 to 12 in declaration order; Start1 is zero and the
 * default.
 */
using System;

[global::System.Serializable]
public enum TutorialSteps
{
    Start1 = 0,
    ShowAltarAndRune = 1,
    Interlude1 = 2,
    LearnHowToMoveTheGolem = 3,
    WellDone = 4,
    RuneIsInAltar = 5,
    /// <summary>
    /// Start2 takes value 6 and opens a second run of steps after RuneIsInAltar.
    /// </summary>
    Start2 = 6,
    ApprenticeSurprised = 7,
    LearnHowToMoveTheCamera = 8,
    RunesAreThere = 9,
    LearnHowToZoomIn = 10,
    LearnHowToZoomOut = 11,
    DeliverRuneToTheAltar = 12,
}
