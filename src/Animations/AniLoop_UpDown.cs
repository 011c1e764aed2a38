/*
 * Bobs the object 20 units above and below its starting local position, at 0.4 units per fixed
 * step, in a coroutine started on each enable. With LimitTime above zero, each bound hit counts as
 * one move. After LimitTime moves the loop ends as soon as the object passes its origin, and the
 * object snaps back there.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace com.Veltavex.Animations {
    public class AniLoop_UpDown : MonoBehaviour {
        private float up;
        private float down;
        private Vector3 Origin;

        [Header("設定在移動幾次後自動停止")]
        public int LimitTime = 0;
        private float speed;
        private bool isLimit;
        private int RunTime;

        void Awake() {
            Origin = gameObject.transform.localPosition;
            up = Origin.y + 20f;
            down = Origin.y - 20f;
            speed = 0.4f;
            // A LimitTime of zero means no limit, so the bounce runs until the object is disabled.
            isLimit = !(LimitTime == 0);
        }

        void OnEnable() {
            RunTime = 0;
            // Resets the move count and the position so each enable starts from the origin; speed
            // keeps its sign from the previous run.
            gameObject.transform.localPosition = Origin;
            StartCoroutine(Anima());
        }

        IEnumerator Anima() {
            bool isRound = false;
            while (true) {
                if ((gameObject.transform.localPosition.y) >= up |
                    (gameObject.transform.localPosition.y <= down)) {
                    speed = speed * -1f;
                    if (isLimit) {
                        RunTime++;
                        if (RunTime >= LimitTime) isRound = true;
                    }
                }

                gameObject.transform.localPosition = new Vector3(gameObject.transform.localPosition.x,
                    gameObject.transform.localPosition.y + (speed));
                if (isRound) {
                    if ((speed < 0 && gameObject.transform.localPosition.y <= Origin.y) |
                        (speed > 0 && gameObject.transform.localPosition.y >= Origin.y)) {
                        break;
                    }
                }
                yield return new WaitForFixedUpdate();
            }
            gameObject.transform.localPosition = Origin;
        }
    }
}
