/*
 * Runs an optional action once, after a delay in scaled seconds, through a coroutine; the
 * component stays on the object afterwards.
 */
using System;
using System.Collections;
using UnityEngine;
namespace com.Veltavex.Animations
{
    public class Play_Invoke : MonoBehaviour
    {
        public void Play(float delay, Action act)
        {
            StartCoroutine(DelayInvoke(delay, act));
        }

        IEnumerator DelayInvoke(float delay, Action act)
        {
            yield return new WaitForSeconds(delay);
            act?.Invoke();
        }
    }
}
