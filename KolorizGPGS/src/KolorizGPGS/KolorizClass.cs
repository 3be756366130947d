/*
 * Holds a set of named string constants, one per achievement or leaderboard entry, for other code
 * to read by name; it keeps no state and has no methods.
 */
using UnityEngine;

namespace KolorizGPGS {
	/// <summary>
	/// Const strings are copied into each calling assembly at compile time, so a changed value
	/// takes effect only after those callers are rebuilt.
	/// </summary>
	public static class KolorizClass {
		public const string achievement_level_2_clear = "YOUR_ACHIEVEMENT_LEVEL_2_CLEAR_ID";
		public const string achievement_level_1_clear = "YOUR_ACHIEVEMENT_LEVEL_1_CLEAR_ID";
		public const string leaderboard_koloriz_game_survival_ranking = "YOUR_LEADERBOARD_SURVIVAL_RANKING_ID";
		public const string leaderboard_koloriz_game_score_ranking = "YOUR_LEADERBOARD_SCORE_RANKING_ID";
		public const string achievement_level_3_clear = "YOUR_ACHIEVEMENT_LEVEL_3_CLEAR_ID";
		public const string achievement_thank_you = "YOUR_ACHIEVEMENT_THANK_YOU_ID";
		public const string achievement_wecome_to_our_last_level = "YOUR_ACHIEVEMENT_LAST_LEVEL_ID";
		public const string achievement_welcome = "YOUR_ACHIEVEMENT_WELCOME_ID";
		public const string achievement_first_play = "YOUR_ACHIEVEMENT_FIRST_PLAY_ID";
	}
}
