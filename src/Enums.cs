/*
 * Declares three serializable enums: two status sets and a four-way character direction.
 */
using System;

[Serializable]
public enum FaseStatus
{
	Entry,
	Entering,
	Exit,
	Exiting,
	Run,
	Paused
}

[Serializable]
public enum CharacterStatus
{
	Idle,
	Walk,
	Run,
	Jump,
	Dead
}

[Serializable]
public enum CharacterDirection
{
	Up,
	Right,
	Down,
	Left
}
