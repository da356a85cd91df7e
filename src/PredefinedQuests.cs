/*
 * Holds a fixed catalogue of quest definitions: three reward tiers, two shared tutorial quests,
 * and, for each instance, an ordered list of main quests plus a pool of alternatives. Each
 * construction builds both lists afresh from literal data. No call order is needed beyond creating
 * the object before reading Quests or RandomQuests. Every non-tutorial entry pairs its difficulty
 * with the reward tier and spawn key of the same tier, and all of them reuse QUESTS_MAIN as their
 * identifier.
 */
using System.Collections.Generic;

public class PredefinedQuests {

	/// <summary>
	/// Reward tiers keyed by difficulty, and every quest of a tier passes the same field. Each of
	/// the three constructor arguments rises from EASY to HARD: the first goes 250, 500, 800, the
	/// second doubles at each step, 1000, 2000, 4000, and the third counts 1, 2, 3.
	/// </summary>
	internal class Rewards
	{
		public static readonly Reward EASY_REWARD = new Reward (250, 1000, 1);
		public static readonly Reward MEDIUM_REWARD = new Reward (500, 2000, 2);
		public static readonly Reward HARD_REWARD = new Reward (800, 4000, 3);
	}

	/// <summary>
	/// Identifier of the first tutorial; QUESTS_TUT_2 and QUESTS_MAIN differ from it by ending in
	/// an underscore.
	/// </summary>
	public const string QUESTS_TUT = "tutorial_0";
	public const string QUESTS_TUT_2 = "tutorial_";
	public const string QUESTS_MAIN = "main_";
	
	public const string STR_MISSION = "MISSION ";
	public const string STR_TUTORIAL = "TUTORIAL MISSION";
	/// <summary>
	/// Same text as STR_MISSION but a separate constant, so editing one leaves the other unchanged.
	/// </summary>
	public const string STR_TUTORIAL_2 = "MISSION ";

	/// <summary>
	/// Tutorials are static, so every PredefinedQuests instance shares them; unlike the list
	/// entries they pass an extra title argument before the description.
	/// </summary>
	public static readonly QuestInfo TUTORIAL_QUEST = new QuestInfo(QUESTS_TUT, QuestType.TUTORIAL, Difficulty.TUTORIAL, "SPWN_TUT", Rewards.EASY_REWARD, STR_TUTORIAL, "We found an abandoned hospital. There might some medical supplies left there.", "Hospital_1");
	public static readonly QuestInfo TUTORIAL_QUEST_2 = new QuestInfo(QUESTS_TUT_2, QuestType.TUTORIAL, Difficulty.TUTORIAL, "SPWN_TUT_2", Rewards.EASY_REWARD, STR_TUTORIAL_2, "We need to clear this part of the city, before we scour it for supplies.", "City_1_Day");

    /// <summary>
    /// readonly only stops the field being reassigned; callers can still add, remove or reorder
    /// entries. Position in the list is the only thing telling main quests apart, since they share
    /// one identifier.
    /// </summary>
    public readonly List<QuestInfo> Quests;

	/// <summary>
	/// Pool of alternative quests, built for each instance in the same way as Quests and open to
	/// the same changes by callers.
	/// </summary>
	public readonly List<QuestInfo> RandomQuests;


	private static int cnt = 0;

