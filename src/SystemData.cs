using System;

/// <summary>
/// Data kept for the whole installation rather than for one profile. The profile menu creates one
/// on start; nothing is stored in it yet.
/// </summary>
[Serializable]
public class SystemData
{
}
