/*
 * Keeps the player's achievement goals and a small rotating set of daily challenges, loading both
 * from SaveManager strings and writing them back. The constructor builds CurrentList by merging
 * the saved list with the static PredefinedList, then loads CurrentDailyChallenges, drawing a
 * fresh set of three from PredefinedChallenges when none is saved or the save can't be read.
 * Gameplay events go through the IncrementProgress overloads, each of which finds the first
 * matching entry and advances it. SaveInstance serializes both lists under the "achivs" and
 * "daily_chal" keys, and NeedToGenerateNewChallenges compares the time that each generation writes
 * to "last_date_daily" with the current time.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Achievements
{
    
    /// <summary>
    /// Holds both goal lists as instance state behind private setters, so only this class replaces
    /// them; the constants and the static PredefinedList are shared by every instance.
    /// </summary>
    [Serializable]
    public class AchievementManager
    {
        /// <summary>
        /// Description templates with format placeholders: the weapon ones take two values ({0} and
        /// {1}), while the daily and total ones take one.
        /// </summary>
        public const string STR_UPGARDE_MAX_LVL = "Upgrade {0} to max level" ;
        public const string STR_KILL_WITH_WEAPON = "Kill {0} zombies using {1}";
        public const string STR_HEADSHOT = "Perform {0} headshots using {1}" ;

        public const string STR_DAILY_KILL = "Kill {0} zombies";
        public const string STR_DAILY_HEADSHOT = "Perform {0} headshots" ;
        public const string STR_DAILY_EARN_CASH = "Earn {0} cash from missions" ;
        
        public const string STR_TOTAL_CASH = "Earn a total of {0} in cash";
        public const string STR_TOTAL_HEADSHOTS = "Perform a total of {0} headshots";
        public const string STR_TOTAL_ERASER = "Kill a total of {0} zombies";
        public const string STR_TOTAL_SURVIVOR = "Complete {0} missions";

        
        /// <summary>
        /// Titles shared by whole groups of entries below; one title can head many achievements, so
        /// a title alone never identifies an entry.
        /// </summary>
        public const string STR_BULLSEYE = " BULLSEYE";
        public const string STR_ACTION_HERO = " ACTION HERO";
        public const string STR_ENGINEER = " ENGINEER";
        public const string STR_CAPITALIST =  "CAPITALIST";
        public const string STR_MARKSMAN = "MARKSMAN";
        public const string STR_ERASER = "ERASER" ;
        public const string STR_SURVIVOR = "SURVIVOR" ;
        
        public const string TITL_DAILY_HEADSHOT = "MARKSMAN" ;
        public const string TITL_DAILY_KILL = "ZOMBIE SLAYER" ;
        public const string TITL_DAILY_EARN_CASH = "BRING HOME THE BACON" ;
     #region "IDs"
        
        /// <summary>
        /// Prefixes that IDs are built from; the total and daily entries append a suffix, so
        /// "total_" + "cash" gives "total_cash" and "daily_" + "kill_160" gives "daily_kill_160".
        /// </summary>
        public const string ID_PREFIX_KILL_WITH = "achiv_kill_with_" ; 
        public const string ID_PREFIX_HEADSHOT = "achiv_headshot_" ;
        public const string ID_PREFIX_UPGRADE = "achiv_upg_" ;
        
        public const string ID_PREFIX_TOTAL = "total_" ;
        public const string ID_PREFIX_DAILY = "daily_" ;
    #endregion

        
        /// <summary>
        /// The built-in catalogue of 50 goals: 17 weapon-kill, 13 weapon-headshot, 16 upgrade and 4
        /// running-total entries. readonly fixes only the reference; the list and its Achievement
        /// objects stay mutable, and GetAllAchievements hands these same objects out, so progress
        /// added to them lands on the shared instances. The upgrade entries use a shorter argument
        /// list than the others.
        /// </summary>
        public static readonly List<Achievement> PredefinedList = new List<Achievement>()
        {
            // using weapons Achievements
            new Achievement(ID_PREFIX_KILL_WITH  , AchievementRequiredProperty.KILL_USING_WEAPON  , 2, 4 , 50,STR_ACTION_HERO , STR_KILL_WITH_WEAPON, "KS23"),
            new Achievement(ID_PREFIX_KILL_WITH  , AchievementRequiredProperty.KILL_USING_WEAPON  , 2, 4 , 100,STR_ACTION_HERO , STR_KILL_WITH_WEAPON,"PKM"),
            new Achievement(ID_PREFIX_KILL_WITH  , AchievementRequiredProperty.KILL_USING_WEAPON  , 2, 4,  100,STR_ACTION_HERO ,STR_KILL_WITH_WEAPON,"Jackhammer"),
            new Achievement(ID_PREFIX_KILL_WITH  , AchievementRequiredProperty.KILL_USING_WEAPON  , 2, 4,  100,STR_ACTION_HERO ,STR_KILL_WITH_WEAPON,"UZI9MM"),
            new Achievement(ID_PREFIX_KILL_WITH  , AchievementRequiredProperty.KILL_USING_WEAPON  , 2, 4,  50,STR_ACTION_HERO  ,STR_KILL_WITH_WEAPON,"Mossberg500"),
            new Achievement(ID_PREFIX_KILL_WITH  , AchievementRequiredProperty.KILL_USING_WEAPON  , 2, 4,  50,STR_ACTION_HERO  ,STR_KILL_WITH_WEAPON,"USPMatch"),
            
            new Achievement(ID_PREFIX_KILL_WITH  , AchievementRequiredProperty.KILL_USING_WEAPON  , 1, 4,  50,STR_ACTION_HERO , STR_KILL_WITH_WEAPON,"Baretta92"),
            new Achievement(ID_PREFIX_KILL_WITH  , AchievementRequiredProperty.KILL_USING_WEAPON  , 
                                                                                    1, 4,  100 , STR_ACTION_HERO, STR_KILL_WITH_WEAPON,"AS_VAL"),
            new Achievement(ID_PREFIX_KILL_WITH  , AchievementRequiredProperty.KILL_USING_WEAPON  , 
                                                                                    1, 4,  100 , STR_ACTION_HERO, STR_KILL_WITH_WEAPON,"9A91"),
            new Achievement(ID_PREFIX_KILL_WITH  , AchievementRequiredProperty.KILL_USING_WEAPON  , 2, 4,  50 ,STR_ACTION_HERO , STR_KILL_WITH_WEAPON,"DesertEagleGold"),
            new Achievement(ID_PREFIX_KILL_WITH  , AchievementRequiredProperty.KILL_USING_WEAPON  , 2, 4,  50 ,STR_ACTION_HERO , STR_KILL_WITH_WEAPON,"R870"),
            new Achievement(ID_PREFIX_KILL_WITH  , AchievementRequiredProperty.KILL_USING_WEAPON  , 1, 4,  100,STR_ACTION_HERO , STR_KILL_WITH_WEAPON, "PPSH"),
            new Achievement(ID_PREFIX_KILL_WITH  , AchievementRequiredProperty.KILL_USING_WEAPON  , 1, 4,  100 ,STR_ACTION_HERO , STR_KILL_WITH_WEAPON,"ak47"),
            new Achievement(ID_PREFIX_KILL_WITH  , AchievementRequiredProperty.KILL_USING_WEAPON  , 1, 4,  100 , STR_ACTION_HERO, STR_KILL_WITH_WEAPON,"G3SG1"),
            
            
            new Achievement(ID_PREFIX_KILL_WITH  , AchievementRequiredProperty.KILL_USING_WEAPON  , 2, 4,  20 , STR_ACTION_HERO, STR_KILL_WITH_WEAPON,"Kabar"),
            new Achievement(ID_PREFIX_KILL_WITH  , AchievementRequiredProperty.KILL_USING_WEAPON  , 2, 4,  20 ,STR_ACTION_HERO , STR_KILL_WITH_WEAPON,"Katana"),
            new Achievement(ID_PREFIX_KILL_WITH  , AchievementRequiredProperty.KILL_USING_WEAPON  , 2, 4,  20 ,STR_ACTION_HERO , STR_KILL_WITH_WEAPON,"BaseballBat"),
            
            // Headshots Achievements
            new Achievement(ID_PREFIX_HEADSHOT  , AchievementRequiredProperty.HEADSHOT_USING_WEAPON  , 3,4 , 50 , STR_BULLSEYE, STR_HEADSHOT,"USPMatch"),
            new Achievement(ID_PREFIX_HEADSHOT  , AchievementRequiredProperty.HEADSHOT_USING_WEAPON  , 3,4 , 50 , STR_BULLSEYE,STR_HEADSHOT,"DesertEagleGold"),
            new Achievement(ID_PREFIX_HEADSHOT  , AchievementRequiredProperty.HEADSHOT_USING_WEAPON  , 2,4 , 10 ,STR_BULLSEYE, STR_HEADSHOT,"Baretta92"),
            new Achievement(ID_PREFIX_HEADSHOT  , AchievementRequiredProperty.HEADSHOT_USING_WEAPON  , 3,4 , 30 , STR_BULLSEYE,STR_HEADSHOT,"R870"),
            new Achievement(ID_PREFIX_HEADSHOT  , AchievementRequiredProperty.HEADSHOT_USING_WEAPON  , 3,4 , 200 ,STR_BULLSEYE, STR_HEADSHOT,"UZI9MM"),
            new Achievement(ID_PREFIX_HEADSHOT  , AchievementRequiredProperty.HEADSHOT_USING_WEAPON  , 3,4 , 50 ,STR_BULLSEYE , STR_HEADSHOT,"Mossberg500"),
            new Achievement(ID_PREFIX_HEADSHOT  , AchievementRequiredProperty.HEADSHOT_USING_WEAPON  , 3,4 , 80 , STR_BULLSEYE,STR_HEADSHOT,"ak47"),
            new Achievement(ID_PREFIX_HEADSHOT  , AchievementRequiredProperty.HEADSHOT_USING_WEAPON  , 3,4 , 200 ,STR_BULLSEYE , STR_HEADSHOT,"G3SG1"),
            new Achievement(ID_PREFIX_HEADSHOT  , AchievementRequiredProperty.HEADSHOT_USING_WEAPON  , 3,4 , 200 ,STR_BULLSEYE , STR_HEADSHOT,"M4"),
            new Achievement(ID_PREFIX_HEADSHOT  , AchievementRequiredProperty.HEADSHOT_USING_WEAPON  , 2,4 , 200 , STR_BULLSEYE,STR_HEADSHOT,"AS_VAL"),
            new Achievement(ID_PREFIX_HEADSHOT , AchievementRequiredProperty.HEADSHOT_USING_WEAPON  , 3,4 , 200 , STR_BULLSEYE,STR_HEADSHOT,"9A91"),
            
            new Achievement(ID_PREFIX_HEADSHOT, AchievementRequiredProperty.HEADSHOT_USING_WEAPON  , 3,4 ,200 , STR_BULLSEYE,STR_HEADSHOT,"PPSH"),
            new Achievement(ID_PREFIX_HEADSHOT, AchievementRequiredProperty.HEADSHOT_USING_WEAPON  , 3,4 , 200 , STR_BULLSEYE,STR_HEADSHOT,"PKM"),
           
            //Upgrade to max lvl achievements
            new Achievement( ID_PREFIX_UPGRADE, AchievementRequiredProperty.UPGRADE_WEAPON_TO_LVL , 15 , 1, STR_ENGINEER, STR_UPGARDE_MAX_LVL,"PKM"),  
            new Achievement( ID_PREFIX_UPGRADE, AchievementRequiredProperty.UPGRADE_WEAPON_TO_LVL , 15 , 1, STR_ENGINEER, STR_UPGARDE_MAX_LVL,"G3SG1"),
            new Achievement( ID_PREFIX_UPGRADE, AchievementRequiredProperty.UPGRADE_WEAPON_TO_LVL , 15 , 1, STR_ENGINEER, STR_UPGARDE_MAX_LVL,"DesertEagleGold"),
            new Achievement( ID_PREFIX_UPGRADE, AchievementRequiredProperty.UPGRADE_WEAPON_TO_LVL , 15 , 1, STR_ENGINEER, STR_UPGARDE_MAX_LVL,"M4"),
            new Achievement( ID_PREFIX_UPGRADE, AchievementRequiredProperty.UPGRADE_WEAPON_TO_LVL , 10 , 1, STR_ENGINEER, STR_UPGARDE_MAX_LVL,"UZI9MM"),
            new Achievement( ID_PREFIX_UPGRADE, AchievementRequiredProperty.UPGRADE_WEAPON_TO_LVL , 30 , 1, STR_ENGINEER, STR_UPGARDE_MAX_LVL,"Jackhammer"),
            new Achievement( ID_PREFIX_UPGRADE, AchievementRequiredProperty.UPGRADE_WEAPON_TO_LVL , 15 , 1, STR_ENGINEER, STR_UPGARDE_MAX_LVL,"USPMatch"),
            new Achievement( ID_PREFIX_UPGRADE, AchievementRequiredProperty.UPGRADE_WEAPON_TO_LVL , 15 , 1, STR_ENGINEER, STR_UPGARDE_MAX_LVL,"Mossberg500"),
            
            new Achievement( ID_PREFIX_UPGRADE, AchievementRequiredProperty.UPGRADE_WEAPON_TO_LVL , 10 , 1, STR_ENGINEER, STR_UPGARDE_MAX_LVL,"AS_VAL"),
            new Achievement( ID_PREFIX_UPGRADE, AchievementRequiredProperty.UPGRADE_WEAPON_TO_LVL , 10 , 1, STR_ENGINEER, STR_UPGARDE_MAX_LVL,"9A91"),
            new Achievement( ID_PREFIX_UPGRADE, AchievementRequiredProperty.UPGRADE_WEAPON_TO_LVL , 10 , 1, STR_ENGINEER, STR_UPGARDE_MAX_LVL,"ak47"),
            
          
            
            new Achievement( ID_PREFIX_UPGRADE, AchievementRequiredProperty.UPGRADE_WEAPON_TO_LVL , 10 , 1, STR_ENGINEER, STR_UPGARDE_MAX_LVL,"R870"),
            new Achievement( ID_PREFIX_UPGRADE, AchievementRequiredProperty.UPGRADE_WEAPON_TO_LVL , 10 , 1, STR_ENGINEER, STR_UPGARDE_MAX_LVL,"Baretta92"),
            new Achievement( ID_PREFIX_UPGRADE, AchievementRequiredProperty.UPGRADE_WEAPON_TO_LVL , 10 , 1, STR_ENGINEER, STR_UPGARDE_MAX_LVL,"Katana"),
            new Achievement( ID_PREFIX_UPGRADE, AchievementRequiredProperty.UPGRADE_WEAPON_TO_LVL , 10 , 1, STR_ENGINEER, STR_UPGARDE_MAX_LVL,"Kabar"),
            new Achievement( ID_PREFIX_UPGRADE, AchievementRequiredProperty.UPGRADE_WEAPON_TO_LVL , 10 , 1, STR_ENGINEER, STR_UPGARDE_MAX_LVL,"BaseballBat"),
            
            //TOTAL 
            new Achievement(ID_PREFIX_TOTAL + "cash" , AchievementRequiredProperty.TOTAL_CASH_EARNED  , 3, 5,  250000,STR_CAPITALIST, STR_TOTAL_CASH),
            new Achievement(ID_PREFIX_TOTAL + "headshots" , AchievementRequiredProperty.TOTAL_HEADSHOTS  , 3, 4,  1000,STR_MARKSMAN , STR_TOTAL_HEADSHOTS),
            
            new Achievement(ID_PREFIX_TOTAL + "kills" , AchievementRequiredProperty.TOTAL_KILLS  , 3, 3,  2000 , STR_ERASER, STR_TOTAL_ERASER ),
            new Achievement(ID_PREFIX_TOTAL + "mission" , AchievementRequiredProperty.TOTAL_MISSIONS  , 3, 3,  50 , STR_SURVIVOR, STR_TOTAL_SURVIVOR )

        };

        /// <summary>
        /// The pool for daily challenges: two variants each for DAILY_KILL, DAILY_HEADSHOT and
        /// DAILY_CASH_EARN, all flagged isDaily. It is never handed out directly;
        /// GenerateNewDailyChallenges works on serialized copies of it.
        /// </summary>
        private readonly List<Achievement> PredefinedChallenges = new List<Achievement>()
        {
           //daily achievements ( challenges) 
           new Achievement( ID_PREFIX_DAILY + "kill" , AchievementRequiredProperty.DAILY_KILL , 
                                        1, 1 ,
                                        400 , TITL_DAILY_KILL  , STR_DAILY_KILL, isDaily : true),
            new Achievement(ID_PREFIX_DAILY + "kill_160" , AchievementRequiredProperty.DAILY_KILL, 
                                        2 , 1 ,
                                        800 , TITL_DAILY_KILL  , STR_DAILY_KILL , isDaily : true),
            
            new Achievement(ID_PREFIX_DAILY + "headshot" ,AchievementRequiredProperty.DAILY_HEADSHOT,
                                        1, 1 ,
                                        200 , TITL_DAILY_HEADSHOT, STR_DAILY_HEADSHOT, isDaily : true),
            new Achievement(ID_PREFIX_DAILY + "headshot_120" , AchievementRequiredProperty.DAILY_HEADSHOT , 
                                        2, 1 ,
                                        400 , TITL_DAILY_HEADSHOT, STR_DAILY_HEADSHOT , isDaily : true),
            
            new Achievement(ID_PREFIX_DAILY +"cash_30k" , AchievementRequiredProperty.DAILY_CASH_EARN    , 
                                        1, 1 ,
                                       30000  , TITL_DAILY_EARN_CASH  , STR_DAILY_EARN_CASH  ,isDaily : true),
            new Achievement(ID_PREFIX_DAILY +"cash_60k" , AchievementRequiredProperty.DAILY_CASH_EARN    , 
                                        2, 1 ,
                                        60000  , TITL_DAILY_EARN_CASH , STR_DAILY_EARN_CASH   , isDaily : true),
        };

        /// <summary>
        /// Replaced with a new list by OrderCompletedOnTop, so code that keeps an old reference
        /// won't see later reordering.
        /// </summary>
        public List<Achievement> CurrentList { private set; get; }
        /// <summary>
        /// Unlike CurrentList, this instance is reused: GenerateNewDailyChallenges clears and
        /// refills it in place.
        /// </summary>
        public List<Achievement> CurrentDailyChallenges {private set; get; } 
        
        /// <summary>
        /// Returns true once at least one full day has passed since the last generation; it only
        /// reports, and generating the new set is left to the caller.
        /// </summary>
        public  bool NeedToGenerateNewChallenges()
        {
           // TryParse resets the out value to DateTime.MinValue when parsing fails, so a missing
           // or unreadable date counts as very long ago and the method returns true.
           DateTime lastDate  = DateTime.MinValue;
            DateTime.TryParse(SaveManager.GetString("last_date_daily" ,string.Empty)
                , out lastDate);
            
            
            Debug.Log("NeedToGenerateNewChallenges: total days (test) passed " + (DateTime.Now - lastDate).Days);
            // Days counts whole 24-hour spans, not calendar dates: saved at 23:00 and checked at
            // 22:00 the next day, the gap is 23 hours, Days is 0, and the method returns false.
            if ((DateTime.Now - lastDate).Days >= 1)
            {
               Debug.Log("NeedToGenerateNewChallenges(): Need to generate new challneges");
                return true;
            }
            
            Debug.Log("NeedToGenerateNewChallenges(): Will NOT generate new challneges");
            return false;
        }
        
        /// <summary>
        /// The order matters: CurrentList is filled first, then GetAllChallenges may call
        /// GenerateNewDailyChallenges, which fills CurrentDailyChallenges itself while it is still
        /// null; the same list is then assigned again from the return value.
        /// </summary>
        public AchievementManager()
        {
           
            CurrentList = GetAllAchievements() ;
            CurrentDailyChallenges = GetAllChallenges() ;
        }
        
        /// <summary>
        /// Does not look at the stored date: a saved set is returned as it is, however old, and a
        /// new set is drawn only when "daily_chal" is empty or fails to deserialize.
        /// </summary>
        public List<Achievement> GetAllChallenges()
        {
            string challengesJson = SaveManager.GetString("daily_chal", null);
            List<Achievement> achLists = null ; 
            if (string.IsNullOrEmpty(challengesJson))
            {
                achLists = GenerateNewDailyChallenges();
            }
            else
            {
                achLists = SaveManager.Deserialize(challengesJson, typeof(List<Achievement>)) as List<Achievement>;
            }
            // A save that fails to deserialize gets a fresh set too.
            if (achLists == null)
            {
                achLists = GenerateNewDailyChallenges();
            }

            
            return achLists ; 
        }
        
        /// <summary>
        /// Draws up to three challenges with distinct required properties from a shuffled copy of
        /// PredefinedChallenges. It writes "last_date_daily" but not "daily_chal"; the set itself
        /// is stored only when SaveInstance runs.
        /// </summary>
        public List<Achievement> GenerateNewDailyChallenges()
        {
           
            // Clearing in place keeps the same list instance, so anything holding
            // CurrentDailyChallenges sees the new set.
            if ( CurrentDailyChallenges != null ) 
                CurrentDailyChallenges.Clear() ; 
            else
                CurrentDailyChallenges = new List<Achievement>();
            
            var duplicatePlace = new List<Achievement>();
            // Copies, so a later day's set never starts with the progress of an earlier one.
            duplicatePlace.AddRange(SaveManager.Deserialize(SaveManager.Serialize(PredefinedChallenges), typeof(List<Achievement>)) as List<Achievement>);
            
            // The shuffled order decides which variant of each property is chosen, since the first
            // one dequeued for a property wins.
            duplicatePlace.Shuffle();
            
          
            
            var queue = new Queue<Achievement>();
            for (int i = 0; i < duplicatePlace.Count; i++)
            {
                queue.Enqueue(duplicatePlace[i]);
            }

            // The pool has two entries for each of three properties, so every order yields exactly
            // one per property. Trace: kill_160, kill, headshot_120, cash_30k gives kill_160
            // added, kill rejected, then headshot_120 and cash_30k added; the loop stops after
            // four dequeues with two left over.
            int TotalChallenges = 3 ; 
            int attempts = 0 ; 
            // Each pass takes one challenge from the queue. A candidate is added only if no chosen
            // challenge has the same required property, so kinds never repeat. The loop stops
            // once TotalChallenges are chosen or the queue is empty.
            do{
                attempts++ ; 
                // The do-while dequeues before any test, so it needs a non-empty pool; Dequeue
                // throws on an empty queue, and the six predefined entries keep that from
                // happening.
                Achievement  chal = queue.Dequeue() ; 
                if (CurrentDailyChallenges.Find(el=> el.GetRequiredProperty() == chal.GetRequiredProperty()) == null)
                {
                     CurrentDailyChallenges.Add(chal) ;
                }
                else
                    Debug.Log("Will not add daily challenge with property " + chal.GetRequiredProperty() + ". Already exists");
             
                Debug.Log("GenerateNewDailyChallenges: cnt " + attempts); 
            } while (CurrentDailyChallenges.Count < TotalChallenges && queue.Count > 0);
            
            // The timestamp is written with the current culture's format, which is also what
            // NeedToGenerateNewChallenges parses with.
            SaveManager.SetString("last_date_daily" , System.DateTime.Now.ToString() );
            return CurrentDailyChallenges; 
            
        }
        
        /// <summary>
        /// Builds the working list from the "achivs" save, adds predefined goals that are missing
        /// by ID, refreshes descriptions from PredefinedList, and returns the result sorted by
        /// progress, highest first.
        /// </summary>
        public List<Achievement>  GetAllAchievements()
        {
            string achivz = SaveManager.GetString("achivs", null);
            List<Achievement> achivments = null ; 
            if (string.IsNullOrEmpty(achivz))
            {
                 // With no save, the working list is PredefinedList itself, so every entry below
                 // is a shared static object.
                 achivments = PredefinedList ; 
            }
            else
            {
              

               if (Debug.isDebugBuild)
            {
                Debug.Log("GetAllAchievements achivz: " + achivz);
            }
                achivments = SaveManager.Deserialize(achivz, typeof (List<Achievement>) ) as List<Achievement> ; 

                if (achivments == null)
                {
                    Debug.LogError("GetAllAchievements: failed to deserialize achievements from string: "+ achivz);
                    // A save that can't be read returns PredefinedList directly, skipping the
                    // merge, the description refresh and the sort.
                    achivments = PredefinedList;
                    return achivments ; 
                }

               
            }
            // Missing goals are added only when the save has fewer entries: a save of 47 gets its
            // absent IDs appended, while a save of 50 or more skips this step even if its IDs
            // differ from the catalogue.
            if (achivments.Count < PredefinedList.Count)
            {
                foreach (var entry in PredefinedList)
                {
                    Achievement   predefined = entry;
                    // predefined is copied to a local so the lambda captures this iteration's
                    // item.
                    if (achivments.Find(e => e.GetID() == predefined.GetID() ) == null)
                    {
                        // Appends the predefined object itself, not a copy, so it is shared with
                        // PredefinedList.
                        achivments.Add(predefined);
                    }
                }
            }
            
            // This is to address cases where the description would want to be changed/updated on a new version of the game, 
            //  but the user's previous saves explicitly need it to be updated
            
            // In this way, we keep the progress they have, but we can change the other attributes how we see fit. 
            foreach (var entry in PredefinedList)
            {
                Achievement   predefined = entry;
                // Only Description is copied across; a saved entry keeps every other field,
                // progress included.
                Achievement matching = achivments.Find(e => e.GetID() == predefined.GetID());
                
                if ( matching != null)
                {
                    matching.Description = predefined.Description ;
                }
            }
            // LINQ orderby is stable, so entries with equal progress keep their existing relative
            // order. Copying into a new List yields a fresh list that still holds the same
            // Achievement objects.
            var orderedResult = from it in achivments orderby it.GetCurrentProgress() descending select it;
            achivments = new List<Achievement>();
            
            achivments.AddRange( orderedResult);

            if (achivments == null || achivments.Count <= 0)
            {
                Debug.LogError("GetAllAchievements achivement list is null");
            }
            
            return achivments;
        }

        /// <summary>
        /// Puts the goals with rewards waiting on top, or, with none waiting, the most advanced
        /// goals.
        /// </summary>
        public void OrderCompletedOnTop()
        {
            if (this.CurrentList.Find(el => el.HasUncollectedRewards()) != null)
            {
                Debug.Log("Ordering achievements by uncollected rewards.") ;
                
                // true sorts before false in descending order, so every entry with uncollected
                // rewards rises to the top, and the stable sort keeps the earlier order within
                // each group.
                CurrentList = (from it in CurrentList orderby it.HasUncollectedRewards() descending select it).ToList();
            }
            else
            {
                Debug.Log("Ordering achievements by progress.");
                // Used only when no entry has rewards waiting, so this branch sorts purely by
                // progress, highest first.
                CurrentList = (from it in CurrentList orderby it.GetCurrentProgress() descending select it).ToList();
            }
        }

        public int GetUncollectedCount()
        {
            // Counts entries, not rewards: an entry with several uncollected rewards still adds
            // one.
            return CurrentList.FindAll(el => el.HasUncollectedRewards()).Count;
        }
        
        
        /// <summary>
        /// Writes to the same "achivs" key as SaveInstance, so whichever runs later overwrites the
        /// other; any list can be passed, not only CurrentList.
        /// </summary>
        public  static void SaveAchievements (List<Achievement> achivs)
        {
               SaveManager.SetString( "achivs", 
                   SaveManager.Serialize(achivs));
        }

        /// <summary>
        /// Serializes CurrentList in its current order, which is the order GetAllAchievements reads
        /// back before it re-sorts by progress.
        /// </summary>
        public void SaveInstance()
        {
            SaveManager.SetString( 
                "achivs", 
                   SaveManager.Serialize(CurrentList));
            
            // Drawing a set here also resets "last_date_daily" to now, so the next day count
            // starts from this save.
            if (CurrentDailyChallenges == null)
                GenerateNewDailyChallenges();
            
            SaveManager.SetString( "daily_chal", 
                SaveManager.Serialize(CurrentDailyChallenges));
        }


        /// <summary>
        /// Copies the text stored under "achivs" in the resources store into the regular "achivs"
        /// key before parsing it, so the saved text is replaced even when deserialization returns
        /// null; callers must allow for a null result.
        /// </summary>
        private static List<Achievement> LoadAchievementsFromResources()
        {
             
            List<Achievement> achivments = new List<Achievement>() ;

            string achivz = SaveManager.LoadData("achivs", SaveTo.RES) ; 
            
            SaveManager.SetString("achivs", achivz) ; 
            
           achivments = SaveManager.Deserialize(achivz, typeof (List<Achievement>) ) as List<Achievement>; 

            return achivments  ;

        }
        

        public void IncrementProgressDailyChallenge(AchievementRequiredProperty property , int amnt)
        {
            // Takes the first entry with the property; because generation allows one challenge per
            // property, this is the only possible match.
            Achievement target = CurrentDailyChallenges.Find(el => el.GetRequiredProperty() == property) ;
            
            // The daily flag check limits updates to entries built as daily challenges; a match
            // without the flag is left untouched.
            if (target != null && target.GetIsDailyChallenge())
            {
                // IndexOf finds the same object that Find returned, so the indexed write updates
                // that challenge in place.
                int ind =  CurrentDailyChallenges.IndexOf(target);
                CurrentDailyChallenges[ind].IncrementProgress(amnt);
            }
        }
        
        
        public void IncrementProgressDailyChallenge(AchievementRequiredProperty property , WeaponInfo wi)
        {
            // A null WeaponInfo is logged and ignored instead of being dereferenced below.
            if (wi == null )
            {
                Debug.LogWarning("AchievementManager: IncrementProgress() with WeaponInfo argument was called, but no WeaponInfo was passed!");
                return ;
            }
            
            // The non-short-circuit & evaluates both comparisons for every element; a challenge
            // matches only if both its property and its item ID equal the arguments, and it is
            // then advanced through the parameterless IncrementProgress.
            Achievement target = CurrentDailyChallenges.Find(el => (el.GetRequiredProperty() == property ) & ( el.GetRequiredItemID() == wi.ID ))  ;
            
            if (target != null && target.GetIsDailyChallenge())
            {
                int ind =  CurrentDailyChallenges.IndexOf(target);
                CurrentDailyChallenges[ind].IncrementProgress();
            }
        }
        
        /// <summary>
        /// Advances only the first entry in CurrentList with this property. That fits the four
        /// total goals, which have one entry each, but 17 entries share KILL_USING_WEAPON, and
        /// which of them comes first depends on the current sort; the weapon overloads below match
        /// by item as well.
        /// </summary>
        public void IncrementProgress(AchievementRequiredProperty property  , int amnt)
        {
          
            
            // With no entry for the property, Find returns null and the call has no effect.
            Achievement target = CurrentList.Find(el => el.GetRequiredProperty() == property) ; 
            
            if (target != null )
            {
                int ind = CurrentList.IndexOf(target);
                CurrentList[ind].IncrementProgress(amnt);
            }
        }
        
        /// <summary>
        /// Advances the single entry whose required item ID equals wi.ID, using the parameterless
        /// IncrementProgress; if no entry matches, nothing changes.
        /// </summary>
        public void IncrementProgress(AchievementRequiredProperty property  , WeaponInfo wi)
        {
            if (wi == null )
            {
                Debug.LogWarning("AchievementManager: IncrementProgress() with WeaponInfo argument was called, but no WeaponInfo was passed!");
                return ;
            }
            
            Achievement target = CurrentList.Find(el => (el.GetRequiredProperty() == property ) & ( el.GetRequiredItemID() == wi.ID ))  ;
            
            if (target != null )
            {
                int ind =  CurrentList.IndexOf(target);
                CurrentList[ind].IncrementProgress();
            }
        }
        
        
        /// <summary>
        /// Same matching as the overload above, but the step size is amnt instead of the
        /// parameterless default.
        /// </summary>
        public void IncrementProgress(AchievementRequiredProperty property  , WeaponInfo wi ,  int amnt)
        {
            if (wi == null )
            {
                Debug.LogWarning("AchievementManager: IncrementProgress() with WeaponInfo argument was called, but no WeaponInfo was passed!");
                return ;
            }
            
            Achievement target = CurrentList.Find(el => (el.GetRequiredProperty() == property ) & ( el.GetRequiredItemID() == wi.ID ))  ;
            
            if (target != null )
            {
                int ind =  CurrentList.IndexOf(target);
                CurrentList[ind].IncrementProgress(amnt);
            }
        }

    }

}
