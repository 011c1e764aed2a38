/*
 * Picks a random rotation axis within MinRotate to MaxRotate and a random speed within MinSpeed to
 * MaxSpeed once, at Start. It then rotates the transform by their product in degrees on every
 * fixed step.
 */
using UnityEngine;

namespace com.Veltavex.Animations {
    public class AniLoop_RandomRotate : MonoBehaviour {
        public Vector3 MinRotate = new Vector3(-1, -1, -1);
        public Vector3 MaxRotate = new Vector3(1, 1, 1);
        public float MaxSpeed = 5f;
        public float MinSpeed;
        public Vector3 Direction;
        public float RotateSpeed;
        void Start() {
            Direction = new Vector3(Random.Range(MinRotate.x, MaxRotate.x),
                                    Random.Range(MinRotate.y, MaxRotate.y),
                                    Random.Range(MinRotate.z, MaxRotate.z));
            RotateSpeed = Random.Range(MinSpeed, MaxSpeed);
        }

        void FixedUpdate() {
            transform.Rotate(Direction * RotateSpeed);
        }
    }
}
