// Stand-in for Final IK's Poser (RootMotion.FinalIK): holds the pose root and weight, poses nothing.
using UnityEngine;

namespace RootMotion.FinalIK
{
    public class Poser : MonoBehaviour
    {
        public Transform poseRoot;
        public float weight;
    }
}
