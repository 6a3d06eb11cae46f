/*
 * Leaderboard ID constants that GooglePlay_PostScore chooses between according to the game type.
 */
namespace DoubleRush
{
    public static class GPGSIds
    {
        public const string leaderboard_arcade = "LEADERBOARD_ARCADE_ID";
        public const string leaderboard_time_attack = "LEADERBOARD_TIME_ATTACK_ID";
    }
}
