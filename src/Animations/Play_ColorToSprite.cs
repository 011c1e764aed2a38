/*
 * Tints a UI Image by laying a colour over the shape of its sprite, then fading that colour away.
 * Play builds a template object that carries the image's sprite and size and instantiates it
 * twice: a Mask under this object and a sprite-less child under the mask. It then starts
 * ColorAnimation, which runs two Lerp passes through the shared time and timeStep fields. Between
 * the passes it restores the image's own colour, and after the second pass it removes the overlay,
 * invokes the callback and destroys this component.
 */
using System;
using System.Collections;
using UnityEngine;
using UnityEngine.UI;
namespace com.Veltavex.Animations
{
    public class Play_ColorToSprite : MonoBehaviour
    {
        float delay, time, timeStep;
        bool OpenClear;
        Action act;
        Color originColor, targetColor, imageColor;
        Image image, mask, sub;

        public void Play(Image type, Color Origin, Color Target, float Second, float Delay = 0, bool OpenClear = true, Action Act = null)
        {
            this.image = type;
            this.originColor = Origin;
            this.targetColor = Target;
            // Each pass advances time from 0 past 1, and the two passes share Second, hence the
            // factor 2. For example, Second = 1 and fixedDeltaTime = 0.02 give a step of 0.04, so
            // each pass lasts about 26 fixed steps, roughly half a second.
            timeStep = Time.fixedDeltaTime / Second * 2;
            this.delay = Delay;
            act = Act;
            GameObject maskObj = new GameObject("Mask");
            RectTransform maskRect = maskObj.AddComponent<RectTransform>();
            maskRect.sizeDelta = image.rectTransform.sizeDelta;
            Image maskImage = maskObj.AddComponent<Image>();
            maskImage.sprite = image.sprite;
            // The mask copy is parented to this object and the sub copy to the mask, so the sub is
            // clipped by the mask.
            mask = Instantiate(maskObj, transform).GetComponent<Image>();
            sub = Instantiate(maskObj, mask.transform).GetComponent<Image>();
            //setupMask
            mask.rectTransform.localPosition = Vector3.zero;
            mask.transform.localScale = Vector3.one;
            // The mask's own sprite is hidden, so it only clips and is not drawn.
            mask.gameObject.AddComponent<Mask>().showMaskGraphic = false;
            //subSprite
            sub.transform.localPosition = Vector3.zero;
            sub.transform.localScale = Vector3.one;
            // With no sprite the sub draws a solid rectangle, which the mask cuts to the sprite's
            // silhouette.
            sub.sprite = null;
            //Set
            imageColor = image.color;
            if (OpenClear)
            {
                image.color = Color.clear;
            }
            sub.color = Origin;
            //Init
            Destroy(maskObj);
            StartCoroutine(ColorAnimation());
        }

        IEnumerator ColorAnimation()
        {
            // The delay uses unscaled time, but the steps after it wait for fixed updates.
            yield return new WaitForSecondsRealtime(delay);
            while (time <= 1)
            {
                sub.color = Color.Lerp(originColor, targetColor, time);
                time += timeStep;
                yield return new WaitForFixedUpdate();
            }
            // The real image is shown again in its own colour before the overlay fades to clear,
            // so the sprite appears under the colour.
            image.color = imageColor;
            // Progress restarts at 0 for the fade from the target colour to clear.
            time = 0;
            while (time <= 1)
            {
                sub.color = Color.Lerp(targetColor, Color.clear, time);
                time += timeStep;
                yield return new WaitForFixedUpdate();
            }
            Destroy(mask.gameObject);
            act?.Invoke();
            // The overlay has been destroyed above, so only this component remains to remove.
            Destroy(this);
        }
    }
}
