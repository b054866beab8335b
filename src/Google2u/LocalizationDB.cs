/*
 * Holds localization rows in an in-memory list and returns a row either by a rowIds value or by
 * that value's name as a string. Rows enter one at a time through AddRowGeneric, which appends, so
 * a row's position in Rows is simply its order of arrival. Every lookup casts a rowIds value
 * straight to a list index, so rows must be added in the same order as the enum numbering for each
 * name to reach its intended row. The rowNames array mirrors the enum entry for entry but is not
 * read by the lookups. Clear empties the list, after which every lookup logs an error and returns
 * null until rows are loaded again.
 */
using System;
using System.Collections.Generic;

namespace Google2u {
	/// <summary>
	/// Overrides AddRowGeneric and Clear from its base class and provides the lookup methods. All
	/// mutable state is the public Rows list, so any code that inserts or removes entries directly
	/// shifts every later position and changes which row each rowIds value reaches.
	/// </summary>
	public class LocalizationDB : Google2uComponentBase, IGoogle2uDB {

		/// <summary>
		/// Builds one row from the first six strings of input and appends it to the end of Rows.
		/// The input needs at least six entries: a shorter list makes one of the indexers throw
		/// ArgumentOutOfRangeException, which is not caught here, and nothing is appended. Entries
		/// past index 5 are ignored. Calling twice with the same data adds two rows at consecutive
		/// indexes, because nothing checks for duplicates.
		/// </summary>
		public override void AddRowGeneric (List<string> input)
		{
			// The new row's index equals Rows.Count before the call; with 62 rows already present
			// it lands at index 62, the position that rowIds.generic_ok and rowNames[62] both
			// refer to.
			Rows.Add(new LocalizationDBRow(input[0],input[1],input[2],input[3],input[4],input[5]));
		}

		/// <summary>
		/// Empties the table so it can be loaded again from the start; the enum and the rowNames
		/// array are left as they are.
		/// </summary>
		public override void Clear ()
		{
			// Once the list is empty, every rowIds value falls outside it, so each lookup logs an
			// error and returns null until AddRowGeneric refills the list in enum order.
			Rows.Clear();
		}

