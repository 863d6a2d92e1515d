/*
 * Serializable options menu states; STATE_IDLE is zero and the default.
 */
using System;

[global::System.Serializable]
public enum OPTIONS_STATE_MACHINE
{
    STATE_IDLE = 0,
    STATE_HANDHELD = 1,
    STATE_DESKTOP = 2,
    STATE_CONSOLE = 3,
    STATE_DESKTOP_VIDEO = 4,
    STATE_DESKTOP_AUDIO = 5,
}
