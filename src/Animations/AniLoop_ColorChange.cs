/*
 * Loops the color of an Image, or of a Text when the object has no Image, back and forth between a
 * start color and TargetColor on each fixed step. Start picks the component and captures its
 * current color as the start color, unless a SetStyle overload already supplied one. FixedUpdate
 * then lerps by time and flips the sign of Speed once time leaves the 0 to 1 range.
 */
using UnityEngine;
using UnityEngine.UI;

namespace com.Veltavex.Animations {
    public class AniLoop_ColorChange : MonoBehaviour {
        private Color OriginColor;
        private Image Image;
        private Text Text;
        private bool isText;
        public bool ChangedColor;
        public Color TargetColor = Color.white; // Default = #FFFFFFFF
        public float Speed = 1f;
        private float time;

        void Start() {
            Image = GetComponent<Image>();
            isText = Image == null;
            if (isText) {
                Text = GetComponent<Text>();
            }
            // If ChangedColor was set before Start, by the inspector or the three-argument
            // SetStyle, the start color set there is kept.
            if (!ChangedColor) OriginColor = isText ? Text.color : Image.color;
            time = 0f;
        }


        public void SetStyle(float newAlpha) {
            TargetColor = new Color(TargetColor.r, TargetColor.g, TargetColor.b, newAlpha);
        }
        public void SetStyle(Color targetColor, float speed = 1f) {
            TargetColor = targetColor;
            Speed = speed;
        }
        public void SetStyle(Color originColor, Color targetColor, float speed = 1f) {
            OriginColor = originColor;
            ChangedColor = true;
            TargetColor = targetColor;
            Speed = speed;
        }

        void FixedUpdate() {
            // Time can overshoot past 1 or below 0 by one step before the flip; Color.Lerp clamps,
            // so the color holds at the end for that step.
            if (time > 1f | time < 0) {
                Speed = Speed * -1;
            }
            if (!isText) {
                Image.color = Color.Lerp(OriginColor, TargetColor, time);
            } else {
                Text.color = Color.Lerp(OriginColor, TargetColor, time);
            }
            time += Speed * Time.fixedDeltaTime;
        }
    }
}
