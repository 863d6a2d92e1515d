/*
 * Declares serializable enums shared by the rest of the program. None has methods, so each only
 * names a set of integer values. Every enum numbers its members from zero in declaration order,
 * except APVersion.
 */
using System;

[Serializable]
public enum APVersion
{
	/// <summary>
	/// The explicit 1 shifts the rest, so QUAVETRO_ES is 2 and QUAVETRO_JP is 5, and no member has
	/// the value 0.
	/// </summary>
	VELSATRO = 1,
	
	QUAVETRO_ES,
	
	QUAVETRO_TUR,
	
	QUAVETRO_KOR,
	
	QUAVETRO_JP
}

[Serializable]
public enum Achievement
{
	/// <summary>
	/// Values run from 0 in declaration order, so inserting or reordering members renumbers every
	/// later one, such as TwitterCoins.
	/// </summary>
	CrystalConundrum,
	
	FlamingFiasco,
	
	AquaticAdventure,
	
	Nightwalker,
	
	Vertigo,
	
	OneSteppeAtATime,
	
	FullyCharged,
	
	Mystery,
	
	SwampThing,
	
	BackToNature,

	JustDeserts,
	
	VolcanoEscape,
	
	WinterWonderland,
	
	ObsidianHeart,
	
	SteamBath,
	
	SmokedOut,
	
	Champion,
	
	FireMastery,
	
	EarthMastery,
	
	AirMastery,
	
	DarknessMastery,
	
	WaterMastery,
	
	Heart1,
	
	Heart2,
	
	Heart3,
	
	Heart4,
	
	Heart5,
	
	Heart6,
	
	Heart7,
	
	Heart8,
	
	Heart9,
	
	Heart10,
	
	Heart25,
	
	Heart50,
	
	Heart100,
	
	Coin10,
	
	Coin20,
	
	Coin30,
	
	Coin40,
	
	Coin50,
	
	Coin100,
	
	FlyBy,
	
	BugzerCombo,
	
	JailBird,
	
	Sheriff,
	
	SlamDunk,
	
	AroundTheWorld,
	
	Poker,
	
	BBQ,
	
	HighVoltage,
	
	CreditsCoins,
	
	FacebookCoins,
	
	TwitterCoins
}

[Serializable]
public enum Anchor
{
	Bottom,
	Top
}

[Serializable]
public enum ButtonHideStyle
{
	Down,
	Left,
	Fade
}
	
[Serializable]
public enum CatapultState
{
	Idle,
	Drag,
	Load,
	Fire,
	Reset,
	Wait
}
	
[Serializable]
public enum ConstraintAxis
{
	X,
	Y,
	Z
}
	
[Serializable]
public enum ControlState
{
	WaitingForFirstTouch,
	
	WaitingForSecondTouch,
	
	MovingCharacter,
	
	WaitingForMovement,
	
	ZoomingCamera,
	
	RotatingCamera,
	
	WaitingForNoFingers
}

[Serializable]
public enum Element
{
	Crystal,
	
	Air,
	
	Darkness,
	
	Earth,
	
	Fire,
	
	Water,
	
	Planet
}
