/*
 * Scene references for the pause panel: sound, music, tilt, touch, home, restart and resume
 * buttons, tilt and touch check marks, and on and off objects for sound and music.
 */
using UnityEngine;

namespace Assets.Code.Screens.Bindings
{
    public class AdvancedPausePanelBinding : MonoBehaviour
    {
        public GameObject sound;
        public GameObject music;
        public GameObject tilt;
        public GameObject touch;
        public GameObject home;
        public GameObject restart;
        public GameObject resume;
        public GameObject tiltCheck;
        public GameObject touchCheck;
        public GameObject soundOn;
        public GameObject soundOff;
        public GameObject musicOn;
        public GameObject musicOff;
    }
}
