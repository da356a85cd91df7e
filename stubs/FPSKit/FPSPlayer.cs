// Stand-in for the FPSPlayer of this project's modified first-person kit (Realistic FPS Prefab): hit points, damage,
// healing and death, and the game's hooks SetCurrentHealthLabel, Die and GameManager.PauseDeath (sent by message name).
using UnityEngine;

public class FPSPlayer : MonoBehaviour
{
    public float maximumHitPoints = 100f;

    float hp = 100f;
    float reportedHitPoints = float.NaN;
    bool dead;
    InputControl inputComponent;

    // The game sets it to revive the player (PlayerManager.Reset); Update reports the change and revives.
    public float hitPoints
    {
        get => hp;
        set => hp = value;
    }

    public InputControl InputComponent
    {
        get
        {
            if (!inputComponent) inputComponent = GetComponent<InputControl>() ?? FindObjectOfType<InputControl>();
            return inputComponent;
        }
    }

    void Start()
    {
        SendHealthLabel();
    }

    void Update()
    {
        CheckHitPoints();
    }

    public void ApplyDamage(float damage)
    {
        if (dead) return;
        hp -= damage;
        CheckHitPoints();
    }

    public void HealPlayer(float amount)
    {
        if (dead) return;
        hp = Mathf.Min(hp + amount, maximumHitPoints);
        CheckHitPoints();
    }

    // The crosshair is not drawn here.
    public void SetCrosshairActive(bool active)
    {
    }

    // Reports a change of hit points to the health label, then dies at <= 0 (once per life) or revives at > 0.
    void CheckHitPoints()
    {
        if (hp != reportedHitPoints) SendHealthLabel();
        if (!dead && hp <= 0f) KillPlayer();
        else if (dead && hp > 0f) dead = false;
    }

    void SendHealthLabel()
    {
        reportedHitPoints = hp;
        gameObject.SendMessage("SetCurrentHealthLabel", hp, SendMessageOptions.DontRequireReceiver);
    }

    // Not named Die: the "Die" message it sends to its own object would reach it too.
    void KillPlayer()
    {
        dead = true;
        Debug.Log("FPSPlayer: player died");
        gameObject.SendMessage("Die", SendMessageOptions.DontRequireReceiver);
        foreach (var m in FindObjectsOfType<MonoBehaviour>())
        {
            if (m.GetType().Name == "GameManager" && m.isActiveAndEnabled)
            {
                m.gameObject.SendMessage("PauseDeath", SendMessageOptions.DontRequireReceiver);
                break;
            }
        }
    }
}
