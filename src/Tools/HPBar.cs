/*
 * Drives the required Slider either at once or through an eased animation toward a target. Both
 * SetValue and Play store the target in Target. SetValue writes the slider directly only while no
 * animation runs. During an animation the running coroutine reads Target on every step and snaps
 * to it at the end, so a later SetValue redirects the animation.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace com.Veltavex.Tools
{
    [RequireComponent(typeof(Slider))]
    public class HPBar : MonoBehaviour
    {
        [HideInInspector]
        public Slider slider;
        private float Target;
        public bool isAnimation { get; private set; }

        private void Awake()
        {
            slider = GetComponent<Slider>();
        }


        public void SetValue(float target)
        {
            Target = target;
            if (!isAnimation)
            {
                slider.value = Target;
            }
        }

        public void Play(float target, float second = 1.5f)
        {
            Target = target;
            StartCoroutine(PlayAni(second));
        }

        IEnumerator PlayAni(float second)
        {
            isAnimation = true;

            // The start point is floored, so a bar at 3.7 animates from 3.
            float origin = Mathf.FloorToInt(slider.value);
            float time = 0;
            float timeStep = Time.fixedDeltaTime / second;

            // This is the control point of a quadratic Bezier, 80% of the way to Target, so the
            // bar moves fast at first and slows near the end.
            float step = Mathf.Lerp(origin, Target, 0.8f);

            // Time grows by fixedDeltaTime / second per fixed step, so the loop lasts about
            // `second` seconds.
            while (time <= 1)
            {
                float A = Mathf.Lerp(origin, step, time);
                float B = Mathf.Lerp(step, Target, time);

                slider.value = Mathf.Lerp(A, B, time);

                time += timeStep;
                yield return new WaitForFixedUpdate();
            }
            slider.value = Target;
            isAnimation = false;
        }
    }
}
