/*
 * After a delay, either hides the object (Play) or destroys it (PlayDestory), then removes this
 * component. If the object is not active in the hierarchy, no coroutine is started and only the
 * component is removed.
 */
using System.Collections;
using UnityEngine;
namespace com.Veltavex.Animations
{
    public class Play_SetActive : MonoBehaviour
    {
        public void Play(float delay)
        {
            if (gameObject.activeInHierarchy)
                StartCoroutine(ActiveAni(true, delay));
            else
                Destroy(this);
        }

        public void PlayDestory(float delay)
        {
            if (gameObject.activeInHierarchy)
                StartCoroutine(ActiveAni(false, delay));
            else
                Destroy(this);
        }

        IEnumerator ActiveAni(bool isActive, float delay)
        {
            yield return new WaitForSeconds(delay);
            // A true isActive hides the object; a false one destroys it.
            if (isActive)
                gameObject.SetActive(false);
            else
                Destroy(gameObject);
            Destroy(this);
        }
    }

}
