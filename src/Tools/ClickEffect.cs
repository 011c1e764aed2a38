/*
 * Event handlers that play the shared click sound, restart a click animation at the pointer, and
 * play a named state on a proxy animator.
 */
using UnityEngine;
using com.Veltavex.Baseclass;

namespace com.Veltavex.Tools
{
    public class ClickEffect : MonoBehaviour
    {
        public Animator Proxy;
        public Animator ClickObject;


        public void OnClickPlayClickAudio()
        {
            AudioManager.instance.PlaySound(AudioManager.instance.A_Click);
        }

        public void OnClick()
        {
            // The mouse pixel position is shifted by fixed offsets, so a click at (540, 960) puts
            // the effect at local (0, 0).
            ClickObject.transform.localPosition = new Vector2(Input.mousePosition.x - 540, Input.mousePosition.y - 960f);
            ClickObject.Play(0);
        }

        public void OnClickProxy(string Name)
        {
            Proxy.Play(Name);
        }
    }
}
