// Stand-in for Dark Tonic's Master Audio: plays nothing, logs the sound group it was asked to play or stop.
using UnityEngine;

namespace DarkTonic.MasterAudio
{
    public class MasterAudio : MonoBehaviour
    {
        static MasterAudio instance;

        // The MasterAudio object in the scene, looked up on first use (and again once that one is destroyed).
        public static MasterAudio Instance
        {
            get
            {
                if (instance == null) instance = FindObjectOfType<MasterAudio>();
                return instance;
            }
        }

        public static void PlaySound(string sType, float volumePercentage) =>
            Debug.Log("MasterAudio: play " + sType);

        public static void PlaySound(string sType, float volumePercentage, float pitch) =>
            Debug.Log("MasterAudio: play " + sType);

        public static void PlaySound3DAtVector3(string sType, Vector3 sourcePosition, float volumePercentage) =>
            Debug.Log("MasterAudio: play " + sType + " at " + sourcePosition);

        public static void StopAllOfSound(string sType) =>
            Debug.Log("MasterAudio: stop " + sType);
    }
}
