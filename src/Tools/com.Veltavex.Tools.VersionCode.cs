/*
 * Writes the application's version string, after a fixed label prefix, into the Text component on
 * the same object.
 */
using UnityEngine;
using UnityEngine.UI;

namespace com.Veltavex.Tools
{
    public class VersionCode : MonoBehaviour
    {
        void Start()
        {
            Text t = GetComponent<Text>();
            t.text = "目前版本: " + Application.version;
        }
    }
}
