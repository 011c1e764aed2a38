/*
 * Rocks a RectTransform about its z axis: first from 0 to amplitude degrees, then alternating
 * between +amplitude and -amplitude. After more than runTarget swings it zeroes the rotation and
 * removes itself; Start recentres the pivot first.
 */
using UnityEngine;

namespace com.Veltavex.Animations {
    public class Ani_Shake : MonoBehaviour {
        RectTransform rectT;
        private float amplitude = 5f;
        private int runTarget = 20;
        float time;
        int type = 0;
        int runTime = 0;
        public void Start() {
            rectT = GetComponent<RectTransform>();
            // The half-size shift matches an old pivot at the top-left corner, (0, 1), so the rect
            // stays where it was and now turns around its centre.
            if (rectT.pivot.x != 0.5f) {
                // 调整锚点位置
                rectT.pivot = new Vector2(0.5f, 0.5f);
                // 跑到右下角初始位置
                rectT.localPosition = new Vector2(rectT.localPosition.x + rectT.sizeDelta.x / 2f, rectT.localPosition.y - rectT.sizeDelta.y / 2f);
            }
            time = 0;
            type = 0;
            runTime = 0;
        }

        public void SetStyle(int runTarget = 20, float amplitude = 5f) {
            this.runTarget = runTarget;
            this.amplitude = amplitude;
        }

        public void FixedUpdate() {
            if (type == 0) {
                rectT.localRotation = Quaternion.Euler(0, 0, Mathf.Lerp(0, amplitude, time));
            } else if (type == 1) {
                rectT.localRotation = Quaternion.Euler(0, 0, Mathf.Lerp(amplitude, -amplitude, time));
            } else if (type == 2) {
                rectT.localRotation = Quaternion.Euler(0, 0, Mathf.Lerp(-amplitude, amplitude, time));
            }
            // Inside FixedUpdate, Time.deltaTime equals fixedDeltaTime, so at 0.02 s time grows
            // 0.6 per tick and each swing takes two ticks.
            time += 30f * Time.deltaTime;
            // This is checked before the counter update, so with the default of 20 the shake ends
            // on the tick after the 21st swing completes.
            if (runTime > runTarget) {
                rectT.localRotation = Quaternion.Euler(0, 0, 0);
                Destroy(this);
            }
            if (time >= 1f) {
                type = type == 1 ? 2 : 1;
                time = 0f;
                runTime++;
            }
        }
    }
}
