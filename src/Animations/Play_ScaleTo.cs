/*
 * Scales the object's local scale from an origin to a target, in a straight line or along a
 * quadratic Bézier curve through the control scale Step, one step per fixed update. The overloads
 * pick the start scale and whether Step is used, then call SetPlay, which snaps to the origin and
 * starts Scale. Scale waits one frame, runs the interpolation, sets the exact target, optionally
 * hides or destroys the object, and removes the component. Restart shares the time field with the
 * running loop, so it sends the scale back to Origin and starts the growth over.
 */
using System.Collections;
using UnityEngine;

namespace com.Veltavex.Animations
{
    public class Play_ScaleTo : MonoBehaviour
    {
        public float ScaleSpeed;
        public Vector3 Origin, Target;
        Vector3 Step;
        float time;
        /// <summary>
        /// These overloads take no delay; the only wait is the single frame at the start of Scale.
        /// </summary>
        public void Play(Vector3 Target, float ScaleSpeed, bool Active = false, bool Destory = false)
        {
            SetPlay(transform.localScale, Vector3.zero, Target, ScaleSpeed, false, Active, Destory);
        }
        public void Play(float ScaleSpeed, Vector3 Origin, Vector3 Target, bool Active = false, bool Destory = false)
        {
            SetPlay(Origin, Vector3.zero, Target, ScaleSpeed, false, Active, Destory);
        }

        public void Play(Vector3 Step, Vector3 Target, float ScaleSpeed, bool Active = false, bool Destory = false)
        {
            SetPlay(transform.localScale, Step, Target, ScaleSpeed, true, Active, Destory);
        }

        public void Play(Vector3 Origin, Vector3 Step, Vector3 Target, float ScaleSpeed, bool Active = false, bool Destory = false)
        {
            SetPlay(Origin, Step, Target, ScaleSpeed, true, Active, Destory);
        }

        /// <summary>
        /// Setting time to 0 makes the next step Lerp(Origin, …, 0), so the object drops back to
        /// Origin and scales again.
        /// </summary>
        public void Restart()
        {
            time = 0;
        }
        void SetPlay(Vector3 Origin, Vector3 Step, Vector3 Target, float ScaleSpeed, bool isBezier, bool Active, bool Destory)
        {
            this.Origin = Origin;
            this.Target = Target;
            this.ScaleSpeed = ScaleSpeed;
            this.Step = Step;
            // The start scale is applied at once, a frame before the interpolation begins.
            transform.localScale = this.Origin;
            StartCoroutine(Scale(isBezier, Active, Destory));
        }

        IEnumerator Scale(bool isBezier, bool active, bool destory)
        {
            // The loop waits one rendered frame before it starts.
            yield return null;
            time = 0;
            if (isBezier)
            {
                while (time <= 1)
                {
                    Vector3 A = Vector3.Lerp(Origin, Step, time),
                            B = Vector3.Lerp(Step, Target, time);
                    transform.localScale = Vector3.Lerp(A, B, time);
                    // Scaling lasts about 1/ScaleSpeed seconds, so ScaleSpeed 4 gives about 0.25
                    // s. ScaleSpeed must be positive for the loop to end.
                    time += Time.fixedDeltaTime * ScaleSpeed;
                    yield return new WaitForFixedUpdate();
                }
            }
            else
            {
                while (time <= 1)
                {
                    transform.localScale = Vector3.Lerp(Origin, Target, time);
                    time += Time.fixedDeltaTime * ScaleSpeed;
                    yield return new WaitForFixedUpdate();
                }
            }
            transform.localScale = Target;
            // A true Active hides the object once the scale is done.
            if (active)
            {
                gameObject.SetActive(false);
            }
            if (destory)
            {
                Destroy(gameObject);
            }
            Destroy(this);
        }
    }
}
