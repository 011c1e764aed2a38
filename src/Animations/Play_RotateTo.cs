/*
 * Turns the object's local Euler angles from an origin to a target, in a straight line or along a
 * quadratic Bézier curve through the control angles Step. The overloads pick the start angles and
 * whether Step is used, then call SetPlay, which stores the values, snaps to the origin and starts
 * Move. The angles are lerped component by component in degrees, so the path follows the numbers
 * and not the shortest turn. When the turn finishes the exact target is set, the object may be
 * destroyed, and the component removes itself.
 */
using System.Collections;
using UnityEngine;

namespace com.Veltavex.Animations
{
    public class Play_RotateTo : MonoBehaviour
    {
        public float MoveSpeed;
        public Vector3 Origin, Target;
        Vector3 Step;
        public void Play(Vector3 Step, Vector3 Target, float MoveSpeed, float delay = 0, bool Destory = false)
        {
            // SetPlay takes delay before MoveSpeed, so the arguments are swapped here on purpose
            // to match it.
            SetPlay(transform.localEulerAngles, Step, Target, delay, MoveSpeed, true, Destory);
        }
        public void Play(Vector3 Target, float MoveSpeed, float delay = 0, bool Destory = false)
        {
            SetPlay(transform.localEulerAngles, Vector3.zero, Target, delay, MoveSpeed, false, Destory);
        }

        public void Play(Vector3 Origin, Vector3 Step, Vector3 Target, float MoveSpeed, float delay = 0, bool Destory = false)
        {
            SetPlay(Origin, Step, Target, delay, MoveSpeed, true, Destory);
        }

        public void Play(float MoveSpeed, Vector3 Origin, Vector3 Target, float delay = 0, bool Destory = false)
        {
            SetPlay(Origin, Vector3.zero, Target, delay, MoveSpeed, false, Destory);
        }
        void SetPlay(Vector3 Origin, Vector3 Step, Vector3 Target, float delay, float MoveSpeed, bool isBezier, bool Destory)
        {
            this.Target = Target;
            this.Step = Step;
            this.Origin = Origin;
            this.MoveSpeed = MoveSpeed;
            // The object is snapped to the start angles before the delay begins.
            transform.localEulerAngles = this.Origin;
            StartCoroutine(Move(delay, isBezier, Destory));
        }

        IEnumerator Move(float delay, bool isBezier, bool destory)
        {
            yield return new WaitForSeconds(delay);
            // Progress is local here, so no outside call can restart it.
            float time = 0;
            if (isBezier)
            {
                while (time <= 1)
                {
                    Vector3 A = Vector3.Lerp(Origin, Step, time),
                         B = Vector3.Lerp(Step, Target, time);
                    // Because degrees are lerped directly, going from 350 to 10 passes 180 at time
                    // 0.5 and sweeps 340° instead of 20°.
                    transform.localEulerAngles = Vector3.Lerp(A, B, time);
                    // A turn lasts about 1/MoveSpeed seconds, and MoveSpeed must be positive for
                    // the loop to end.
                    time += Time.fixedDeltaTime * MoveSpeed;
                    yield return new WaitForFixedUpdate();
                }
            }
            else
            {
                while (time <= 1)
                {
                    transform.localEulerAngles = Vector3.Lerp(Origin, Target, time);
                    time += Time.fixedDeltaTime * MoveSpeed;
                    yield return new WaitForFixedUpdate();
                }
            }
            // The loop stops just short of the end, so the exact target angles are set afterwards.
            transform.localEulerAngles = Target;
            if (destory)
            {
                Destroy(gameObject);
            }
            Destroy(this);
        }
    }
}
