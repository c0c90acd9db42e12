/*
 * Gathers shared game definitions without logic: enums for knights, panels, grounds, items, social
 * targets, win-panel steps and tracked events, plus a serializable name-and-sprite pair. It also
 * holds string ids for Play Games achievements and the leaderboard, and interfaces for Play Games
 * results, callbacks, token access and player stats. Every enum sets its numbers explicitly.
 */
using UnityEngine;
using System;
using GooglePlayGames;

/// <summary>
/// Unity stores enum fields by their integer value, so the explicit numbers here and below keep
/// scene and prefab settings pointing at the same member.
/// </summary>
public enum KnightType
{
    horse = 0,
    zebra = 1,
    unicorn = 2
}

public enum KnightState
{
    normal = 0,
    queen = 1,
    wizard = 2,
    fireeyes = 3
}

public enum PanelType
{
    level = 0,
    shop = 1,
    achivments = 2
}

public enum UpdateType
{
    heart = 0,
    coin = 1
}

public enum GroundType
{
    stone = 0,
    breakable = 1
}

public enum GroundState
{
    normal = 0,
    passed = 1,
    prebroken = 2,
    broken = 3
}

public enum ItemType
{
    coin = 0,
    horseShoe = 1,
    queen = 2,
    wizard = 3,
    bottle = 4
}

public enum SocialType
{
    facebook = 0,
    twitter = 1
}

/// <summary>
/// The numbers are not the running order. The win panel steps through coinCollect, heartSave, star1
/// to star3, coinReward, coinPlus and end, while the bonus panel goes from star1 straight to
/// coinPlus.
/// </summary>
public enum PanelWinState
{
    coinCollect = 0,
    heartSave = 1,
    coinReward = 2,
    coinPlus = 3,
    star1 = 4,
    star2 = 5,
    star3 = 6,
    end = 7
}

/// <summary>
/// Pairs a lookup name with a sprite; [Serializable] lets Unity show and edit arrays of it in the
/// inspector.
/// </summary>
[Serializable]
public struct Sprites
{
    public string name;
    public Sprite sprite;
}

/// <summary>
/// Event kinds passed to EventOccur along with an amount; the win panels send replay with 1.
/// </summary>
public enum GameEventType
{

    singleEvent = 0,
    queenUsage = 1,
    wizardUsage = 2,
    bottleUsage = 3,
    starsCollect = 4,
    moneySpent = 5,
    figureKill = 6,
    deadByFigure = 7,
    heartBreak = 8,
    coinDrop = 9,
    deadEnd = 10,
    adsWatch = 11,
    replay = 12,
    shoeCollect = 13,
    bonusCollect = 14,
    gameLaunch = 15,
    destroyGround = 16,
    step = 17,
    facebookShare = 18,
    twitterShare = 19,
    shopInfoWatch = 20,
    achivmentInfoWatch = 21,
    bonusLevelInfoWatch = 22,
    newBonusLevelNotWatched = 23,
    gameRate = 24,
    gameRateShow = 25,
    score = 26


}

