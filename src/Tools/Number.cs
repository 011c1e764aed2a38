using System.Collections;
using UnityEngine;
using UnityEngine.UI;

namespace com.Veltavex.Tools
{
    /// <summary>
    /// Counts the number shown in the Text on this object.
    /// </summary>
    public class Number : MonoBehaviour
    {
        /// <summary>
        /// After delay seconds counts from the shown value to target over second seconds.
        /// </summary>
        public void Play(int target, float second, float delay)
        {
            StartCoroutine(CountAnimation(target, second, delay));
        }

        IEnumerator CountAnimation(int target, float second, float delay)
        {
            yield return new WaitForSeconds(delay);
            Text text = GetComponent<Text>();
            int.TryParse(text.text, out int origin);
            float time = 0;
            float timeStep = Time.fixedDeltaTime / second;
            while (time < 1)
            {
                text.text = ((int)Mathf.Lerp(origin, target, time)).ToString();
                time += timeStep;
                yield return new WaitForFixedUpdate();
            }
            text.text = target.ToString();
        }
    }
}