	  /// <summary>
	  /// Names every row position: a member's numeric value is the index used into Rows and into
	  /// rowNames. Values run contiguously from 0 to 420, which gives 421 members, so the list must
	  /// hold at least 421 rows, added in this order, for every member to resolve. Adding, removing
	  /// or reordering a member renumbers everything after it, and rowNames and the order of the
	  /// row data must change to match.
	  /// </summary>
	  public  enum rowIds 
	  {
	    /// <summary>
	    /// Numbering starts at zero, so the Nth member declared has the value N - 1.
	    /// </summary>
	    load_wait_comment_0 = 0,
	    load_wait_comment_1 = 1,
	    /// <summary>
	    /// Fourteen members with suffixes 0 to 13 whose values sit two above the suffix, so
	    /// load_random_tip_k is row k + 2; load_random_tip_13 is row 15.
	    /// </summary>
	    load_random_tip_0 = 2,
	    load_random_tip_1 = 3,
	    load_random_tip_2 = 4,
	    load_random_tip_3 = 5,
	    load_random_tip_4 = 6,
	    load_random_tip_5 = 7,
	    load_random_tip_6 = 8,
	    load_random_tip_7 = 9,
	    load_random_tip_8 = 10,
	    load_random_tip_9 = 11,
	    load_random_tip_10 = 12,
	    load_random_tip_11 = 13,
	    load_random_tip_12 = 14,
	    load_random_tip_13 = 15,
	    /// <summary>
	    /// From here through 25, title and message members come in adjacent pairs, each title on an
	    /// even value and its message on the next odd one; share_newCard_title is 22 and
	    /// share_newCard_msg is 23.
	    /// </summary>
	    share_game_highscore_title_0 = 16,
	    share_game_highscore_msg_0 = 17,
	    share_game_highscore_title_1 = 18,
	    share_game_highscore_msg_1 = 19,
	    share_pachinko_coins_title = 20,
	    share_pachinko_coins_msg = 21,
	    share_newCard_title = 22,
	    share_newCard_msg = 23,
	    share_newCardSet_title = 24,
	    share_newCardSet_msg = 25,
	    /// <summary>
	    /// The modalWindow pairs continue the even-title pattern from 26 up to the everyplay title
	    /// at 44.
	    /// </summary>
	    modalWindow_present_notification_title = 26,
	    modalWindow_present_notification_msg = 27,
	    modalWindow_score_share_title = 28,
	    modalWindow_score_share_msg = 29,
	    modalWindow_manual_score_share_title = 30,
	    modalWindow_manual_score_share_msg = 31,
	    modalWindow_pachinko_share_title = 32,
	    modalWindow_pachinko_share_msg = 33,
	    modalWindow_reveal_share_title = 34,
	    modalWindow_reveal_share_msg = 35,
	    modalWindow_char_unlocked_title = 36,
	    modalWindow_char_unlocked_msg = 37,
	    modalWindow_buy_set_title = 38,
	    modalWindow_buy_set_msg = 39,
	    modalWindow_buy_thief_title = 40,
	    modalWindow_buy_thief_msg = 41,
	    modalWindow_cherry_tip_title = 42,
	    modalWindow_cherry_tip_msg = 43,
	    modalWindow_everyplay_title = 44,
	    modalWindow_everyplay_msg = 45,
	    /// <summary>
	    /// This third everyplay member, together with the two remainingTime members after it, moves
	    /// later titles onto odd values: multiplayerUnlocked_title is 49 and its message is 50. A
	    /// message still follows its title directly, but no single parity rule holds across the
	    /// whole block.
	    /// </summary>
	    modalWindow_everyplay_warning = 46,
	    modalWindow_present_remainingTime_hours = 47,
	    modalWindow_present_remainingTime_minutes = 48,
	    modalWindow_multiplayerUnlocked_title = 49,
	    modalWindow_multiplayerUnlocked_msg = 50,
	    modalWindow_firstCardUnlock_title = 51,
	    modalWindow_firstCardUnlock_msg = 52,
	    modalWindow_firstCardUnlock_hint = 53,
	    modalWindow_firstDuplicate_title = 54,
	    modalWindow_firstDuplicate_msg = 55,
	    modalWindow_newClassAvailable_title = 56,
	    modalWindow_newClassAvailable_msg = 57,
	    modalWindow_newCharacterAvailable_title = 58,
	    modalWindow_newCharacterAvailable_msg = 59,
	    /// <summary>
	    /// Members 60 to 85 form a run of 26 generic entries without pair or triple structure, so
	    /// each index has to be looked up by name.
	    /// </summary>
	    generic_yes = 60,
	    generic_no = 61,
	    generic_ok = 62,
	    generic_score = 63,
	    generic_waves = 64,
	    generic_coins = 65,
	    generic_record = 66,
	    generic_left = 67,
	    generic_right = 68,
	    generic_team = 69,
	    generic_wins = 70,
	    generic_needed = 71,
	    generic_player = 72,
	    generic_passengers = 73,
	    generic_wave = 74,
	    generic_catch = 75,
	    generic_kmh = 76,
	    generic_mph = 77,
	    generic_continue = 78,
	    generic_offline = 79,
	    generic_unlocked = 80,
	    generic_play = 81,
	    generic_xp = 82,
	    generic_select = 83,
	    generic_mode = 84,
	    generic_gameModes = 85,
	    teasers_present_remainingTime_hours = 86,
	    teasers_present_remainingTime_minutes = 87,
	    teasers_coinBuy_remainingCoins = 88,
	    teasers_double_coins_for_run = 89,
	    teasers_double_coins_for_run_result = 90,
	    teasers_get_present = 91,
	    teasers_get_new_character = 92,
	    teasers_rate_plea = 93,
	    teasers_share_highscore = 94,
	    teasers_watch_video = 95,
	    rate_dialog_title = 96,
	    rate_dialog_content = 97,
	    rate_dialog_optionYes = 98,
	    rate_dialog_optionNo = 99,
	    rate_dialog_optionLater = 100,
	    present_readyNotification_title = 101,
	    present_readyNotification_content = 102,
	    present_reminderNotification_title = 103,
	    present_reminderNotification_content = 104,
	    present_readyNotification_message_iOS = 105,
	    present_reminderNotification_message_iOS = 106,
	    /// <summary>
	    /// Wave members run from 107 to 157, 51 values in all. Numbered variants follow their base
	    /// name directly, so WAVE_gardening is 112 and WAVE_gardening_5 is 117; the unsuffixed name
	    /// acts as variant zero.
	    /// </summary>
	    WAVE_SINGLE_fireEngine = 107,
	    WAVE_TMBL_smallCars = 108,
	    WAVE_TMBL_smallCars_1 = 109,
	    WAVE_TMBL_smallCars_2 = 110,
	    WAVE_SINGLE_HOUSETRANSPORT = 111,
	    WAVE_gardening = 112,
	    WAVE_gardening_1 = 113,
	    WAVE_gardening_2 = 114,
	    WAVE_gardening_3 = 115,
	    WAVE_gardening_4 = 116,
	    WAVE_gardening_5 = 117,
	    WAVE_delivery_wacky = 118,
	    WAVE_delivery_wacky_1 = 119,
	    WAVE_delivery_wacky_2 = 120,
	    WAVE_SINGLE_VOFFST_aliensDelivery = 121,
	    WAVE_copsRoadblock = 122,
	    WAVE_copsRoadblock_1 = 123,
	    WAVE_copsRoadblock_2 = 124,
	    WAVE_copsRoadblock_3 = 125,
	    WAVE_copsRoadblock_4 = 126,
	    WAVE_Jackass = 127,
	    WAVE_Jackass_1 = 128,
	    WAVE_Jackass_2 = 129,
	    WAVE_TMBL_train = 130,
	    WAVE_TMBL_train_1 = 131,
	    WAVE_TMBL_train_2 = 132,
	    WAVE_TMBL_train_3 = 133,
	    WAVE_longA = 134,
	    WAVE_SINGLE_alienUfo = 135,
	    WAVE_SINGLE_alienUfo_1 = 136,
	    WAVE_tanks = 137,
	    WAVE_tanks_1 = 138,
	    WAVE_tanks_2 = 139,
	    WAVE_doubleCars = 140,
	    WAVE_longB = 141,
	    WAVE_SINGLE_VOFFST_alienUfoDelivery = 142,
	    WAVE_tanks_aliens = 143,
	    WAVE_aliensCarryHarder = 144,
	    WAVE_clouds = 145,
	    WAVE_clouds_1 = 146,
	    WAVE_clouds_2 = 147,
	    WAVE_clouds_3 = 148,
	    WAVE_BOSS = 149,
	    WAVE_BOSS_1 = 150,
	    WAVE_BallsTruck = 151,
	    WAVE_BallsTruck_1 = 152,
	    WAVE_BallsTruck_2 = 153,
	    WAVE_GlitchField = 154,
	    WAVE_GlitchField_1 = 155,
	    WAVE_GlitchField_2 = 156,
	    WAVE_GlitchField_3 = 157,
	    /// <summary>
	    /// Incident members from 158 to 172 have no fixed group size: bossfight and generic entries
	    /// fill 158 to 162, while alien, faith, undead and glitchField take two values each.
	    /// Indexes here can't be computed from a group number.
	    /// </summary>
	    Incident_bossfight_title = 158,
	    Incident_generic_subline = 159,
	    Incident_bossfight_subline = 160,
	    Incident_bossfight_bubbleComment = 161,
	    Incident_bossfight_intro_bubbleComment = 162,
	    Incident_alien_title = 163,
	    Incident_alien_bubbleComment = 164,
	    Incident_faith_title = 165,
	    Incident_faith_bubbleComment = 166,
	    Incident_undead_title = 167,
	    Incident_undead_bubbleComment = 168,
	    Incident_glitchField_title = 169,
	    Incident_glitchField_bubbleComment = 170,
	    Incident_skillTutorial_title = 171,
	    Incident_skillTutorial_subline = 172,
	    notification_returning_comment_0 = 173,
	    notification_returning_comment_1 = 174,
	    tutorial_swipe_comment_0 = 175,
	    tutorial_swipe_comment_1 = 176,
	    tutorial_swipe_comment_2 = 177,
	    tutorial_vehiclesHarmYou_comment_0 = 178,
	    tutorial_vehiclesHarmYou_comment_1 = 179,
	    tutorial_jumpHigher_comment_0 = 180,
	    tutorial_jumpHigher_comment_1 = 181,
	    /// <summary>
	    /// The onboarding members use letter suffixes, and startX follows startE at 187, so no
	    /// letter maps to an offset beyond E.
	    /// </summary>
	    tutorial_onBoarding_startA = 182,
	    tutorial_onBoarding_startB = 183,
	    tutorial_onBoarding_startC = 184,
	    tutorial_onBoarding_startD = 185,
	    tutorial_onBoarding_startE = 186,
	    tutorial_onBoarding_startX = 187,
	    tutorial_onBoarding_feedbackA = 188,
	    tutorial_onBoarding_feedbackB = 189,
	    tutorial_onBoarding_coinsA = 190,
	    tutorial_onBoarding_coinsFeedbackA = 191,
	    tutorial_onBoarding_coins_higherA = 192,
	    tutorial_onBoarding_coins_higherB = 193,
	    tutorial_onBoarding_coins_higherC = 194,
	    tutorial_onBoarding_successA = 195,
	    tutorial_onBoarding_successB = 196,
	    powerTutorial_onBoarding_chargingA = 197,
	    powerTutorial_onBoarding_chargingB = 198,
	    powerTutorial_onBoarding_chargingC = 199,
	    powerTutorial_onBoarding_briefingA = 200,
	    powerTutorial_onBoarding_powerUsed = 201,
	    powerTutorial_onBoarding_briefingB = 202,
	    powerTutorial_onBoarding_briefingC = 203,
	    powerTutorial_onBoarding_successA = 204,
	    powerTutorial_onBoarding_successB = 205,
	    powerTutorial_onBoarding_failedA = 206,
	    gameMode_scoreDisplay_roundOver = 207,
	    gameMode_scoreDisplay_basketball = 208,
	    gameMode_scoreDisplay_gameOver = 209,
	    gameMode_scoreDisplay_cupSingle = 210,
	    gameMode_scoreDisplay_wavesCupSingle = 211,
	    /// <summary>
	    /// Game-mode texts come in triples of headline, desc and longDesc from 212 to 235: for a
	    /// headline at h, desc is h + 1 and longDesc is h + 2. Basketball's headline is 233, its
	    /// desc 234 and its longDesc 235.
	    /// </summary>
	    gameMode_headline_coinCupTeam = 212,
	    gameMode_desc_coinCupTeam = 213,
	    gameMode_longDesc_coinCupTeam = 214,
	    gameMode_headline_cupSingle = 215,
	    gameMode_desc_cupSingle = 216,
	    gameMode_longDesc_cupSingle = 217,
	    gameMode_headline_wavesCupTeam = 218,
	    gameMode_desc_wavesCupTeam = 219,
	    gameMode_longDesc_wavesCupTeam = 220,
	    gameMode_headline_wavesCupTeamFaith = 221,
	    gameMode_desc_wavesCupTeamFaith = 222,
	    gameMode_longDesc_wavesCupTeamFaith = 223,
	    gameMode_headline_peopleSnatchTeam = 224,
	    gameMode_desc_peopleSnatchTeam = 225,
	    gameMode_longDesc_peopleSnatchTeam = 226,
	    gameMode_headline_highscoreRun = 227,
	    gameMode_desc_highscoreRun = 228,
	    gameMode_longDesc_highscoreRun = 229,
	    gameMode_headline_wavesCupSingle = 230,
	    gameMode_desc_wavesCupSingle = 231,
	    gameMode_longDesc_wavesCupSingle = 232,
	    gameMode_headline_basketball = 233,
	    gameMode_desc_basketball = 234,
	    gameMode_longDesc_basketball = 235,
	    gameMode_teamVersus = 236,
	    gameMode_versus = 237,
	    gameMode_selectMode = 238,
	    /// <summary>
	    /// Three groups of three with suffixes 0 to 2: plea_k is row 239 + k, thank_k is 242 + k
	    /// and skipDeath_k is 245 + k.
	    /// </summary>
	    game_continue_plea_0 = 239,
	    game_continue_plea_1 = 240,
	    game_continue_plea_2 = 241,
	    game_continue_thank_0 = 242,
	    game_continue_thank_1 = 243,
	    game_continue_thank_2 = 244,
	    game_continue_skipDeath_0 = 245,
	    game_continue_skipDeath_1 = 246,
	    game_continue_skipDeath_2 = 247,
	    game_wave_unlock_next = 248,
	    game_wave_unlock_complete = 249,
	    game_wave_newWave = 250,
	    game_newHighscore = 251,
	    game_GUI_button_mode = 252,
	    game_GUI_choose_players = 253,
	    pachinko_title_house_lineA = 254,
	    pachinko_title_house_lineB = 255,
	    pachinko_intro_explanation = 256,
	    /// <summary>
	    /// The result members pair up by level: high is 257 and 258, medium 259 and 260, low 261
	    /// and 262, so a level's suffix k adds to that level's first value.
	    /// </summary>
	    pachinko_result_high_0 = 257,
	    pachinko_result_high_1 = 258,
	    pachinko_result_medium_0 = 259,
	    pachinko_result_medium_1 = 260,
	    pachinko_result_low_0 = 261,
	    pachinko_result_low_1 = 262,
	    pachinko_GUI_button_drop = 263,
	    pachinko_GUI_result_coinsEarned = 264,
	    pachinko_GUI_result_noMulti = 265,
	    pachinko_GUI_teaser_unlockNewCharacter_lineA = 266,
	    pachinko_GUI_teaser_unlockNewCharacter_lineB = 267,
	    pachinko_GUI_teaser_unlockNewCharacter_lineC = 268,
	    pachinko_buy_explanation = 269,
	    pachinko_intro_freeDrop = 270,
	    doubles_GUI_selectDuplicates = 271,
	    doubles_GUI_tapToChange = 272,
	    doubles_GUI_button_tradeIn = 273,
	    doubles_GUI_tradeInResult = 274,
	    doubles_percentage = 275,
	    collection_GUI_superSecretCharacters_lineA = 276,
	    collection_GUI_superSecretCharacters_lineB = 277,
	    collection_GUI_teaser_unlockNewCharacter_lineA = 278,
	    collection_GUI_teaser_unlockNewCharacter_lineB = 279,
	    collection_GUI_teaser_unlockNewCharacter_lineC = 280,
	    collection_GUI_teaser_skill_lineA = 281,
	    collection_GUI_teaser_skill_lineB = 282,
	    collection_GUI_teaser_skill_lineC = 283,
	    collection_GUI_teaser_devPlea_lineA = 284,
	    collection_GUI_teaser_devPlea_lineB = 285,
	    collection_GUI_teaser_devPlea_lineC = 286,
	    collection_GUI_teaser_doubles_lineA = 287,
	    collection_GUI_teaser_doubles_lineB = 288,
	    collection_GUI_teaser_doubles_lineC = 289,
	    collection_GUI_button_tradeIn = 290,
	    collection_GUI_teaser_complete_lineA = 291,
	    collection_GUI_teaser_complete_lineB = 292,
	    collection_GUI_teaser_complete_lineC = 293,
	    collection_GUI_button_claimReward = 294,
	    collection_GUI_button_claimReward_reason = 295,
	    collection_GUI_button_buySet_lineA = 296,
	    collection_GUI_button_buySet_lineB = 297,
	    collection_GUI_teaser_bankers_lineA = 298,
	    collection_GUI_teaser_bankers_lineB = 299,
	    collection_GUI_teaser_bankers_lineC = 300,
	    collection_GUI_teaser_coinchinko_lineA = 301,
	    collection_GUI_use_drop = 302,
	    collection_GUI_tapHint = 303,
	    collection_GUI_charactersUnlocked = 304,
	    collection_GUI_playerHint = 305,
	    mission_GUI_panel_headline = 306,
	    xp_GUI_panel_headline = 307,
	    xp_GUI_levelIncentive = 308,
	    card_ribbon_skillLevel = 309,
	    card_ribbon_bonusSong = 310,
	    card_ribbon_bonusScene = 311,
	    card_specialClassCharacter = 312,
	    reveal_GUI_headline_selectCard = 313,
	    game_GUI_collectionHint = 314,
	    game_GUI_playersHint = 315,
	    game_GUI_modesHint = 316,
	    options_shadows = 317,
	    options_notification = 318,
	    options_sound = 319,
	    options_music = 320,
	    options_blood = 321,
	    options_tips = 322,
	    options_credits = 323,
	    /// <summary>
	    /// Death comments start at 324, so for suffixes 0 to 52, death_comment_k is row k + 324;
	    /// death_comment_52 is row 376.
	    /// </summary>
	    death_comment_0 = 324,
	    death_comment_1 = 325,
	    death_comment_2 = 326,
	    death_comment_3 = 327,
	    death_comment_4 = 328,
	    death_comment_5 = 329,
	    death_comment_6 = 330,
	    death_comment_7 = 331,
	    death_comment_8 = 332,
	    death_comment_9 = 333,
	    death_comment_10 = 334,
	    death_comment_11 = 335,
	    death_comment_12 = 336,
	    death_comment_13 = 337,
	    death_comment_14 = 338,
	    death_comment_15 = 339,
	    death_comment_16 = 340,
	    death_comment_17 = 341,
	    death_comment_18 = 342,
	    death_comment_19 = 343,
	    death_comment_20 = 344,
	    death_comment_21 = 345,
	    death_comment_22 = 346,
	    death_comment_23 = 347,
	    death_comment_24 = 348,
	    death_comment_25 = 349,
	    death_comment_26 = 350,
	    death_comment_27 = 351,
	    death_comment_28 = 352,
	    death_comment_29 = 353,
	    death_comment_30 = 354,
	    death_comment_31 = 355,
	    death_comment_32 = 356,
	    death_comment_33 = 357,
	    death_comment_34 = 358,
	    death_comment_35 = 359,
	    death_comment_36 = 360,
	    death_comment_37 = 361,
	    death_comment_38 = 362,
	    death_comment_39 = 363,
	    death_comment_40 = 364,
	    death_comment_41 = 365,
	    death_comment_42 = 366,
	    death_comment_43 = 367,
	    death_comment_44 = 368,
	    death_comment_45 = 369,
	    death_comment_46 = 370,
	    death_comment_47 = 371,
	    death_comment_48 = 372,
	    death_comment_49 = 373,
	    death_comment_50 = 374,
	    death_comment_51 = 375,
	    death_comment_52 = 376,
	    /// <summary>
	    /// No member is named death_comment_53, and value 377 goes to death_comment_54. From here
	    /// on, death_comment_k is row k + 323, and parsing the string "death_comment_53" logs an
	    /// error and returns null.
	    /// </summary>
	    death_comment_54 = 377,
	    death_comment_55 = 378,
	    /// <summary>
	    /// Powerup members pair a title with a description, and from 379 to 388 every title has an
	    /// odd value, with its description on the next even one.
	    /// </summary>
	    powerup_morePassengers_title = 379,
	    powerup_morePassengers_description = 380,
	    powerup_noSlow_title = 381,
	    powerup_noSlow_description = 382,
	    powerup_noCooldown_title = 383,
	    powerup_noCooldown_description = 384,
	    powerup_allCoins_title = 385,
	    powerup_allCoins_description = 386,
	    powerup_rndSkip_title = 387,
	    powerup_rndSkip_description = 388,
	    game_training_lineA = 389,
	    game_training_lineB = 390,
	    environment_comment_glitchfield_0 = 391,
	    environment_comment_glitchfield_1 = 392,
	    environment_comment_glitchfield_2 = 393,
	    card_detail_comment_0 = 394,
	    card_detail_comment_1 = 395,
	    card_detail_comment_2 = 396,
	    card_detail_comment_3 = 397,
	    card_detail_comment_4 = 398,
	    card_detail_lottery_hint = 399,
	    card_detail_button_addCharacter = 400,
	    mission_catch_certain_prop = 401,
	    mission_catch_certain_prop_oneRun = 402,
	    mission_catch_passengers = 403,
	    mission_catch_passengers_oneRun = 404,
	    missionLevel0Locked = 405,
	    missionLevel1Locked = 406,
	    missionLevel2Locked = 407,
	    missionLevel3Locked = 408,
	    /// <summary>
	    /// missionLevelNLocked is row N + 405 for N from 0 to 3.
	    /// </summary>
	    xp_level1_bonus = 409,
	    xp_level2_bonus = 410,
	    xp_level3_bonus = 411,
	    xp_level4_bonus = 412,
	    /// <summary>
	    /// xp_levelN_bonus is row N + 408 for N from 1 to 10; unlike the mission members above,
	    /// this series has no level-0 member.
	    /// </summary>
	    xp_level5_bonus = 413,
	    xp_level6_bonus = 414,
	    xp_level7_bonus = 415,
	    xp_level8_bonus = 416,
	    xp_level9_bonus = 417,
	    xp_level10_bonus = 418,
	    xp_level_unknown = 419,
	    /// <summary>
	    /// The highest value is 420, so rowNames must end with this same name at index 420, and
	    /// Rows needs at least 421 entries for this member to resolve.
	    /// </summary>
	    xp_levelUp_panel_headline = 420
	  }
	/// <summary>
	/// Maps each rowIds value to its name by position, so rowNames[(int)id] equals id.ToString()
	/// for every member, because both lists share the same order and the same count of 421. The
	/// lookup methods don't read this array; they parse names through the enum instead. As a public
	/// instance field, the array's contents can be changed at run time without affecting lookups.
	/// </summary>
	public string[] rowNames = new string[]{
	  "load_wait_comment_0",			// 0
	  "load_wait_comment_1",			// 1
	  "load_random_tip_0",			// 2
	  "load_random_tip_1",			// 3
	  "load_random_tip_2",			// 4
	  "load_random_tip_3",			// 5
	  "load_random_tip_4",			// 6
	  "load_random_tip_5",			// 7
	  "load_random_tip_6",			// 8
	  "load_random_tip_7",			// 9
	  "load_random_tip_8",			// 10
	  "load_random_tip_9",			// 11
	  "load_random_tip_10",			// 12
	  "load_random_tip_11",			// 13
	  "load_random_tip_12",			// 14
	  "load_random_tip_13",			// 15
	  "share_game_highscore_title_0",			// 16
	  "share_game_highscore_msg_0",			// 17
	  "share_game_highscore_title_1",			// 18
	  "share_game_highscore_msg_1",			// 19
	  "share_pachinko_coins_title",			// 20
	  "share_pachinko_coins_msg",			// 21
	  "share_newCard_title",			// 22
	  "share_newCard_msg",			// 23
	  "share_newCardSet_title",			// 24
	  "share_newCardSet_msg",			// 25
	  "modalWindow_present_notification_title",			// 26
	  "modalWindow_present_notification_msg",			// 27
	  "modalWindow_score_share_title",			// 28
	  "modalWindow_score_share_msg",			// 29
	  "modalWindow_manual_score_share_title",			// 30
	  "modalWindow_manual_score_share_msg",			// 31
	  "modalWindow_pachinko_share_title",			// 32
	  "modalWindow_pachinko_share_msg",			// 33
	  "modalWindow_reveal_share_title",			// 34
	  "modalWindow_reveal_share_msg",			// 35
	  "modalWindow_char_unlocked_title",			// 36
	  "modalWindow_char_unlocked_msg",			// 37
	  "modalWindow_buy_set_title",			// 38
	  "modalWindow_buy_set_msg",			// 39
	  "modalWindow_buy_thief_title",			// 40
	  "modalWindow_buy_thief_msg",			// 41
	  "modalWindow_cherry_tip_title",			// 42
	  "modalWindow_cherry_tip_msg",			// 43
	  "modalWindow_everyplay_title",			// 44
	  "modalWindow_everyplay_msg",			// 45
	  "modalWindow_everyplay_warning",			// 46
	  "modalWindow_present_remainingTime_hours",			// 47
	  "modalWindow_present_remainingTime_minutes",			// 48
	  "modalWindow_multiplayerUnlocked_title",			// 49
	  "modalWindow_multiplayerUnlocked_msg",			// 50
	  "modalWindow_firstCardUnlock_title",			// 51
	  "modalWindow_firstCardUnlock_msg",			// 52
	  "modalWindow_firstCardUnlock_hint",			// 53
	  "modalWindow_firstDuplicate_title",			// 54
	  "modalWindow_firstDuplicate_msg",			// 55
	  "modalWindow_newClassAvailable_title",			// 56
	  "modalWindow_newClassAvailable_msg",			// 57
	  "modalWindow_newCharacterAvailable_title",			// 58
	  "modalWindow_newCharacterAvailable_msg",			// 59
	  "generic_yes",			// 60
	  "generic_no",			// 61
	  "generic_ok",			// 62
	  "generic_score",			// 63
	  "generic_waves",			// 64
	  "generic_coins",			// 65
	  "generic_record",			// 66
	  "generic_left",			// 67
	  "generic_right",			// 68
	  "generic_team",			// 69
	  "generic_wins",			// 70
	  "generic_needed",			// 71
	  "generic_player",			// 72
	  "generic_passengers",			// 73
	  "generic_wave",			// 74
	  "generic_catch",			// 75
	  "generic_kmh",			// 76
	  "generic_mph",			// 77
	  "generic_continue",			// 78
	  "generic_offline",			// 79
	  "generic_unlocked",			// 80
	  "generic_play",			// 81
	  "generic_xp",			// 82
	  "generic_select",			// 83
	  "generic_mode",			// 84
	  "generic_gameModes",			// 85
	  "teasers_present_remainingTime_hours",			// 86
	  "teasers_present_remainingTime_minutes",			// 87
	  "teasers_coinBuy_remainingCoins",			// 88
	  "teasers_double_coins_for_run",			// 89
	  "teasers_double_coins_for_run_result",			// 90
	  "teasers_get_present",			// 91
	  "teasers_get_new_character",			// 92
	  "teasers_rate_plea",			// 93
	  "teasers_share_highscore",			// 94
	  "teasers_watch_video",			// 95
	  "rate_dialog_title",			// 96
	  "rate_dialog_content",			// 97
	  "rate_dialog_optionYes",			// 98
	  "rate_dialog_optionNo",			// 99
	  "rate_dialog_optionLater",			// 100
	  "present_readyNotification_title",			// 101
	  "present_readyNotification_content",			// 102
	  "present_reminderNotification_title",			// 103
	  "present_reminderNotification_content",			// 104
	  "present_readyNotification_message_iOS",			// 105
	  "present_reminderNotification_message_iOS",			// 106
	  "WAVE_SINGLE_fireEngine",			// 107
	  "WAVE_TMBL_smallCars",			// 108
	  "WAVE_TMBL_smallCars_1",			// 109
	  "WAVE_TMBL_smallCars_2",			// 110
	  "WAVE_SINGLE_HOUSETRANSPORT",			// 111
	  "WAVE_gardening",			// 112
	  "WAVE_gardening_1",			// 113
	  "WAVE_gardening_2",			// 114
	  "WAVE_gardening_3",			// 115
	  "WAVE_gardening_4",			// 116
	  "WAVE_gardening_5",			// 117
	  "WAVE_delivery_wacky",			// 118
	  "WAVE_delivery_wacky_1",			// 119
	  "WAVE_delivery_wacky_2",			// 120
	  "WAVE_SINGLE_VOFFST_aliensDelivery",			// 121
	  "WAVE_copsRoadblock",			// 122
	  "WAVE_copsRoadblock_1",			// 123
	  "WAVE_copsRoadblock_2",			// 124
	  "WAVE_copsRoadblock_3",			// 125
	  "WAVE_copsRoadblock_4",			// 126
	  "WAVE_Jackass",			// 127
	  "WAVE_Jackass_1",			// 128
	  "WAVE_Jackass_2",			// 129
	  "WAVE_TMBL_train",			// 130
	  "WAVE_TMBL_train_1",			// 131
	  "WAVE_TMBL_train_2",			// 132
	  "WAVE_TMBL_train_3",			// 133
	  "WAVE_longA",			// 134
	  "WAVE_SINGLE_alienUfo",			// 135
	  "WAVE_SINGLE_alienUfo_1",			// 136
	  "WAVE_tanks",			// 137
	  "WAVE_tanks_1",			// 138
	  "WAVE_tanks_2",			// 139
	  "WAVE_doubleCars",			// 140
	  "WAVE_longB",			// 141
	  "WAVE_SINGLE_VOFFST_alienUfoDelivery",			// 142
	  "WAVE_tanks_aliens",			// 143
	  "WAVE_aliensCarryHarder",			// 144
	  "WAVE_clouds",			// 145
	  "WAVE_clouds_1",			// 146
	  "WAVE_clouds_2",			// 147
	  "WAVE_clouds_3",			// 148
	  "WAVE_BOSS",			// 149
	  "WAVE_BOSS_1",			// 150
	  "WAVE_BallsTruck",			// 151
	  "WAVE_BallsTruck_1",			// 152
	  "WAVE_BallsTruck_2",			// 153
	  "WAVE_GlitchField",			// 154
	  "WAVE_GlitchField_1",			// 155
	  "WAVE_GlitchField_2",			// 156
	  "WAVE_GlitchField_3",			// 157
	  "Incident_bossfight_title",			// 158
	  "Incident_generic_subline",			// 159
	  "Incident_bossfight_subline",			// 160
	  "Incident_bossfight_bubbleComment",			// 161
	  "Incident_bossfight_intro_bubbleComment",			// 162
	  "Incident_alien_title",			// 163
	  "Incident_alien_bubbleComment",			// 164
	  "Incident_faith_title",			// 165
	  "Incident_faith_bubbleComment",			// 166
	  "Incident_undead_title",			// 167
	  "Incident_undead_bubbleComment",			// 168
	  "Incident_glitchField_title",			// 169
	  "Incident_glitchField_bubbleComment",			// 170
	  "Incident_skillTutorial_title",			// 171
	  "Incident_skillTutorial_subline",			// 172
	  "notification_returning_comment_0",			// 173
	  "notification_returning_comment_1",			// 174
	  "tutorial_swipe_comment_0",			// 175
	  "tutorial_swipe_comment_1",			// 176
	  "tutorial_swipe_comment_2",			// 177
	  "tutorial_vehiclesHarmYou_comment_0",			// 178
	  "tutorial_vehiclesHarmYou_comment_1",			// 179
	  "tutorial_jumpHigher_comment_0",			// 180
	  "tutorial_jumpHigher_comment_1",			// 181
	  "tutorial_onBoarding_startA",			// 182
	  "tutorial_onBoarding_startB",			// 183
	  "tutorial_onBoarding_startC",			// 184
	  "tutorial_onBoarding_startD",			// 185
	  "tutorial_onBoarding_startE",			// 186
	  "tutorial_onBoarding_startX",			// 187
	  "tutorial_onBoarding_feedbackA",			// 188
	  "tutorial_onBoarding_feedbackB",			// 189
	  "tutorial_onBoarding_coinsA",			// 190
	  "tutorial_onBoarding_coinsFeedbackA",			// 191
	  "tutorial_onBoarding_coins_higherA",			// 192
	  "tutorial_onBoarding_coins_higherB",			// 193
	  "tutorial_onBoarding_coins_higherC",			// 194
	  "tutorial_onBoarding_successA",			// 195
	  "tutorial_onBoarding_successB",			// 196
	  "powerTutorial_onBoarding_chargingA",			// 197
	  "powerTutorial_onBoarding_chargingB",			// 198
	  "powerTutorial_onBoarding_chargingC",			// 199
	  "powerTutorial_onBoarding_briefingA",			// 200
	  "powerTutorial_onBoarding_powerUsed",			// 201
	  "powerTutorial_onBoarding_briefingB",			// 202
	  "powerTutorial_onBoarding_briefingC",			// 203
	  "powerTutorial_onBoarding_successA",			// 204
	  "powerTutorial_onBoarding_successB",			// 205
	  "powerTutorial_onBoarding_failedA",			// 206
	  "gameMode_scoreDisplay_roundOver",			// 207
	  "gameMode_scoreDisplay_basketball",			// 208
	  "gameMode_scoreDisplay_gameOver",			// 209
	  "gameMode_scoreDisplay_cupSingle",			// 210
	  "gameMode_scoreDisplay_wavesCupSingle",			// 211
	  "gameMode_headline_coinCupTeam",			// 212
	  "gameMode_desc_coinCupTeam",			// 213
	  "gameMode_longDesc_coinCupTeam",			// 214
	  "gameMode_headline_cupSingle",			// 215
	  "gameMode_desc_cupSingle",			// 216
	  "gameMode_longDesc_cupSingle",			// 217
	  "gameMode_headline_wavesCupTeam",			// 218
	  "gameMode_desc_wavesCupTeam",			// 219
	  "gameMode_longDesc_wavesCupTeam",			// 220
	  "gameMode_headline_wavesCupTeamFaith",			// 221
	  "gameMode_desc_wavesCupTeamFaith",			// 222
	  "gameMode_longDesc_wavesCupTeamFaith",			// 223
	  "gameMode_headline_peopleSnatchTeam",			// 224
	  "gameMode_desc_peopleSnatchTeam",			// 225
	  "gameMode_longDesc_peopleSnatchTeam",			// 226
	  "gameMode_headline_highscoreRun",			// 227
	  "gameMode_desc_highscoreRun",			// 228
	  "gameMode_longDesc_highscoreRun",			// 229
	  "gameMode_headline_wavesCupSingle",			// 230
	  "gameMode_desc_wavesCupSingle",			// 231
	  "gameMode_longDesc_wavesCupSingle",			// 232
	  "gameMode_headline_basketball",			// 233
	  "gameMode_desc_basketball",			// 234
	  "gameMode_longDesc_basketball",			// 235
	  "gameMode_teamVersus",			// 236
	  "gameMode_versus",			// 237
	  "gameMode_selectMode",			// 238
	  "game_continue_plea_0",			// 239
	  "game_continue_plea_1",			// 240
	  "game_continue_plea_2",			// 241
	  "game_continue_thank_0",			// 242
	  "game_continue_thank_1",			// 243
	  "game_continue_thank_2",			// 244
	  "game_continue_skipDeath_0",			// 245
	  "game_continue_skipDeath_1",			// 246
	  "game_continue_skipDeath_2",			// 247
	  "game_wave_unlock_next",			// 248
	  "game_wave_unlock_complete",			// 249
	  "game_wave_newWave",			// 250
	  "game_newHighscore",			// 251
	  "game_GUI_button_mode",			// 252
	  "game_GUI_choose_players",			// 253
	  "pachinko_title_house_lineA",			// 254
	  "pachinko_title_house_lineB",			// 255
	  "pachinko_intro_explanation",			// 256
	  "pachinko_result_high_0",			// 257
	  "pachinko_result_high_1",			// 258
	  "pachinko_result_medium_0",			// 259
	  "pachinko_result_medium_1",			// 260
	  "pachinko_result_low_0",			// 261
	  "pachinko_result_low_1",			// 262
	  "pachinko_GUI_button_drop",			// 263
	  "pachinko_GUI_result_coinsEarned",			// 264
	  "pachinko_GUI_result_noMulti",			// 265
	  "pachinko_GUI_teaser_unlockNewCharacter_lineA",			// 266
	  "pachinko_GUI_teaser_unlockNewCharacter_lineB",			// 267
	  "pachinko_GUI_teaser_unlockNewCharacter_lineC",			// 268
	  "pachinko_buy_explanation",			// 269
	  "pachinko_intro_freeDrop",			// 270
	  "doubles_GUI_selectDuplicates",			// 271
	  "doubles_GUI_tapToChange",			// 272
	  "doubles_GUI_button_tradeIn",			// 273
	  "doubles_GUI_tradeInResult",			// 274
	  "doubles_percentage",			// 275
	  "collection_GUI_superSecretCharacters_lineA",			// 276
	  "collection_GUI_superSecretCharacters_lineB",			// 277
	  "collection_GUI_teaser_unlockNewCharacter_lineA",			// 278
	  "collection_GUI_teaser_unlockNewCharacter_lineB",			// 279
	  "collection_GUI_teaser_unlockNewCharacter_lineC",			// 280
	  "collection_GUI_teaser_skill_lineA",			// 281
	  "collection_GUI_teaser_skill_lineB",			// 282
	  "collection_GUI_teaser_skill_lineC",			// 283
	  "collection_GUI_teaser_devPlea_lineA",			// 284
	  "collection_GUI_teaser_devPlea_lineB",			// 285
	  "collection_GUI_teaser_devPlea_lineC",			// 286
	  "collection_GUI_teaser_doubles_lineA",			// 287
	  "collection_GUI_teaser_doubles_lineB",			// 288
	  "collection_GUI_teaser_doubles_lineC",			// 289
	  "collection_GUI_button_tradeIn",			// 290
	  "collection_GUI_teaser_complete_lineA",			// 291
	  "collection_GUI_teaser_complete_lineB",			// 292
	  "collection_GUI_teaser_complete_lineC",			// 293
	  "collection_GUI_button_claimReward",			// 294
	  "collection_GUI_button_claimReward_reason",			// 295
	  "collection_GUI_button_buySet_lineA",			// 296
	  "collection_GUI_button_buySet_lineB",			// 297
	  "collection_GUI_teaser_bankers_lineA",			// 298
	  "collection_GUI_teaser_bankers_lineB",			// 299
	  "collection_GUI_teaser_bankers_lineC",			// 300
	  "collection_GUI_teaser_coinchinko_lineA",			// 301
	  "collection_GUI_use_drop",			// 302
	  "collection_GUI_tapHint",			// 303
	  "collection_GUI_charactersUnlocked",			// 304
	  "collection_GUI_playerHint",			// 305
	  "mission_GUI_panel_headline",			// 306
	  "xp_GUI_panel_headline",			// 307
	  "xp_GUI_levelIncentive",			// 308
	  "card_ribbon_skillLevel",			// 309
	  "card_ribbon_bonusSong",			// 310
	  "card_ribbon_bonusScene",			// 311
	  "card_specialClassCharacter",			// 312
	  "reveal_GUI_headline_selectCard",			// 313
	  "game_GUI_collectionHint",			// 314
	  "game_GUI_playersHint",			// 315
	  "game_GUI_modesHint",			// 316
	  "options_shadows",			// 317
	  "options_notification",			// 318
	  "options_sound",			// 319
	  "options_music",			// 320
	  "options_blood",			// 321
	  "options_tips",			// 322
	  "options_credits",			// 323
	  "death_comment_0",			// 324
	  "death_comment_1",			// 325
	  "death_comment_2",			// 326
	  "death_comment_3",			// 327
	  "death_comment_4",			// 328
	  "death_comment_5",			// 329
	  "death_comment_6",			// 330
	  "death_comment_7",			// 331
	  "death_comment_8",			// 332
	  "death_comment_9",			// 333
	  "death_comment_10",			// 334
	  "death_comment_11",			// 335
	  "death_comment_12",			// 336
	  "death_comment_13",			// 337
	  "death_comment_14",			// 338
	  "death_comment_15",			// 339
	  "death_comment_16",			// 340
	  "death_comment_17",			// 341
	  "death_comment_18",			// 342
	  "death_comment_19",			// 343
	  "death_comment_20",			// 344
	  "death_comment_21",			// 345
	  "death_comment_22",			// 346
	  "death_comment_23",			// 347
	  "death_comment_24",			// 348
	  "death_comment_25",			// 349
	  "death_comment_26",			// 350
	  "death_comment_27",			// 351
	  "death_comment_28",			// 352
	  "death_comment_29",			// 353
	  "death_comment_30",			// 354
	  "death_comment_31",			// 355
	  "death_comment_32",			// 356
	  "death_comment_33",			// 357
	  "death_comment_34",			// 358
	  "death_comment_35",			// 359
	  "death_comment_36",			// 360
	  "death_comment_37",			// 361
	  "death_comment_38",			// 362
	  "death_comment_39",			// 363
	  "death_comment_40",			// 364
	  "death_comment_41",			// 365
	  "death_comment_42",			// 366
	  "death_comment_43",			// 367
	  "death_comment_44",			// 368
	  "death_comment_45",			// 369
	  "death_comment_46",			// 370
	  "death_comment_47",			// 371
	  "death_comment_48",			// 372
	  "death_comment_49",			// 373
	  "death_comment_50",			// 374
	  "death_comment_51",			// 375
	  "death_comment_52",			// 376
	  "death_comment_54",			// 377
	  "death_comment_55",			// 378
	  "powerup_morePassengers_title",			// 379
	  "powerup_morePassengers_description",			// 380
	  "powerup_noSlow_title",			// 381
	  "powerup_noSlow_description",			// 382
	  "powerup_noCooldown_title",			// 383
	  "powerup_noCooldown_description",			// 384
	  "powerup_allCoins_title",			// 385
	  "powerup_allCoins_description",			// 386
	  "powerup_rndSkip_title",			// 387
	  "powerup_rndSkip_description",			// 388
	  "game_training_lineA",			// 389
	  "game_training_lineB",			// 390
	  "environment_comment_glitchfield_0",			// 391
	  "environment_comment_glitchfield_1",			// 392
	  "environment_comment_glitchfield_2",			// 393
	  "card_detail_comment_0",			// 394
	  "card_detail_comment_1",			// 395
	  "card_detail_comment_2",			// 396
	  "card_detail_comment_3",			// 397
	  "card_detail_comment_4",			// 398
	  "card_detail_lottery_hint",			// 399
	  "card_detail_button_addCharacter",			// 400
	  "mission_catch_certain_prop",			// 401
	  "mission_catch_certain_prop_oneRun",			// 402
	  "mission_catch_passengers",			// 403
	  "mission_catch_passengers_oneRun",			// 404
	  "missionLevel0Locked",			// 405
	  "missionLevel1Locked",			// 406
	  "missionLevel2Locked",			// 407
	  "missionLevel3Locked",			// 408
	  "xp_level1_bonus",			// 409
	  "xp_level2_bonus",			// 410
	  "xp_level3_bonus",			// 411
	  "xp_level4_bonus",			// 412
	  "xp_level5_bonus",			// 413
	  "xp_level6_bonus",			// 414
	  "xp_level7_bonus",			// 415
	  "xp_level8_bonus",			// 416
	  "xp_level9_bonus",			// 417
	  "xp_level10_bonus",			// 418
	  "xp_level_unknown",			// 419
	  "xp_levelUp_panel_headline"			// 420
	};
	/// <summary>
	/// The store behind every lookup, where a row's position is its identity. Each instance starts
	/// with its own empty list, so every lookup logs an error until rows are added.
	/// </summary>
	public List<LocalizationDBRow> Rows = new List<LocalizationDBRow>();

