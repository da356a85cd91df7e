// Stand-in of NGUI HUD Text (HUDText, UIFollowTarget) for this project: keeps the texts added until they would have faded out.
using System.Collections.Generic;
using UnityEngine;

public class HUDText : MonoBehaviour
{
    public sealed class Entry
    {
        public string text { get; }
        public Color color { get; }
        public float time { get; }          // Time.unscaledTime when added
        public float stayDuration { get; }

        public Entry(string text, Color color, float time, float stayDuration)
        {
            this.text = text; this.color = color; this.time = time; this.stayDuration = stayDuration;
        }
    }

    // Seconds an entry rises and fades after its stay; an entry with a negative stay, as the cash pickup's -1.2, still
    // shows for 1.8 s.
    public const float FadeTime = 3f;

    [SerializeField] int textSize = 20;
    readonly List<Entry> shown = new List<Entry>();

    public int fontSize { get => textSize; set => textSize = value; }

    // Shown entries, oldest first.
    public IReadOnlyList<Entry> entries => shown;

    public void Add(object obj, Color c, float stayDuration)
    {
        shown.Add(new Entry(obj != null ? obj.ToString() : "", c, Time.unscaledTime, stayDuration));
    }

    void Update()
    {
        float now = Time.unscaledTime;
        shown.RemoveAll(e => now - e.time >= e.stayDuration + FadeTime);
    }
}

// Places a HUD widget over a world object; nothing is drawn here, so it only keeps its target.
public class UIFollowTarget : MonoBehaviour
{
    public Transform target;
}
