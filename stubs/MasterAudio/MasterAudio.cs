// Stand-in for Dark Tonic's Master Audio: plays nothing, logs the sound group it was asked to play or stop, and says so
// when the listener is muted (AudioListener.volume 0: nothing would be heard).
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
            Debug.Log("MasterAudio: play " + sType + Muted);

        public static void PlaySound(string sType, float volumePercentage, float pitch) =>
            Debug.Log("MasterAudio: play " + sType + Muted);

        public static void PlaySound3DAtVector3(string sType, Vector3 sourcePosition, float volumePercentage) =>
            Debug.Log("MasterAudio: play " + sType + " at " + sourcePosition + Muted);

        static string Muted => AudioListener.volume <= 0f ? " (muted: listener volume 0)" : "";

        public static void StopAllOfSound(string sType) =>
            Debug.Log("MasterAudio: stop " + sType);
    }
}
