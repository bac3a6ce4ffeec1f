/*
 * Declares tunable game options as public fields with defaults, each tagged by GameOptionAttr with
 * a metadata option id. GameDefManager reads the tags by reflection and overwrites any field whose
 * id appears in the metadata, converting the text to the field's type; all other fields keep these
 * defaults.
 */
using System;

public class GameOptionAttr : Attribute
{
	/// <summary>
	/// The metadata option id matched against the file; it is 0 when the parameterless constructor
	/// is used.
	/// </summary>
	private int id_;

	public
	    GameOptionAttr()
	{
	}

	public
	    GameOptionAttr(
	        int id)
	{
		this.Id = id;
	}

	public int
	    Id
	{
		get
		{
			return this.id_;
		}
		set
		{
			this.id_ = value;
		}
	}
}

/// <summary>
/// Fields without an initializer start at 0 until metadata supplies a value.
/// </summary>
public class GameOptions
{
	[GameOptionAttr(1001)]
	public int FirstCoin = 8;
	[GameOptionAttr(1002)]
	public int FirstGem = 8;
	[GameOptionAttr(1003)]
	public int FuseBallNum = 3;
	[GameOptionAttr(1004)]
	public int BombNum = 3;
	[GameOptionAttr(1057)]
	public double AudioEffectMinPeriod = 0.1;
	[GameOptionAttr(1101)]
	public int BallMinBall = 1;
	[GameOptionAttr(1102)]
	public int BallMaxBall = 31;
	[GameOptionAttr(1301)]
	public int DefaultBallSkin;
	[GameOptionAttr(1302)]
	public int DefaultBgSkin;
	
	[GameOptionAttr(9901)]
	public int[] TestInt32Arr = new int[] {1, 2, 3};
	[GameOptionAttr(9902)]
	public string[] TestStringArr = new[] {"1a", "2a", "3a"};
	[GameOptionAttr(9903)]
	public double[] TestDoubleArr = new[] {1.5, 2.5, 3.5};

	[GameOptionAttr(1041)]
	public int Turn_FreeMin;
	[GameOptionAttr(1042)]
	public int Turn_DailyTimes;

	[GameOptionAttr(1401)]
	public double RedGiftAd_RestMax = 10;
	[GameOptionAttr(1402)]
	public double RedGiftAd_Max = 10;
	[GameOptionAttr(1403)]
	public int RedGiftAd_MinTimeDis = 10;
	[GameOptionAttr(1404)]
	public int RedGiftAd_ItemNum = 10;

	[GameOptionAttr(1043)]
	public int Turn_GiftBoxMaxTimes;
	[GameOptionAttr(1044)]
	public int Turn_GiftBoxType;
	[GameOptionAttr(1045)]
	public int Turn_GiftBoxNum;

	[GameOptionAttr(1051)]
	public int Ad_GetRandomBallNum;
	[GameOptionAttr(1052)]
	public int Ad_GetBombBallNum;

	[GameOptionAttr(1408)]
	public double BallMoveCoefficient = 1;
	[GameOptionAttr(1061)]
	public int ShopAdBtnGetCoin;

	[GameOptionAttr(1071)]
	public int ShowKeyLevelMix = 1;
	[GameOptionAttr(1072)]
	public int ShowKeyLevelMax = 2;

	
}
