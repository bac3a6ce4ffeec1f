/*
 * Gathers every raw definition table into one container as lists: options, missions, balls, ball
 * sizes, player levels, shop items, shop prices, skins, strings, turn table and reward box. The
 * properties are plain get/set with no copying, so callers share the stored list. Each list stays
 * null until it is assigned.
 */
using System.Collections.Generic;

public class RawDefMetadataLib : RawDefBased
{
    private List<RawDefOption> _options;
    private List<RawDefMission> _missions;
    private List<RawDefBall> _balls;
    private List<RawDefBallSize> _ballSizes;
    /// <summary>
    /// Several tables are typed as the base RawDefBased, so users must cast their elements to read
    /// specific fields.
    /// </summary>
    private List<RawDefBased> _playerLevels;
    private List<RawDefBased> _shopItems;
    private List<RawDefBased> _shopPrices;
    private List<RawDefBased> _skins;
    private List<RawDefStrings> _strings;
    private List<RawDefBased> _turnTable;
    private List<RawDefBased> _rewardBox;

    public List<RawDefOption> options
    {
        get => _options;
        set => _options = value;
    }

    public List<RawDefMission> missions
    {
        get => _missions;
        set => _missions = value;
    }

    public List<RawDefBall> balls
    {
        get => _balls;
        set => _balls = value;
    }

    public List<RawDefBallSize> ballSizes
    {
        get => _ballSizes;
        set => _ballSizes = value;
    }

    public List<RawDefBased> playerLevels
    {
        get => _playerLevels;
        set => _playerLevels = value;
    }

    public List<RawDefBased> shopItems
    {
        get => _shopItems;
        set => _shopItems = value;
    }

    public List<RawDefBased> shopPrices
    {
        get => _shopPrices;
        set => _shopPrices = value;
    }

    public List<RawDefBased> skins
    {
        get => _skins;
        set => _skins = value;
    }
    
    public List<RawDefStrings> strings
    {
        get => _strings;
        set => _strings = value;
    }

    public List<RawDefBased> turnTable
    {
        get => _turnTable;
        set => _turnTable = value;
    }
    
    public List<RawDefBased> rewardBox
    {
        get => _rewardBox;
        set => _rewardBox = value;
    }
}
