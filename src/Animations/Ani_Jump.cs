/*
 * Moves the object along a parabolic arc from its Awake position toward B and back as time runs
 * from 0 to 1 at speed per second. It then restores the start point and removes itself.
 */
using UnityEngine;

namespace com.Veltavex.Animations {
    public class Ani_Jump : MonoBehaviour {
        private Vector2 A;
        private Vector2 B;
        private float time;
        private float speed;

        void Awake() {
            A = gameObject.transform.localPosition;
            B = new Vector2(gameObject.transform.localPosition.x, gameObject.transform.localPosition.y + 4f);
            speed = 2f;
        }

        public void SetSpeed(float speed) {
            this.speed = speed;
        }

        public void SetStyle(Vector2 TargetVector, float JumpHeight = 4f, float speed = 2f) {
            B = A + (TargetVector * JumpHeight); // 边长是一的向量，乘上跳跃高度
            this.speed = speed;
        }

        void Update() {
            Vector2 C = Vector2.Lerp(A, B, time);
            Vector2 D = Vector2.Lerp(B, A, time);
            // The nested lerps give A + 2t(1-t)(B - A), so at t = 0.5 the object sits halfway to
            // B: for example, 2 units up with the default height of 4.
            Vector2 result = Vector2.Lerp(C, D, time);
            time += speed * Time.deltaTime;
            gameObject.transform.localPosition = new Vector3(result.x, result.y, transform.localPosition.z);

            if (time >= 1f) {
                transform.localPosition = new Vector3(A.x, A.y, transform.localPosition.z);
                Destroy(this);
            }
        }
    }
}