	/// <summary>
	/// Resolves a name to a row typed as the interface. Enum.Parse with this overload is
	/// case-sensitive, so "generic_ok" gives 62 and returns Rows[62], while "Generic_OK" fails.
	/// Enum.Parse also accepts numeric text such as "62", and comma-separated names whose values
	/// are ORed together: "generic_yes, generic_no" gives 60 | 61 = 61 and returns the generic_no
	/// row.
	/// </summary>
	public IGoogle2uRow GetGenRow ( string in_RowString )
	{
		// On every caught failure this stays null, so callers must check the result before using
		// it. Only ArgumentException and its subclasses are caught below; any other exception type
		// propagates.
		IGoogle2uRow ret = null;
    try
    {
    	// The cast turns the parsed enum value into a list index. Both steps can fail, and both
    	// failures belong to the ArgumentException family: an unknown, empty or null name makes
    	// Enum.Parse throw, and a valid name whose index is at or past Rows.Count makes the
    	// indexer throw ArgumentOutOfRangeException.
    	ret = Rows[(int) Enum.Parse(typeof (rowIds), in_RowString)];
    }
    catch (ArgumentException)
    {
    	// Because this one catch covers both cases, the message says the name is not a member even
    	// when the name is valid and only the row is absent, as after Clear or when fewer than 421
    	// rows have been loaded.
    	UnityEngine.Debug.LogError(in_RowString + " is not a member of the rowIds enumeration.");
    }
		return ret;
	}

