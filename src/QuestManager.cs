/*
 * Keeps the whole quest list as one serialized string under the save key "quests" and derives
 * quest views from it. GetAllQuests is the only read path. On first run it seeds the list from the
 * tutorial and predefined quests. On later loads it appends a shuffled, numbered batch of random
 * quests when few are in progress, and it saves after either change. The other public methods read
 * through it, so any of them can add quests and write the save. ReplaceQuest and SaveQuests
 * overwrite the stored list as a whole.
 */
#region

using System.Collections.Generic;
using System.Linq;
using UnityEngine;

#endregion

public class QuestManager
{
    /// <summary>
    /// Each color uses alpha 135, so it is drawn partly transparent.
    /// </summary>
    private static readonly Color32 COLOR_EASY = new Color32(36, 71, 14, 135);
    private static readonly Color32 COLOR_MEDIUM = new Color32(120, 82, 7, 135);
    private static readonly Color32 COLOR_HARD = new Color32(223, 36, 23, 135);

    #region public

    /// <summary>
    /// TUTORIAL shares the easy color, and any other difficulty returns a default Color32 with
    /// every channel 0.
    /// </summary>
    public static Color32 GetQuestColorByDiff(QuestInfo q)
    {
        Color32 questCol = new Color32();
        if (q.GetDifficulty() == Difficulty.EASY)
        {
            questCol = COLOR_EASY;
        }
        else if (q.GetDifficulty() == Difficulty.TUTORIAL)
        {
            questCol = COLOR_EASY;
        }
        else if (q.GetDifficulty() == Difficulty.MEDIUM)
        {
            questCol = COLOR_MEDIUM;
        }
        else if (q.GetDifficulty() == Difficulty.HARD)
        {
            questCol = COLOR_HARD;
        }

        return questCol;
    }


    public static void ReplaceQuest(string idToReplace, QuestInfo replacement)
    {
        // GetAllQuests may append and save a new batch before the replacement happens.
        List<QuestInfo> list = GetAllQuests();
        // FindIndex returns -1 for an unknown ID, and indexing with -1 throws
        // ArgumentOutOfRangeException, so nothing is saved in that case.
        int index = list.FindIndex(x => x.GetQuestID() == idToReplace);
        list[index] = replacement;
        SaveQuests(list);
    }


    public static int GetNumberOfCompletedMissions()
    {
        List<QuestInfo> list = GetAllQuests().FindAll(el => el.GetState() == QuestState.COMPLETED);
        int count = 0;
        if (list != null)
        {
            count = list.Count;
        }
        return count;
    }

    public static List<QuestInfo> GetAllQuests()
    {
        List<QuestInfo> quests = null;
        // Null means no list is stored, which is the first run or the state after
        // ResetQuestProgress.
        string jsonQuestList = SaveManager.GetString("quests", null);
        if (jsonQuestList == null)
        {
            quests = GetQuestsFirstTime();
        }
        else
        {
            quests =
                SaveManager.Deserialize(jsonQuestList, typeof (List<QuestInfo>)) as List<QuestInfo>;
            // A null deserialization result is returned unchanged, and nothing is written.
            if (quests != null)
            {
                var inProgressCount = quests.FindAll(el => el.GetState() == QuestState.IN_PROGRESS).Count;
                // Zero also qualifies, so every call made while at most two quests are in progress
                // appends another batch. For example, with 10 saved quests and 1 in progress,
                // GetQuestsNew(10) numbers the new quests from 11.
                if (inProgressCount <= 2)
                {
                    int startCount = quests.Count;
                    quests.AddRange(GetQuestsNew(startCount));
                    jsonQuestList = SaveManager.Serialize(quests);
                    SaveManager.SetString("quests", jsonQuestList);
                }
            }
        }

        return quests;
    }

    public static void ResetQuestProgress()
    {
        Debug.LogWarning("All quest progress reset!");
        // The next GetAllQuests call finds no list and rebuilds it through GetQuestsFirstTime.
        SaveManager.DeleteKey("quests");
    }

    public static bool AreTutorialQuestsFinished()
    {
        List<QuestInfo> list = GetAllQuests();
        List<QuestInfo> tutorialQuests = list.FindAll(it => it.GetQuestType() == QuestType.TUTORIAL);
        bool areFinished = false;

        // & binds tighter than &&, so both states are read only after the count check passes. The
        // first two TUTORIAL quests in list order decide the result.
        if (tutorialQuests.Count >= 2 &&
            tutorialQuests[0].GetState() == QuestState.COMPLETED &
            tutorialQuests[1].GetState() == QuestState.COMPLETED)
        {
            areFinished = true;
        }
        else
        {
            areFinished = false;
        }


        return areFinished;
    }

    public static void SaveQuests(List<QuestInfo> list)
    {
        SaveManager.SetString("quests", SaveManager.Serialize(list));
    }


    #endregion

    #region private

    private static List<QuestInfo> GetQuestsNew(int startCnt)
    {
        Debug.Log("GENERATING NEW QUESTS , startcnt: " + startCnt);
        List<QuestInfo> newQuests = new List<QuestInfo>();
        newQuests.AddRange(new PredefinedQuests().RandomQuests);
        Extension.Shuffle(newQuests);


        // Numbering continues after startCnt: with startCnt 10, the first shuffled quest gets 11
        // appended to its title and ID, and the next gets 12.
        for (int i = 0; i <= newQuests.Count - 1; i++)
        {
            startCnt = startCnt + 1;
            newQuests[i].Title += startCnt;
            Debug.Log("Generated mission title: " + newQuests[i].Title);
            newQuests[i].SetQuestID(newQuests[i].GetQuestID() + startCnt);
        }
        return newQuests;
    }

    private static List<QuestInfo> GetQuestsFirstTime()
    {
        // Copies of the shared tutorial quests, which the numbering below must not touch.
        List<QuestInfo> quests = SaveManager.Deserialize(SaveManager.Serialize(new List<QuestInfo> { PredefinedQuests.TUTORIAL_QUEST, PredefinedQuests.TUTORIAL_QUEST_2 }), typeof(List<QuestInfo>)) as List<QuestInfo>;
        quests.AddRange(new PredefinedQuests().Quests);

        // Starting at 1 leaves the first tutorial quest unnumbered. With two tutorial quests and
        // three predefined ones, indices 1 to 4 get 2 to 5 appended.
        for (int i = 1; i <= quests.Count - 1; i++)
        {
            quests[i].Title += (i + 1);
            quests[i].SetQuestID(quests[i].GetQuestID() + (i + 1));
        }

        // Saving here makes the next GetAllQuests call take the deserialize path instead of
        // seeding again.
        SaveManager.SetString("quests", SaveManager.Serialize(quests));
        return quests;
    }

    #endregion
}
