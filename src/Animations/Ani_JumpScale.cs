/*
 * Pops the x and y scale from min, bulging toward max, and back to Targetscale as time runs from 0
 * to 1 at speed per second. It then sets the final scale and removes itself.
 */
using UnityEngine;

namespace com.Veltavex.Animations {
    public class Ani_JumpScale : MonoBehaviour {
        public float time;
        public float max = 1.5f;
        public float min = .8f;
        public float speed = 2f;
        public float Targetscale = 1f;

        void Start() {
            time = 0;
        }

        public void SetStyle(float speed = 1.5f, float max = 2f, float min = .8f, float targetScale = 1f, bool reset = false) {
            this.speed = speed;
            this.max = max;
            this.min = min;
            Targetscale = targetScale;
            if (reset) time = 0f;
        }

        void Update() {
            // 第一步，取得大大小小的區塊
            float a = Mathf.Lerp(min, max, time);
            float b = Mathf.Lerp(max, 1f, time);
            // 第二步，兩兩混合
            float scale = Mathf.Lerp(a, b, time) * Targetscale;
            // 第三步，數值轉換為 Vector3
            gameObject.transform.localScale = new Vector3(scale, scale);
            time += speed * Time.deltaTime;

            if (time >= 1f) {
                gameObject.transform.localScale = new Vector3(Targetscale, Targetscale);
                Destroy(this);
            }
        }
    }
}
