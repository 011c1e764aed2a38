/*
 * Moves the object's local position from an origin to a target, in a straight line or along a
 * quadratic Bézier curve bent by the control point Step, one step per fixed update. The Play
 * overloads differ only in whether the start is the current local position or a given one, and
 * whether a Step is given. All of them go through SetPlay, which stores the values, snaps to the
 * origin and starts Move. At the end the object lands on Target, the callback runs, the object may
 * be hidden or destroyed, and the component removes itself. SpecialDestroy ends the move early in
 * the same way.
 */
using System;
using System.Collections;
using UnityEngine;
namespace com.Veltavex.Animations
{
    public class Play_MoveTo : MonoBehaviour
    {
        public float MoveSpeed;
        public Vector3 Origin, Target;
        Vector3 Step;
        Action Act;
        float time;
        public void Play(Vector3 Step, Vector3 Target, float MoveSpeed, float delay = 0, bool setActive = false, bool Destory = false, Action act = null)
        {
            SetPlay(transform.localPosition, Step, Target, MoveSpeed, delay, true, setActive, Destory, act);
        }
        public void Play(Vector3 Target, float MoveSpeed, float delay = 0, bool setActive = false, bool Destory = false, Action act = null)
        {
            SetPlay(transform.localPosition, Vector3.zero, Target, MoveSpeed, delay, false, setActive, Destory, act);
        }

        public void Play(Vector3 Origin, Vector3 Step, Vector3 Target, float MoveSpeed, float delay = 0, bool setActive = false, bool Destory = false, Action act = null)
        {
            SetPlay(Origin, Step, Target, MoveSpeed, delay, true, setActive, Destory, act);
        }

        public void Play(float MoveSpeed, Vector3 Origin, Vector3 Target, float delay = 0, bool setActive = false, bool Destory = false, Action act = null)
        {
            SetPlay(Origin, Vector3.zero, Target, MoveSpeed, delay, false, setActive, Destory, act);
        }

        /// <summary>
        /// The running Move loop shares this time field, so on its next step the position is
        /// Lerp(Origin, Target, 0), the old Origin, and the move starts over toward the new Target.
        /// </summary>
        public void SetAgainAndTarget(Vector3 Target)
        {
            time = 0;
            this.Target = Target;
        }
        void SetPlay(Vector3 Origin, Vector3 Step, Vector3 Target, float MoveSpeed, float delay, bool isBezier, bool setActive, bool Destory, Action act)
        {
            this.Target = Target;
            this.Step = Step;
            this.Origin = Origin;
            this.MoveSpeed = MoveSpeed;
            // The object is snapped to the origin at once, before any delay has passed.
            transform.localPosition = this.Origin;
            Act = act;
            StartCoroutine(Move(delay, isBezier, setActive, Destory));
        }
        IEnumerator Move(float delay, bool isBezier, bool setActive, bool destory)
        {
            // The delay is in scaled seconds.
            yield return new WaitForSeconds(delay);
            time = 0;
            if (isBezier)
            {
                while (time <= 1)
                {
                    // A lerp of two lerps gives a quadratic Bézier. With Origin 0, Step 10 and
                    // Target 0 at time 0.5, A = 5 and B = 5, so the curve peaks at 5, halfway to
                    // Step.
                    Vector3 A = Vector3.Lerp(Origin, Step, time),
                         B = Vector3.Lerp(Step, Target, time);
                    transform.localPosition = Vector3.Lerp(A, B, time);
                    // Progress grows by fixedDeltaTime × MoveSpeed, so a move lasts about
                    // 1/MoveSpeed seconds (2 gives 0.5 s). MoveSpeed must be positive for the loop
                    // to end.
                    time += Time.fixedDeltaTime * MoveSpeed;
                    yield return new WaitForFixedUpdate();
                }
            }
            else
            {
                while (time <= 1)
                {
                    transform.localPosition = Vector3.Lerp(Origin, Target, time);
                    time += Time.fixedDeltaTime * MoveSpeed;
                    yield return new WaitForFixedUpdate();
                }
            }
            // The loop exits once time has passed 1, with the last position set short of the end,
            // so the object is snapped exactly onto Target.
            transform.localPosition = Target;
            Act?.Invoke();
            if (setActive)
            {
                // A true setActive hides the object rather than showing it.
                gameObject.SetActive(false);
            }
            if (destory)
            {
                Destroy(gameObject);
            }
            // Only this component is removed when the object is kept.
            Destroy(this);
        }
        /// <summary>
        /// Destroying the component also stops its Move coroutine. The setActive and destroy
        /// options are not applied on this path.
        /// </summary>
        public void SpecialDestroy()
        {
            transform.localPosition = Target;
            Act?.Invoke();
            Destroy(this);
        }
    }

}
