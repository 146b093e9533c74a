/*
 * Names the achievements as enum members.
 */
using UnityEngine;

/// <summary>
/// Values are explicit and gapped, so a cast to int gives the listed number, not the position.
/// </summary>
public enum Achievement{
	BoxingDebut = 491134,
	TrainHard = 491144,
	CoinGrabber = 491154,
	AgainAgain = 491174,
	AnythingElseOn = 491184,
	ByAHair = 491194,
	BushLeague = 491204,
	ProLeague = 491214,
	UltraLeague = 491224,
	StatimusMaximus = 491254,
	GettinBeastly = 491264,
	Baller = 491274,
	GameWonEasy = 491284,
	GameWonNormal = 491294,
	GameWonHard = 491304,
	JibbaJabba = 491314,
	Handedness = 491324,
	SlabOfIron = 491334,
	NoHitter = 491344,
	NoSweat = 491354,
	Litecore = 491364,
}
