/*
 * Tweens the full color of an Image or a Material from Origin to Target over Second seconds, after
 * a delay counted in real time, then removes itself. Both Play overloads pass their target as an
 * object to PlayAnimation. PlayAnimation stores it according to its type, sets the start color at
 * once and starts the coroutine.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace com.Veltavex.Animations {
    public class Play_Color : MonoBehaviour {
        private float delay;
        private float time;
        private float timeSecond = 3f;
        private float timeStep;
        private Color originColor;
        private Color targetColor;
        private Image image;
        private Material material;

        public void Play(Image type, Color Origin, Color Target, float Second, float Delay = 0f) {
            PlayAnimation(type, Origin, Target, Second, Delay);
        }

        public void Play(Material type, Color Origin, Color Target, float Second, float Delay = 0f) {
            PlayAnimation(type, Origin, Target, Second, Delay);
        }

        private void PlayAnimation(object type, Color Origin, Color Target, float Second, float Delay = 0f) {
            if (type is Image) {
                image = (Image)type;
            } else if (type is Material) {
                material = (Material)type;
            } else {
                // A GameObject argument is searched for an Image first, then for a Renderer, whose
                // material property gives that renderer its own material instance. With neither,
                // it logs and starts nothing.
                GameObject g = (GameObject)type;
                if (g.GetComponent<Image>() != null) {
                    image = g.GetComponent<Image>();
                } else if (g.GetComponent<Renderer>() != null) {
                    material = g.GetComponent<Renderer>().material;
                } else {
                    Debug.Log("Error");
                    return;
                }
            }
            time = 0f;
            delay = Delay;
            originColor = Origin;
            // The coroutine prefers the Image: when both fields are set, as after calls with each
            // kind of target, both get the start color but only the Image is animated.
            if (image != null) {
                image.color = originColor;
            }
            if (material != null) {
                material.color = originColor;
            }
            targetColor = Target;
            timeSecond = Second;
            // At 0.02 s and a Second of 2, time grows by 0.01 per tick, so the fade lasts about
            // 100 ticks; the final assignment after the loop sets the exact target color.
            timeStep = Time.fixedDeltaTime / timeSecond;
            StartCoroutine(AlphaAnimation());
        }

        IEnumerator AlphaAnimation() {
            yield return new WaitForSecondsRealtime(delay);
            if (image != null) {
                while (time <= 1f) {
                    image.color = Color.Lerp(originColor, targetColor, time);
                    time += timeStep;
                    yield return new WaitForFixedUpdate();
                }
                image.color = targetColor;
            } else if (material != null) {
                while (time <= 1f) {
                    material.color = Color.Lerp(originColor, targetColor, time);
                    time += timeStep;
                    yield return new WaitForFixedUpdate();
                }
                material.color = targetColor;
            }
            Destroy(this);
        }
    }
}
