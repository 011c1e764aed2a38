/*
 * Once at start, scales this object's X by the screen aspect divided by 0.5625, then removes
 * itself.
 */
using UnityEngine;

namespace com.Veltavex.Tools
{
    public class FixedCanvas : MonoBehaviour
    {
        private void Start()
        {
            float Scale = (float)Screen.width / Screen.height / 0.5625f;
            transform.localScale = new Vector3(Scale, 1, 1);
            Destroy(this);
        }
    }
}
