/*
 * Scrolls an Image from an origin toward Origin + SetTarget by a fixed step on each physics tick.
 * Once it passes the target on x or y, it jumps back to the origin, and this repeats indefinitely.
 */
using UnityEngine;
using UnityEngine.UI;

namespace com.Veltavex.Animations {
    public class AniLoop_MarqueeUI : MonoBehaviour {
        Image Main;
        public bool UseOrigin;
        public Vector2 SetOrigin;
        private Vector2 Origin;
        public Vector2 SetTarget = new Vector2(1080f, 0);
        Vector2 Target;

        public float Speed = 3f;
        Vector2 Incremental;

        public void Start() {
            Main = GetComponent<Image>();
            Origin = Main.transform.localPosition;
            if (UseOrigin) {
                Origin = SetOrigin;
            }
            Target = Origin + SetTarget;
            // The step is one hundredth of the path times Speed: with the default (1080, 0) and
            // Speed 3 it moves 32.4 units per tick.
            Incremental = (Target - Origin) / 100f * Speed;
        }

        public void FixedUpdate() {
            Main.transform.localPosition += new Vector3(Incremental.x, Incremental.y);
            if (Main.transform.localPosition.x > Target.x | Main.transform.localPosition.y > Target.y) {
                Main.transform.localPosition = Origin;
            }
        }
    }
}