/// <summary>
/// String ids for the Play Games achievements and the score leaderboard, one constant each.
/// </summary>
public static class GPGSIds
{
    public const string achievement_40 = "YOUR_ACHIEVEMENT_40_ID";
    public const string achievement_healer_master = "YOUR_ACHIEVEMENT_HEALER_MASTER_ID";
    public const string achievement_beginner_walker = "YOUR_ACHIEVEMENT_BEGINNER_WALKER_ID";
    public const string achievement_expert_spender = "YOUR_ACHIEVEMENT_EXPERT_SPENDER_ID";
    public const string achievement_victim = "YOUR_ACHIEVEMENT_VICTIM_ID";
    public const string achievement_clicker = "YOUR_ACHIEVEMENT_CLICKER_ID";
    public const string achievement_queen_expert = "YOUR_ACHIEVEMENT_QUEEN_EXPERT_ID";
    public const string achievement_expert_walker = "YOUR_ACHIEVEMENT_EXPERT_WALKER_ID";
    public const string achievement_game_support = "YOUR_ACHIEVEMENT_GAME_SUPPORT_ID";
    public const string achievement_coin_drop = "YOUR_ACHIEVEMENT_COIN_DROP_ID";
    public const string achievement_10 = "YOUR_ACHIEVEMENT_10_ID";
    public const string achievement_bonus_collector = "YOUR_ACHIEVEMENT_BONUS_COLLECTOR_ID";
    public const string achievement_dead_end = "YOUR_ACHIEVEMENT_DEAD_END_ID";
    public const string achievement_healer_beginner = "YOUR_ACHIEVEMENT_HEALER_BEGINNER_ID";
    public const string achievement_interesting_game = "YOUR_ACHIEVEMENT_INTERESTING_GAME_ID";
    public const string achievement_destroyer = "YOUR_ACHIEVEMENT_DESTROYER_ID";
    public const string achievement_beginner_horseshoes_collector = "YOUR_ACHIEVEMENT_BEGINNER_HORSESHOES_COLLECTOR_ID";
    public const string achievement_queen_master = "YOUR_ACHIEVEMENT_QUEEN_MASTER_ID";
    public const string achievement_50 = "YOUR_ACHIEVEMENT_50_ID";
    public const string achievement_game_lover = "YOUR_ACHIEVEMENT_GAME_LOVER_ID";
    public const string achievement_more_free_coins = "YOUR_ACHIEVEMENT_MORE_FREE_COINS_ID";
    public const string achievement_wizard_master = "YOUR_ACHIEVEMENT_WIZARD_MASTER_ID";
    public const string achievement_queen_beginner = "YOUR_ACHIEVEMENT_QUEEN_BEGINNER_ID";
    /// <summary>
    /// The only leaderboard id among the achievement ids.
    /// </summary>
    public const string leaderboard_score = "YOUR_LEADERBOARD_SCORE_ID";
    public const string achievement_master_horseshoes_collector = "YOUR_ACHIEVEMENT_MASTER_HORSESHOES_COLLECTOR_ID";
    public const string achievement_clouds = "YOUR_ACHIEVEMENT_CLOUDS_ID";
    public const string achievement_free_coins = "YOUR_ACHIEVEMENT_FREE_COINS_ID";
    public const string achievement_broken_heart = "YOUR_ACHIEVEMENT_BROKEN_HEART_ID";
    public const string achievement_20 = "YOUR_ACHIEVEMENT_20_ID";
    public const string achievement_wizard_expert = "YOUR_ACHIEVEMENT_WIZARD_EXPERT_ID";
    public const string achievement_expert_horseshoes_collector = "YOUR_ACHIEVEMENT_EXPERT_HORSESHOES_COLLECTOR_ID";
    public const string achievement_beginner_spender = "YOUR_ACHIEVEMENT_BEGINNER_SPENDER_ID";
    public const string achievement_wizard_beginner = "YOUR_ACHIEVEMENT_WIZARD_BEGINNER_ID";
    public const string achievement_tictactoe = "YOUR_ACHIEVEMENT_TICTACTOE_ID";
    public const string achievement_master_spender = "YOUR_ACHIEVEMENT_MASTER_SPENDER_ID";
    public const string achievement_ultrastar = "YOUR_ACHIEVEMENT_ULTRASTAR_ID";
    public const string achievement_superstar = "YOUR_ACHIEVEMENT_SUPERSTAR_ID";
    public const string achievement_learner = "YOUR_ACHIEVEMENT_LEARNER_ID";
    public const string achievement_much_more_free_coins = "YOUR_ACHIEVEMENT_MUCH_MORE_FREE_COINS_ID";
    public const string achievement_unlocker = "YOUR_ACHIEVEMENT_UNLOCKER_ID";
    public const string achievement_70 = "YOUR_ACHIEVEMENT_70_ID";
    public const string achievement_curious_game = "YOUR_ACHIEVEMENT_CURIOUS_GAME_ID";
    public const string achievement_megastar = "YOUR_ACHIEVEMENT_MEGASTAR_ID";
    public const string achievement_replay = "YOUR_ACHIEVEMENT_REPLAY_ID";
    public const string achievement_30 = "YOUR_ACHIEVEMENT_30_ID";
    public const string achievement_master_walker = "YOUR_ACHIEVEMENT_MASTER_WALKER_ID";
    public const string achievement_90 = "YOUR_ACHIEVEMENT_90_ID";
    public const string achievement_excellent_level_5 = "YOUR_ACHIEVEMENT_EXCELLENT_LEVEL_5_ID";
    public const string achievement_maximizer_1 = "YOUR_ACHIEVEMENT_MAXIMIZER_1_ID";
    public const string achievement_maximizer_2 = "YOUR_ACHIEVEMENT_MAXIMIZER_2_ID";
    public const string achievement_maximizer_3 = "YOUR_ACHIEVEMENT_MAXIMIZER_3_ID";
    public const string achievement_healer_expert = "YOUR_ACHIEVEMENT_HEALER_EXPERT_ID";
    public const string achievement_thinker = "YOUR_ACHIEVEMENT_THINKER_ID";
    public const string achievement_victory = "YOUR_ACHIEVEMENT_VICTORY_ID";
    public const string achievement_killer = "YOUR_ACHIEVEMENT_KILLER_ID";
    public const string achievement_excellent_level_1 = "YOUR_ACHIEVEMENT_EXCELLENT_LEVEL_1_ID";
    public const string achievement_excellent_level_2 = "YOUR_ACHIEVEMENT_EXCELLENT_LEVEL_2_ID";
    public const string achievement_excellent_level_3 = "YOUR_ACHIEVEMENT_EXCELLENT_LEVEL_3_ID";
    public const string achievement_excellent_level_4 = "YOUR_ACHIEVEMENT_EXCELLENT_LEVEL_4_ID";
    public const string achievement_3 = "YOUR_ACHIEVEMENT_3_ID";
}

