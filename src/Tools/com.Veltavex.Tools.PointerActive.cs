/*
 * On each pointer enter, adds a new Play_MoveTo component that starts moving the object 50 units
 * up from its current local position.
 */
using UnityEngine;
using com.Veltavex.Animations;
using UnityEngine.EventSystems;

namespace com.Veltavex.Tools
{
    public class PointerActive : MonoBehaviour, IPointerEnterHandler
    {
        public void OnPointerEnter(PointerEventData eventData)
        {
            gameObject.AddComponent<Play_MoveTo>().Play(transform.localPosition + new Vector3(0, 50), 5f, 0f, true);
        }
    }
}
