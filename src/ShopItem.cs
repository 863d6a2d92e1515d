/*
 * Serializable shop items numbered 0 to 22, with None at zero as the default.
 */
using System;

[global::System.Serializable]
public enum ShopItem
{
    None = 0,
    /// <summary>
    /// Bag items run 1 to 5 in rising bag size, from 500 to 5000.
    /// </summary>
    Bag500 = 1,
    Bag1000 = 2,
    Bag1250 = 3,
    Bag2500 = 4,
    Bag5000 = 5,
    ExtraTime = 6,
    DeathTouch = 7,
    Telekinesis = 8,
    SkipLevel = 9,
    RemoveAdds = 10,
    /// <summary>
    /// RemoveAdds2 is a separate value, 11, not an alias of RemoveAdds.
    /// </summary>
    RemoveAdds2 = 11,
    FullVersion = 12,
    /// <summary>
    /// LevelPack1 to LevelPack5 take 13 to 17, and PremiumPack1 to PremiumPack5 take 18 to 22.
    /// </summary>
    LevelPack1 = 13,
    LevelPack2 = 14,
    LevelPack3 = 15,
    LevelPack4 = 16,
    LevelPack5 = 17,
    PremiumPack1 = 18,
    PremiumPack2 = 19,
    PremiumPack3 = 20,
    PremiumPack4 = 21,
    PremiumPack5 = 22,
}
