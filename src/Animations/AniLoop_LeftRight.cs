using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace com.Veltavex.Animations {
    /// <summary>
    /// Slides horizontally back and forth within range units on either side of the start x.
    /// </summary>
    public class AniLoop_LeftRight : MonoBehaviour {
        private float left;
        private float right;
        public float range = 20f;
        public float PlaySpeed = 0.4f;
        float speed; 
        float origin;
        float ospeed;

        void Start() {
            left = gameObject.transform.localPosition.x - range;
            right = gameObject.transform.localPosition.x + range;
            // origin holds the left bound so that OnEnable can restore it after RightDelayAni
            // changes it.
            origin = left;
            speed = PlaySpeed;
            ospeed = PlaySpeed;
        }

        void OnEnable() {
            left = origin;
            speed = ospeed;
            // ospeed is 0 until Start saves it; after that it undoes a RightDelayAni cut short.
            if (ospeed != 0) PlaySpeed = ospeed;
        }

        void FixedUpdate() {
            // Steps are a fixed distance per physics tick and do not scale with time.
            if (gameObject.transform.localPosition.x <= left) speed = PlaySpeed * 1f;
            if (gameObject.transform.localPosition.x >= right) speed = PlaySpeed * -1f;
            gameObject.transform.localPosition = new Vector3(gameObject.transform.localPosition.x + speed,
                gameObject.transform.localPosition.y);
        }

        public void OnRightDelay() {
            StartCoroutine(RightDelayAni());
        }

        /// <summary>
        /// For half a second moves the left bound to the right one, so it heads right at 20 times
        /// the speed; the bounds and speed are then restored. A call within that half second keeps
        /// the values saved by the first.
        /// </summary>
        IEnumerator RightDelayAni() {
            if (left != right) {
                origin = left;
                ospeed = PlaySpeed;
                PlaySpeed *= 20f;
            }
            left = right;
            yield return new WaitForSeconds(.5f);
            left = origin;
            PlaySpeed = ospeed;
        }
    }
}
