/*
 * Serializable graphics detail levels, numbered 1 to 5 with no zero member.
 */
using System;

[global::System.Serializable]
public enum GRAPHICS_DETAIL
{
    /// <summary>
    /// A default-initialized field holds 0, which matches none of these named levels.
    /// </summary>
    DETAIL_LEVEL_1 = 1,
    DETAIL_LEVEL_2 = 2,
    DETAIL_LEVEL_3 = 3,
    DETAIL_LEVEL_4 = 4,
    DETAIL_LEVEL_5 = 5,
}
