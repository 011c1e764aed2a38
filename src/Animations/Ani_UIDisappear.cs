/*
 * Waits Delay seconds after Awake, then fades the Image's alpha from 1 to 0 over about Second
 * seconds of fixed steps. It then destroys the whole GameObject.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace com.Veltavex.Animations {
    public class Ani_UIDisappear : MonoBehaviour {
        Image image;
        public float Delay;
        public float Second;

        void Awake() {
            image = GetComponent<Image>();
            StartCoroutine(DisAnimation());
        }

        IEnumerator DisAnimation() {
            yield return new WaitForSeconds(Delay);
            float time = 0f;
            // A Second of zero makes the step infinite, so after one tick at full alpha the object
            // is destroyed.
            float timeStep = Time.fixedDeltaTime / Second;
            while (time < 1f) {
                image.color = new Color(image.color.r, image.color.g, image.color.b, Mathf.Lerp(1f, 0f, time));
                time += timeStep;
                yield return new WaitForFixedUpdate();
            }
            Destroy(gameObject);
        }
    }
}
