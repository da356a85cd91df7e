/*
 * Tracks one tiered achievement or daily challenge. Progress counts up toward a required value,
 * and completing a tier sets that tier's flag and queues its gold reward, which is paid out later
 * oldest first. The constructors with arguments hand off to Init, which builds the tier map,
 * starts at tier 1 and, when an item ID is given, folds the item into the ID and title. Advancing
 * a tier multiplies both the reward and the required value by the new tier number, and progress is
 * never reset between tiers.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using System.Runtime.Serialization.Json;

namespace Achievements {
    /// <summary>
    /// Every field is a DataMember, including the private ones, so the tier map, reward queue and
    /// progress all survive a DataContract round trip.
    /// </summary>
    [DataContract(Namespace = "http://gamestudio.example/2015/02/deadcombat")]
    public class Achievement{
        [DataMember]
        private string _id;
        [DataMember]
        public string Title{get;set;}
        [DataMember]
        public string Description{get;set;}
        [DataMember]
        private AchievementRequiredProperty _achievementType;
        [DataMember]
        private int _rewardGold;
        [DataMember]
        private int _rewardCash;
        [DataMember]
        private int _currentTier;
        [DataMember]
        private int _totalTiers;
        [DataMember]
        private volatile int _currentProgressValue;
        /// <summary>
        /// Threshold for the current tier; it is scaled up each time the tier advances.
        /// </summary>
        [DataMember]
        private int _requiredValue;
        [DataMember]
        private string _itemID;
        /// <summary>
        /// Gold amounts earned but not yet collected, oldest first.
        /// </summary>
        [DataMember]
        private List<int> _rewardQueue;
        /// <summary>
        /// Completion flag per tier, keyed 1 through the tier count.
        /// </summary>
        [DataMember]
        private Dictionary<int, bool> _tiersCompleted;
        [DataMember]
        private bool _isDailyChallenge;
     
        public Achievement() { }

        public Achievement(string id, AchievementRequiredProperty achievProp, int reward, int tiers, int reqValue, string title, string desc) {
            this.Init(id, achievProp, reward, tiers, reqValue, title, desc, string.Empty, false);
        }

        public Achievement(string id, AchievementRequiredProperty achievProp, int reward, int tiers, int reqValue, string title, string desc, bool isDaily) {
            this.Init(id, achievProp, reward, tiers, reqValue, title, desc, string.Empty, isDaily);
        }

        public Achievement(string id, AchievementRequiredProperty achievProp, int reward, int tiers, int reqValue, string title, string desc, string itemID) {
            this.Init(id, achievProp, reward, tiers, reqValue, title, desc, itemID, false);
        }

        /// <summary>
        /// The required value comes from the weapon's upgrade rank, looked up through
        /// PredefinedWeapons. For any other property this only logs an error and skips Init, so
        /// every field keeps its default and the tier map and reward queue stay null.
        /// </summary>
        public Achievement(string id, AchievementRequiredProperty achievProp, int reward, int tiers, string title, string desc, string itemID) {
            if (achievProp == AchievementRequiredProperty.UPGRADE_WEAPON_TO_LVL) {
                this.Init(id, achievProp, reward, tiers, PredefinedWeapons.GetUpgradeRankByID(itemID), title, desc, itemID, false);
            }
            else {
                Debug.LogError("Achievement constructor: No required value specifed for upgrade property.");
            }
        }
        
        public Achievement(string id, AchievementRequiredProperty achievProp, int reward, int tiers, int reqValue, string title, string desc, string itemID, bool isDailyChallenge) {
            this.Init(id, achievProp, reward, tiers, reqValue, title, desc, itemID, isDailyChallenge);
        }

        public string GetID() {
            return _id;
        }

        /// <summary>
        /// Shows the oldest uncollected reward when one is waiting, otherwise the gold the current
        /// tier would pay.
        /// </summary>
        public int GetRewardGold() {
            if(_rewardQueue != null) {
                if (_rewardQueue.Count > 0) {
                    return _rewardQueue[0];
                }
            }
            return _rewardGold;
        }

        public int GetTotalTiers() {
            return _totalTiers;
        }

        public int GetCurrentTier() {
            return _currentTier;
        }

        public bool GetIsDailyChallenge() {
            return _isDailyChallenge;
        }

        /// <summary>
        /// Queues the outgoing tier's reward before scaling. Example: reward 100 and required 10 at
        /// tier 1 become queued 100, tier 2, reward 200, required 20. The next step queues 200 and
        /// gives tier 3, reward 600, required 60. At the last tier it does nothing.
        /// </summary>
        public void IncrementCurrentTier() {
            if (_currentTier < _totalTiers) {
                if(_rewardQueue == null) {
                    _rewardQueue = new List<int>();
                }
                _rewardQueue.Add(_rewardGold);
                _currentTier++;
                _rewardGold *= _currentTier;
                _requiredValue *= _currentTier;
            }
        }

        public int GetCurrentProgress() {
            return _currentProgressValue;
        }

        public void IncrementProgress(int amount) {
            // Once every flag is true this returns at once; with zero tiers the map is empty, so
            // that holds from the start.
            if (IsAllTiersCompleted()) {
                return;
            }
            // Reaching the threshold doesn't finish the tier here. A later call finds progress at
            // or above it, then marks the tier and queues its reward without adding the amount.
            if (_currentProgressValue < _requiredValue) {
                _currentProgressValue += amount;
            } else if(_currentProgressValue >= _requiredValue) {
                // Non-last tier of a multi-tier achievement: IncrementCurrentTier queues the
                // reward and raises the threshold, while progress carries over.
                if (_totalTiers > 1 & _currentTier < _totalTiers) {
                    _tiersCompleted[_currentTier] = true;
                    IncrementCurrentTier();
                } else if (_totalTiers > 1 & _currentTier >= _totalTiers) {
                    _tiersCompleted[_currentTier] = true;
                    if(_rewardQueue == null) {
                        _rewardQueue = new List<int>();
                    }
                    _rewardQueue.Add(_rewardGold);
                } else if (_totalTiers <= 1) {
                    _tiersCompleted[_currentTier] = true;

                    if (_rewardQueue == null) {
                        _rewardQueue = new List<int>();
                    }
                    _rewardQueue.Add(_rewardGold);
                }
            }
        }

        public void IncrementProgress() {
            IncrementProgress(1);
        }

        public int GetRequiredValue() {
            return _requiredValue;
        }

        public bool IsCurrentTierCompleted() {
            // The dictionary indexer throws KeyNotFoundException when the current tier has no
            // entry, as with zero tiers.
            if (_tiersCompleted[_currentTier]) {
                Debug.Log("Is current tier completed: " + _tiersCompleted[_currentTier]);
            }
            return _tiersCompleted[_currentTier];
        }

        public bool IsTierCompleted(int tier) {
            if (_tiersCompleted[tier]) {
                Debug.Log("Is tier " + tier + " completed: " + _tiersCompleted[tier]);
            }
            return _tiersCompleted[tier];
        }

        /// <summary>
        /// Returns true on an empty map.
        /// </summary>
        public bool IsAllTiersCompleted() {
            bool allCompleted = true;
            foreach(KeyValuePair<int, bool> kvp in _tiersCompleted) {
                if (kvp.Value != true) {
                    allCompleted = false;
                    break;
                }
            }

            return allCompleted;
        }

        public bool HasUncollectedRewards() {
            if(_rewardQueue != null) {
                if(_rewardQueue.Count > 0) {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Pays rewards first-in first-out; -1 means nothing was waiting.
        /// </summary>
        public int CollectCurrentReward() {
            if(_rewardQueue != null) {
                if(_rewardQueue.Count > 0) {
                    int result = _rewardQueue[0];
                    _rewardQueue.RemoveAt(0);
                    return result;
                }
            }
            return -1;
        }

        public AchievementRequiredProperty GetRequiredProperty() {
            return _achievementType;
        }

        public string GetRequiredItemID() {
            return _itemID;
        }

        /// <summary>
        /// Replaces any existing map and queue, so the achievement starts with no tiers done and
        /// nothing owed.
        /// </summary>
        private void InitTierDict(int tier) {
            _tiersCompleted = new Dictionary<int, bool>();
            for (int i = 1; i <= tier; i++) {
                _tiersCompleted.Add(i, false);
            }
            _rewardQueue = new List<int>();
        }

        private void Init(string id, AchievementRequiredProperty achievProp, int reward, int tiers, int reqValue, string title, string desc, string itemID, bool isDailyChallenge) {
            InitTierDict(tiers);
            _rewardGold = reward;
            _totalTiers = tiers;
            _currentTier = 1;
            _requiredValue = reqValue;
            _achievementType = achievProp;

            // Example: id "kill_" with item "AK" gives the ID "kill_ak" and a title that starts
            // with that item's Name in upper case.
            if(!string.IsNullOrEmpty(itemID)) {
                string weaponName = PredefinedWeapons.INVENTORY.Find((BaseItem el) => el.ID == itemID).Name;
                _id = id + itemID.ToLower();
                Title = weaponName.ToUpperInvariant() + title;
            } else {
                _id = id;
                Title = title;
            }
                Description = desc;
                _itemID = itemID;
                _isDailyChallenge = isDailyChallenge;
        }
    }
}
