/*
 * Stores serializable reward records. A Reward bundles XP, cash, gold, a single item id and a list
 * of item ids, and a LevelReachedReward pairs a level number with one Reward. All fields are
 * private and marked DataMember, so a data contract serializer writes and restores them, and the
 * getters give read-only access. Each constructor fills only its own subset of fields, and the
 * rest stay at 0, null or false.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;

[DataContract(Namespace = "http://gamestudio.example/2015/02/deadcombat")]
public class LevelReachedReward
{

    [DataMember]
    private int _lvl;
    [DataMember]
    private Reward _reward;

    public LevelReachedReward()
    {

    }

    public LevelReachedReward(int lvl, Reward reward)
    {

        _lvl = lvl;
        _reward = reward;
    }

    public int GetLVL()
    {
        return _lvl;
    }

    public Reward GetReward()
    {
        return _reward;
    }
}

[KnownType(typeof(List<string>))]
[DataContract(Namespace = "http://gamestudio.example/2015/02/deadcombat")]
public class Reward
{

    [DataMember]
    private int _xp;
    [DataMember]
    private int _cash;
    [DataMember]
    private int _gold;


    [DataMember]
    private string _item_id;

    //list of weapons etc
    [DataMember]
    private List<string> _items;

    //only if item reward, to know if it was already reported
    [DataMember]
    private bool _isUnlockingItem;


    public Reward()
    {

    }

    public Reward(int xp, int cash, int gold)
    {

        _xp = xp;
        _cash = cash;
        _gold = gold;


    }

    /// <summary>
    /// Takes cash before gold and leaves XP at 0, so Reward(500, 2) means 500 cash, 2 gold and no
    /// XP.
    /// </summary>
    public Reward(int cash, int gold)
    {
        _gold = gold;
        _cash = cash;
    }

    public Reward(string itemid)
    {
        _item_id = itemid;
    }

    public Reward(int xp, int cash, int gold, string itemid)
    {

        _xp = xp;
        _cash = cash;
        _gold = gold;
        _item_id = itemid;
    }

    public Reward(List<string> items)
    {

        _items = items;
    }

    public Reward(int xp, int cash, int gold, List<string> items)
    {
        _xp = xp;
        _cash = cash;
        _gold = gold;
        _items = items;
    }

    public int GetXP()
    {
        return _xp;
    }

    public int GetCash()
    {

        return _cash;
    }

    public int GetGold()
    {
        return _gold;
    }

    public string GetItemID()
    {
        return _item_id;
    }

    public List<string> GetItems()
    {
        return _items;
    }
}
