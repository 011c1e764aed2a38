/*
 * Plays a short one-shot hop and tilt on enable, then removes itself. It draws a random rise of 5
 * to 20 units and two random z tilts of opposite sign, and blends nested lerps for about a third
 * of a second. It then restores the saved position and angle.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace com.Veltavex.Animations {
    public class Ani_CardDrop : MonoBehaviour {
        public Vector2 OM;
        public Vector2 MY;
        public Vector3 OR;
        public Vector3 RZ;
        public Vector3 RZ2;

        public void OnEnable() {
            OM = transform.localPosition;
            OR = transform.localEulerAngles;
            StartCoroutine(Play());
        }

        IEnumerator Play() {
            MY = OM + new Vector2(0, Random.Range(5f, 20f));
            RZ = new Vector3(0, 0, Random.Range(-6f, -2f));
            RZ2 = new Vector3(0, 0, Random.Range(2f, 6f));
            float time = 0f;
            // 先创建2个结点，用来当时变动的对象
            while (time <= 1f) {
                // 第一步，创建当前帧两个点
                Vector2 A = Vector2.Lerp(OM, MY, time);
                // Lerping A toward B with the same t gives OM plus 2t(1-t) of the rise: half the
                // rise at t = 0.5, back to zero at 1. Assigning a Vector2 sets z to 0.
                Vector2 B = Vector2.Lerp(MY, OM, time);
                // 第二步，更新现在两个result的结点
                transform.localPosition = Vector2.Lerp(A, B, time);

                Vector3 R = Vector3.Lerp(OR, RZ, time);
                Vector3 R2 = Vector3.Lerp(RZ, RZ2, time);
                transform.localEulerAngles = Vector3.Lerp(R, R2, time);

                // 頻率
                time += Time.fixedDeltaTime * 3f;
                yield return new WaitForFixedUpdate();
            }
            transform.localEulerAngles = OR;
            transform.localPosition = OM;
            Destroy(this);
        }
    }
}