namespace Com.Google.Android.Gms.Common.Api
{
    public interface Result
    {
        Com.Google.Android.Gms.Common.Api.Status getStatus();
    }

    /// <summary>
    /// The constraint guarantees that onResult receives a Result, so its status can always be read.
    /// </summary>
    public interface ResultCallback<R>
        where R : Result
    {
        void onResult(R arg_Result_1);
    }
}

namespace GooglePlayGames
{
    /// <summary>
    /// Reports progress on an id as a double, with the outcome delivered to the bool callback.
    /// </summary>
    internal delegate void ReportProgress(string id, double progress, System.Action<bool> callback);

    /// <summary>
    /// Creates the native Play Games pieces: a token client per player, the platform configuration,
    /// and player statistics fetched through a native api client pointer with a status-code
    /// callback.
    /// </summary>
    internal interface IClientImpl
    {
        TokenClient CreateTokenClient(string playerId, bool reset);
        void GetPlayerStats(System.IntPtr apiClientPtr, System.Action<BasicApi.CommonStatusCodes,
            BasicApi.PlayerStats> callback);

        Native.PInvoke.PlatformConfiguration CreatePlatformConfiguration();
    }

    /// <summary>
    /// GetEmail comes in two forms: one that returns the value and one whose callback also delivers
    /// a status code.
    /// </summary>
    internal interface TokenClient
    {
        string GetEmail();
        void GetEmail(System.Action<BasicApi.CommonStatusCodes, string> callback);
        string GetAccessToken();
        void GetIdToken(string serverClientId, System.Action<string> idTokenCallback);
        void SetRationale(string rationale);
    }
}
