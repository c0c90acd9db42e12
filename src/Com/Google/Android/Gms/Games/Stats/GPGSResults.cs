/*
 * Declares the Play Games player statistics contract. Stats.loadPlayerStats takes a
 * GoogleApiClient and a flag and returns a pending result, whose result type yields a PlayerStats
 * with session, churn and spending figures.
 */
#region

using Com.Google.Android.Gms.Common.Api;

#endregion

namespace Com.Google.Android.Gms.Games.Stats
{
    #region C<->C# Interface

    public interface PlayerStats
    {
        float getAverageSessionLength();

        float getChurnProbability();

        int getDaysSinceLastPlayed();

        int getNumberOfPurchases();

        int getNumberOfSessions();

        float getSessionPercentile();

        float getSpendPercentile();

        float getSpendProbability();

        float getHighSpenderProbability();

        float getTotalSpendNext28Days();
    }

    public interface Stats
    {
        PendingResult<Stats_LoadPlayerStatsResultObject> loadPlayerStats(
            GoogleApiClient arg_GoogleApiClient_1,
            bool arg_bool_2);
    }

    /// <summary>
    /// Extends Result, so the status can be read alongside the stats.
    /// </summary>
    public interface Stats_LoadPlayerStatsResult : Result
    {
        PlayerStats getPlayerStats();
    }

    #endregion
}
