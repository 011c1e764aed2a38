/*
 * Tweens only the alpha of an Image, a Material or a SpriteRenderer from Origin to Target over
 * Second seconds, after a Delay counted in real time. It then runs an optional callback,
 * optionally deactivates the object, and removes itself. Each Play overload stores its target in
 * the matching field and goes through PlayAnimation. PlayAnimation records the settings, sets the
 * start alpha at once and starts the coroutine, and the UseType it records picks which target the
 * coroutine writes.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace com.Veltavex.Animations {
    public class Play_Alpha : MonoBehaviour {
        private float delay;
        private float time;
        private float timeSecond = 3f;
        private float timeStep;
        private float originAlpha;
        private float targetAlpha;
        private bool setActive;
        private UseType usetype;
        private Image image;
        private Material material;
        private SpriteRenderer SR;
        /// <summary>
        /// The callback runs once the fade ends, before any deactivation and before the script
        /// removes itself.
        /// </summary>
        System.Action act;

        public enum UseType : byte {
            Image, Material, SpriteRenderer
        }

        public void Play(SpriteRenderer type, float Origin, float Target, float Second, float Delay = 0f, System.Action Act = null) {
            SR = type;
            PlayAnimation(UseType.SpriteRenderer, Origin, Target, Second, Delay, false, Act);
        }
        /// <summary>
        /// This is the only overload that takes SetActive; it passes no callback, and the other
        /// overloads never deactivate the object.
        /// </summary>
        public void Play(Image type, float Origin, float Target, float Second, float Delay = 0f, bool SetActive = false) {
            image = type;
            PlayAnimation(UseType.Image, Origin, Target, Second, Delay, SetActive, null);
        }
        public void Play(Image type, float Origin, float Target, float Second, float Delay = 0f, System.Action Act = null) {
            image = type;
            PlayAnimation(UseType.Image, Origin, Target, Second, Delay, false, Act);
        }
        public void Play(Material type, float Origin, float Target, float Second, float Delay = 0f, System.Action Act = null) {
            material = type;
            PlayAnimation(UseType.Material, Origin, Target, Second, Delay, false, Act);
        }
        private void PlayAnimation(UseType type, float Origin, float Target, float Second, float Delay, bool SetActive, System.Action Act) {
            act = Act;
            usetype = type;
            time = 0f;
            delay = Delay;
            setActive = SetActive;
            originAlpha = Origin;
            switch (usetype) {
                case UseType.Image:
                    // Setting the start alpha here shows it right away, even during the delay;
                    // red, green and blue are kept as they are.
                    image.color = new Color(image.color.r, image.color.g, image.color.b, originAlpha);
                    break;
                case UseType.Material:
                    material.color = new Color(material.color.r, material.color.g, material.color.b, originAlpha);
                    break;
                case UseType.SpriteRenderer:
                    SR.color = new Color(SR.color.r, SR.color.g, SR.color.b, originAlpha);
                    break;
            }
            targetAlpha = Target;
            timeSecond = Second;
            // Each tick adds one fixed step's share of Second: at 0.02 s and a Second of 0.5, time
            // rises by 0.04 per tick, so the fade lasts about 25 ticks.
            timeStep = Time.fixedDeltaTime / timeSecond;
            StartCoroutine(AlphaAnimation());
        }

        IEnumerator AlphaAnimation() {
            // The delay counts real time, so Time.timeScale neither stretches nor shortens it.
            yield return new WaitForSecondsRealtime(delay);
            switch (usetype) {
                case UseType.Image:
                    // The last value written in the loop can fall short of 1 by less than one
                    // step, so the assignment after the loop sets the exact target alpha.
                    while (time <= 1f) {
                        image.color = new Color(image.color.r, image.color.g, image.color.b, Mathf.Lerp(originAlpha, targetAlpha, time));
                        time += timeStep;
                        yield return new WaitForFixedUpdate();
                    }
                    image.color = new Color(image.color.r, image.color.g, image.color.b, targetAlpha);
                    break;
                case UseType.Material:
                    while (time <= 1f) {
                        material.color = new Color(material.color.r, material.color.g, material.color.b, Mathf.Lerp(originAlpha, targetAlpha, time));
                        time += timeStep;
                        yield return new WaitForFixedUpdate();
                    }
                    material.color = new Color(material.color.r, material.color.g, material.color.b, targetAlpha);
                    break;
                case UseType.SpriteRenderer:
                    while (time <= 1f) {
                        SR.color = new Color(SR.color.r, SR.color.g, SR.color.b, Mathf.Lerp(originAlpha, targetAlpha, time));
                        time += timeStep;
                        yield return new WaitForFixedUpdate();
                    }
                    SR.color = new Color(SR.color.r, SR.color.g, SR.color.b, targetAlpha);
                    break;
            }
            // The callback runs before the object is hidden, so it still sees the object active.
            if (act != null) act();
            if (setActive) gameObject.SetActive(false);
            Destroy(this);
        }
    }
}
