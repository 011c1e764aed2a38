/*
 * Flips a UI object by rotating its local Euler angles from zero toward Target × 90 × round
 * degrees, optionally swapping the Image sprite at that midpoint. It then rotates back to zero and
 * removes itself. Each half lasts 1/speed seconds.
 */
using UnityEngine;
using UnityEngine.UI;

namespace com.Veltavex.Animations {
    public class Ani_Flip : MonoBehaviour {
        private float time;
        private int type;
        private Sprite sprite;
        private float speed = 3f;
        private int round = 1;
        private Vector2 Target = new Vector2(0f, 1f); // 預設翻轉軸向 (0f, 1f) 水平翻

        void Awake() {
            time = 0f;
            type = 0;
        }

        public void SetSprite(Sprite sprite) {
            this.sprite = sprite;
        }

        public void SetStyle(Vector2 TargetVector, int round = 2, float speed = 6f) {
            Target = TargetVector;
            this.round = round;
            this.speed = speed;
        }

        private void Update() {
            time += speed * Time.deltaTime;
            if (type == 0) {
                // With the default Target (0, 1) and round 1, y reaches 90 degrees, edge-on, which
                // is where the sprite is swapped. SetStyle's default round of 2 reaches 180
                // degrees, and z is set to 0.
                gameObject.transform.localEulerAngles = Vector2.Lerp(Vector2.zero, Target, time) * 90f * round;
                if (time >= 1f) {
                    time = 0f;
                    type = 1;

                    if (sprite != null) {
                        gameObject.GetComponent<Image>().sprite = sprite;
                    }
                }
            } else {
                gameObject.transform.localEulerAngles = Vector2.Lerp(Target, Vector2.zero, time) * 90f * round;
                if (time >= 1f) {
                    type = 1;
                    Destroy(this);
                }
            }
        }
    }
}