	/// <summary>
	/// Takes the enum value and uses it directly as the index, with no parsing. Any int can be cast
	/// to rowIds, so values outside 0 to 420, including negatives, reach the indexer and are
	/// handled the same way as a missing row.
	/// </summary>
	public IGoogle2uRow GetGenRow ( rowIds in_RowID )
	{
		IGoogle2uRow ret = null;
    try
    {
    	// The indexer throws ArgumentOutOfRangeException when the value is negative or not below
    	// Rows.Count. With 100 rows loaded, rate_dialog_optionNo (99) succeeds and
    	// rate_dialog_optionLater (100) fails.
    	ret = Rows[(int) in_RowID];
    }
    catch (ArgumentOutOfRangeException ex)
    {
      // in_RowID formats as the member name when the value is defined and as the plain number
      // otherwise, so a cast such as (rowIds)500 logs "500 not found" followed by the exception
      // message.
      UnityEngine.Debug.LogError(in_RowID + " not found: " + ex.Message);
    }
		// A null here means the index was out of range, the only exception type this method
		// catches.
		return ret;
	}

	/// <summary>
	/// Does the same lookup as the rowIds overload of GetGenRow but returns the concrete row type,
	/// so callers reach LocalizationDBRow members without casting. Both overloads read the same
	/// list and fail in the same way.
	/// </summary>
	public LocalizationDBRow GetRow ( rowIds in_RowID )
	{
		LocalizationDBRow ret = null;
    try
    {
    	// The order set by AddRowGeneric decides what comes back: index 0 is whichever row was
    	// added first after the last Clear, whatever its contents.
    	ret = Rows[(int) in_RowID];
    }
    catch (ArgumentOutOfRangeException ex)
    {
      // Logs the failure and leaves ret null, so a failed lookup never throws out of this method.
      UnityEngine.Debug.LogError(in_RowID + " not found: " + ex.Message);
    }
		return ret;
	}

	/// <summary>
	/// Takes a name and returns the concrete type. It parses and fails exactly like the string
	/// overload of GetGenRow, including catching index errors under ArgumentException and logging
	/// them as unknown names.
	/// </summary>
	public LocalizationDBRow GetRow ( string in_RowString )
	{
		LocalizationDBRow ret = null;
    try
    {
    	// Enum.Parse returns a boxed rowIds, which is unboxed straight to int, its underlying
    	// type, before indexing. Numeric text outside the declared range, such as "421", parses
    	// without error and then fails at the indexer, where the catch below handles it.
    	ret = Rows[(int) Enum.Parse(typeof (rowIds), in_RowString)];
    }
    catch (ArgumentException)
    {
    	// The same message covers a misspelled name, a null or empty string and a valid name whose
    	// row hasn't been loaded.
    	UnityEngine.Debug.LogError(in_RowString + " is not a member of the rowIds enumeration.");
    }
		// Returns the row or null, and reading fields from a null result throws
		// NullReferenceException in the caller, so any lookup that can fail needs a null check
		// first.
		return ret;
	}

	}
}
