/*
 * Draws editor markers for scene objects during Unity's OnDrawGizmos pass. Each object picks its
 * marker from its GizmoTyp value. Area separators draw a translucent red box and also resize the
 * object's BoxCollider to match. Every other kind draws an icon file by name; Unity's DrawIcon
 * looks these up in the project's Gizmos folder.
 */
using UnityEngine;

/// <summary>
/// Draws debug colors in editor mode to indicate spawn points, etc. This script is for editor only - don't use it in final build ;).
/// </summary>
public class GizmosRender : MonoBehaviour
{
    public enum GizmoType
    {
        ENEMY_SPAWN_POINT,
        AREA_SEPARATOR,
        PLAYER_SPAWN_POINT,
        BARREL,
        WAYPOINT,
        AI_TARGET_WAYPOINT,
        LOOK_AT
    }

    // Gizmo type indicator
    public GizmoType GizmoTyp;
    //Area to resize - this stands ONLY for AREA_SEPARATOR
    public float AreaSize;
    /// <summary>
    /// Draw editor colors
    /// </summary>
    void OnDrawGizmos()
    {
        // Gizmos.color is only used by DrawCube here, so the color set in the icon branches has no
        // visible effect on their icons.
        switch (GizmoTyp)
        {
            case GizmoType.AREA_SEPARATOR:
                Gizmos.color = new Color(1, 0, 0, .5f);
                // A non-positive AreaSize falls back to a 30-unit width. Height 5 and depth 2 are
                // fixed in both branches.
                if(AreaSize > 0)
                {
                    Gizmos.DrawCube(transform.position, new Vector3(AreaSize, 5, 2));
                    // Writing the collider size here makes the trigger volume follow AreaSize
                    // whenever the Scene view redraws. This requires a BoxCollider on the same
                    // object.
                    gameObject.GetComponent<BoxCollider>().size = new Vector3(AreaSize, 5, 2);
                }
                else
                {
                    Gizmos.DrawCube(transform.position, new Vector3(30, 5, 2));
                    gameObject.GetComponent<BoxCollider>().size = new Vector3(30, 5, 2);
                }    
                break;
            case GizmoType.ENEMY_SPAWN_POINT:
                Gizmos.color = new Color(1, 0, 0, .5f);
                Gizmos.DrawIcon(transform.position, "!_red.png", true);
                break;
            case GizmoType.BARREL:
                Gizmos.color = new Color(1, 0, 0, .5f);
                Gizmos.DrawIcon(transform.position, "barrel.jpg", true);
                break;
            case GizmoType.PLAYER_SPAWN_POINT:
                Gizmos.color = new Color(1, 0, 0, .5f);
                Gizmos.DrawIcon(transform.position, "aim_icon.png", true);
                break;
            case GizmoType.WAYPOINT:
                Gizmos.color = new Color(1, 0, 0, .5f);
                Gizmos.DrawIcon(transform.position, "star_gold.png", true);
                break;
            // AI target waypoints reuse the waypoint star, and LOOK_AT reuses the player spawn's
            // aim icon, so each pair looks the same in the Scene view.
            case GizmoType.AI_TARGET_WAYPOINT:
                Gizmos.DrawIcon(transform.position, "star_gold.png", true);
                break;
            case GizmoType.LOOK_AT:
                Gizmos.DrawIcon(transform.position, "aim_icon.png", true);
                break;
        }
    }
}
