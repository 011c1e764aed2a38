/*
 * Plays a squash-and-stretch wobble on the local scale once, at Start, then removes itself. The
 * scale goes from the original to Step1 (narrower and taller), then swings between Step1 and Step2
 * (wider and shorter) for Times rounds. The swing shrinks each round, and the scale finally
 * settles back to the original. Each leg advances time by five fixed steps' worth per tick.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace com.Veltavex.Animations {
    public class Ani_Dolu : MonoBehaviour {
        Vector3 Origin;
        Vector3 Step1;
        Vector3 Step2;
        int Times = 2;
        float Scale = 0.1f; // 幅度
        float Sper = 0f;

        void Start() {
            Origin = transform.localScale;

            Step1 = new Vector3(Origin.x * (1 - Scale), Origin.y * (1 + Scale), Origin.z);
            Step2 = new Vector3(Origin.x * (1 + Scale), Origin.y * (1 - Scale), Origin.z);
            // Sper is how much the swing shrinks per round: 0.1 / 2 = 0.05. The second round
            // therefore uses ±5%, and after it Scale reaches 0, so the final Step1 equals Origin.
            Sper = Scale / Times;
            StartCoroutine(PlayAni());
        }

        IEnumerator PlayAni() {
            float time = 0;
            // At Unity's default 0.02 s fixed step this is 0.1 per tick, so each leg lasts about
            // ten ticks.
            float timeStep = Time.fixedDeltaTime * 5f;

            while (time < 1f) {
                transform.localScale = Vector3.Lerp(Origin, Step1, time);
                time += timeStep;
                yield return new WaitForFixedUpdate();
            }
            for (int i = 0; i < Times; i++) {
                time = 0;
                while (time < 1f) {
                    transform.localScale = Vector3.Lerp(Step1, Step2, time);
                    time += timeStep;
                    yield return new WaitForFixedUpdate();
                }
                time = 0;
                while (time < 1f) {
                    transform.localScale = Vector3.Lerp(Step2, Step1, time);
                    time += timeStep;
                    yield return new WaitForFixedUpdate();
                }
                Scale -= Sper;
                Step1 = new Vector3(Origin.x * (1 - Scale), Origin.y * (1 + Scale), Origin.z);
                Step2 = new Vector3(Origin.x * (1 + Scale), Origin.y * (1 - Scale), Origin.z);
            }

            time = 0;
            while (time < 1f) {
                transform.localScale = Vector3.Lerp(Step1, Origin, time);
                time += timeStep;
                yield return new WaitForFixedUpdate();
            }

            transform.localScale = Origin;
            Destroy(this);
        }
    }
}
