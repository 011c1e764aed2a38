/*
 * Blinks an Image by turning its enabled flag off and then on, time times, waiting wait seconds
 * after each toggle. It starts at Start and removes the script when done.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace com.Veltavex.Animations {
    public class Ani_Flash : MonoBehaviour {
        Image image; // Get Component by Unity API
        int time = 10; // 閃爍10次
        float wait = .05f; // 等時間

        void Start() {
            image = GetComponent<Image>();
            StartCoroutine(FlashAni());
        }

        /// <summary>
        /// The loop reads both fields on every pass, so a call after Start still changes the blinks
        /// still to come.
        /// </summary>
        public void SetStyle(int time, float wait) {
            this.time = time;
            this.wait = wait;
        }

        IEnumerator FlashAni() {
            for (int i = 0; i < time; i++) {
                image.enabled = false; // Turn off
                yield return new WaitForSeconds(wait); // waiting
                image.enabled = true; // Turn on
                yield return new WaitForSeconds(wait); // waiting
            }
            Destroy(this); // Remove code
        }
    }
}
