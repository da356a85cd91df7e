using System.Collections.Generic;
using System.Linq;
using UnityEngine;

/// <summary>
/// The Resources assets the scripts load, as blank placeholders: prefabs hold only the components
/// the code reads.
/// </summary>
public static class Assets
{
    /// <summary>
    /// Magazine sizes of the firearms (WeaponInfo has none; plain values of the real guns).
    /// </summary>
    static readonly Dictionary<string, int> CLIPS = new Dictionary<string, int>
    {
        { "Baretta92", 15 }, { "AS_VAL", 20 }, { "Jackhammer", 10 }, { "USPMatch", 12 }, { "ak47", 30 },
        { "PKM", 100 }, { "DesertEagleGold", 7 }, { "G3SG1", 20 }, { "M4", 30 }, { "KS23", 4 },
        { "R870", 6 }, { "Mossberg500", 6 }, { "UZI9MM", 32 }, { "PPSH", 71 }, { "9A91", 20 },
    };

    /// <summary>
    /// Reach of a melee weapon in metres (a zombie attacks from 1.5 m).
    /// </summary>
    const float MELEE_RANGE = 2.5f;

    public static void Register()
    {
        using (EngineHost.BuildAssets())
        {
            // GameManager.Zombies names the prefabs under Resources/ZombieAnimated.
            Zombie(GameManager.SCARFLETT, ZombieType.WOMAN_SCRAFLETT);
            Zombie(GameManager.DOCTOR, ZombieType.DOCTOR);
            Zombie(GameManager.ZBIGNIEW, ZombieType.ZBIGNIEW);
            Zombie(GameManager.BURN_VICTIM, ZombieType.BURN_VICTIM);
            Zombie(GameManager.MECHANIC, ZombieType.MECHANIC);

            // PlayerManager loads each equipped weapon by its ID; damage and ammo come from the
            // inventory, the rest from the prefab.
            foreach (WeaponInfo info in PredefinedWeapons.INVENTORY.OfType<WeaponInfo>())
            {
                WeaponBehavior weapon = Kit.Obj<WeaponBehavior>(info.ID);
                weapon.fireRate = info.FireRate;
                weapon.reloadTime = info.ReloadTime;
                weapon.meleeActive = info.IsMelee;
                weapon.range = info.IsMelee ? MELEE_RANGE : weapon.range;
                weapon.bulletsPerClip = info.IsMelee ? 0 : CLIPS[info.ID];
                EngineHost.RegisterResource(info.ID, weapon.gameObject);
            }
        }

        // The mission pictures (LevelManager.ICON_NAMES).
        foreach (string texture in new[] { "city_1_day", "Hospital_2", "Bunker_1" })
        {
            EngineHost.RegisterResource(texture, new Texture2D(256, 256) { name = texture });
        }
    }

    /// <summary>
    /// The root drives the zombie (Animator states "Run", then "Attack" whose AnimEventSystem reports
    /// the hit frames); its bones take the hits (BodyDamage) and make the ragdoll (BodyParts).
    /// </summary>
    static void Zombie(string name, ZombieType type)
    {
        GameObject root = Kit.Obj(name);
        AIZombie ai = root.AddComponent<AIZombie>();
        root.AddComponent<AICharacterControl>();
        root.AddComponent<NavMeshAgent>();
        root.AddComponent<SliceHandler>();

        Animator animator = root.AddComponent<Animator>();
        animator.AddState("Run", 1f);
        AnimEventSystem attack = ScriptableObject.CreateInstance<AnimEventSystem>();
        attack.IsAttackAnimation = true;
        animator.AddState("Attack", 1f, attack);

        BodyParts body = root.AddComponent<BodyParts>();
        body.ZombieType = type;
        body.Head = Bone("Head", root, ai, 0f, 0.7f);
        body.Spine = Bone("Spine", root, ai, 0f, 0.2f);
        body.LeftHand = Bone("LeftHand", root, ai, -0.4f, 0.1f);
        body.RightHand = Bone("RightHand", root, ai, 0.4f, 0.1f);
        body.Rigidbodies = new[] { body.Head, body.Spine, body.LeftHand, body.RightHand }.Select(t => t.GetComponent<Rigidbody>()).ToArray();

        Kit.Obj<SkinnedMeshRenderer>("Body", root).gameObject.AddComponent<DissolveBody>();
        EngineHost.RegisterResource("ZombieAnimated/" + name, root);
    }

    static Transform Bone(string name, GameObject root, AIZombie parent, float x, float y)
    {
        GameObject bone = Kit.Obj(name, root);
        bone.transform.localPosition = new Vector3(x, y, 0f);
        bone.AddComponent<CapsuleCollider>();
        bone.AddComponent<Rigidbody>();
        bone.AddComponent<BodyDamage>().Parent = parent;
        return bone.transform;
    }
}