	public PredefinedQuests()
	{
		// Ten main entries in a fixed order. Difficulty does not rise steadily: it goes EASY three
		// times, MEDIUM twice, HARD, MEDIUM twice, EASY, then MEDIUM, so inserting or sorting
		// entries changes which quest sits at each index.
		Quests = new List<QuestInfo>();

        Quests.Add(new QuestInfo(QUESTS_MAIN, QuestType.MAIN, Difficulty.EASY, "SPWN_TUT_EASY", Rewards.EASY_REWARD, "We need to clear this part of the city, before we scour it for supplies.", "City_1_Day"));
        Quests.Add(new QuestInfo(QUESTS_MAIN, QuestType.MAIN, Difficulty.EASY, "SPWN_TUT_EASY", Rewards.EASY_REWARD, "Guard the entrance to our underground hideout. ", "Bunker_1"));

        Quests.Add(new QuestInfo(QUESTS_MAIN, QuestType.MAIN, Difficulty.EASY, "SPWN_TUT_EASY_2", Rewards.EASY_REWARD, "We found an abandoned hospital. There might some medical supplies left there.", "Hospital_1"));
        Quests.Add(new QuestInfo(QUESTS_MAIN, QuestType.MAIN, Difficulty.MEDIUM, "SPWN_TUT_MEDIUM", Rewards.MEDIUM_REWARD, "Our hideout has been attacked by zombies! We have to act quickly.", "Bunker_1"));

        Quests.Add(new QuestInfo(QUESTS_MAIN, QuestType.MAIN, Difficulty.MEDIUM, "SPWN_TUT_MEDIUM_2", Rewards.MEDIUM_REWARD, "Hordes of undead are coming from all sides. Defend our base.", "City_1_Day"));
        Quests.Add(new QuestInfo(QUESTS_MAIN, QuestType.MAIN, Difficulty.HARD, "SPWN_TUT_HARD", Rewards.HARD_REWARD, "We found an abandoned hospital. There might some medical supplies left there.", "Hospital_1"));

        Quests.Add(new QuestInfo(QUESTS_MAIN, QuestType.MAIN, Difficulty.MEDIUM, "SPWN_TUT_MEDIUM", Rewards.MEDIUM_REWARD, "Hordes of undead are coming from all sides. Defend our base.", "City_1_Day"));
        Quests.Add(new QuestInfo(QUESTS_MAIN, QuestType.MAIN, Difficulty.MEDIUM, "SPWN_TUT_MEDIUM_2", Rewards.MEDIUM_REWARD, "We found an abandoned hospital. There might some medical supplies left there.", "Hospital_1"));

        Quests.Add(new QuestInfo(QUESTS_MAIN, QuestType.MAIN, Difficulty.EASY, "SPWN_TUT_EASY_2", Rewards.EASY_REWARD, "Our hideout has been attacked by zombies! We have to act quickly.", "Bunker_1"));
        Quests.Add(new QuestInfo(QUESTS_MAIN, QuestType.MAIN, Difficulty.MEDIUM, "SPWN_TUT_MEDIUM_3", Rewards.MEDIUM_REWARD, "Hordes of undead are coming from all sides. Defend our base.", "City_1_Day"));


		// Thirteen entries built from the same maps and descriptions as Quests; HARD appears five
		// times here against once in Quests.
		RandomQuests = new List<QuestInfo>();
		RandomQuests.Add(new QuestInfo(QUESTS_MAIN, QuestType.MAIN, Difficulty.EASY, "SPWN_TUT_EASY_2", Rewards.EASY_REWARD, "Hordes of undead are coming from all sides. Defend our base.", "City_1_Day"));
		RandomQuests.Add(new QuestInfo(QUESTS_MAIN, QuestType.MAIN, Difficulty.EASY, "SPWN_TUT_EASY_2", Rewards.EASY_REWARD, "Guard the entrance to our underground hideout. ", "Bunker_1"));
		RandomQuests.Add(new QuestInfo(QUESTS_MAIN, QuestType.MAIN, Difficulty.MEDIUM, "SPWN_TUT_MEDIUM", Rewards.MEDIUM_REWARD, "We found an abandoned hospital. There might some medical supplies left there.", "Hospital_1"));
		RandomQuests.Add(new QuestInfo(QUESTS_MAIN, QuestType.MAIN, Difficulty.HARD, "SPWN_TUT_HARD", Rewards.HARD_REWARD, "Guard the entrance to our underground hideout. ", "Bunker_1"));

		RandomQuests.Add(new QuestInfo(QUESTS_MAIN, QuestType.MAIN, Difficulty.EASY, "SPWN_TUT_EASY", Rewards.EASY_REWARD, "We need to clear this part of the city, before we scour it for supplies.", "City_1_Day"));
		RandomQuests.Add(new QuestInfo(QUESTS_MAIN, QuestType.MAIN, Difficulty.EASY, "SPWN_TUT_EASY", Rewards.EASY_REWARD, "We found an abandoned hospital. There might some medical supplies left there.", "Hospital_1"));
		// SPWN_TUT_HARD_2 is used only in this pool, never in Quests.
		RandomQuests.Add(new QuestInfo(QUESTS_MAIN, QuestType.MAIN, Difficulty.HARD, "SPWN_TUT_HARD_2", Rewards.HARD_REWARD, "Our hideout has been attacked by zombies! We have to act quickly.", "Bunker_1"));
		RandomQuests.Add(new QuestInfo(QUESTS_MAIN, QuestType.MAIN, Difficulty.MEDIUM, "SPWN_TUT_MEDIUM_2", Rewards.MEDIUM_REWARD, "We found an abandoned hospital. There might some medical supplies left there.", "Hospital_1"));

		RandomQuests.Add(new QuestInfo(QUESTS_MAIN, QuestType.MAIN, Difficulty.HARD, "SPWN_TUT_HARD", Rewards.HARD_REWARD, "We need to clear this part of the city, before we scour it for supplies.", "City_1_Day"));
		RandomQuests.Add(new QuestInfo(QUESTS_MAIN, QuestType.MAIN, Difficulty.HARD, "SPWN_TUT_HARD_2", Rewards.HARD_REWARD, "We need to clear this part of the city, before we scour it for supplies.", "City_1_Day"));
		RandomQuests.Add(new QuestInfo(QUESTS_MAIN, QuestType.MAIN, Difficulty.MEDIUM, "SPWN_TUT_MEDIUM_3", Rewards.MEDIUM_REWARD, "Our hideout has been attacked by zombies! We have to act quickly.", "Bunker_1"));
		RandomQuests.Add(new QuestInfo(QUESTS_MAIN, QuestType.MAIN, Difficulty.MEDIUM, "SPWN_TUT_MEDIUM_2", Rewards.MEDIUM_REWARD, "Hordes of undead are coming from all sides. Defend our base.", "City_1_Day"));
		RandomQuests.Add(new QuestInfo(QUESTS_MAIN, QuestType.MAIN, Difficulty.HARD, "SPWN_TUT_HARD", Rewards.HARD_REWARD, "We found an abandoned hospital. There might some medical supplies left there.", "Hospital_1"));
	}
}
