// Stand-in for the ragdoll kit's clsurgent component: the game only looks it up, so it holds nothing.
#pragma warning disable CS8981 // the kit names the type in lower case
using UnityEngine;

public class clsurgent : MonoBehaviour
{
}
