// Stand-in for the Unity engine's UI and event system: graphics keep their state and build their
// vertices at the end of a dirty frame; nothing is drawn. The host plays the event system.
using UnityEngine.EventSystems;

namespace UnityEngine.EventSystems
{
    public class UIBehaviour : MonoBehaviour
    {
        protected virtual void Awake()
        {
        }

        protected virtual void OnRectTransformDimensionsChange()
        {
        }
    }

    public class PointerEventData
    {
    }

    public interface IPointerEnterHandler
    {
        void OnPointerEnter(PointerEventData eventData);
    }
}

namespace UnityEngine.UI
{
    public class Graphic : UIBehaviour
    {
        public Color color = Color.white;
        public Material material { get; set; }
        public virtual Texture mainTexture => null;
        public RectTransform rectTransform => gameObject.transform;

        /// <summary>
        /// Stand-in: the vertices of the last rebuild.
        /// </summary>
        public VertexHelper mesh { get; private set; }

        /// <summary>
        /// The nearest Canvas above it.
        /// </summary>
        public Canvas canvas
        {
            get
            {
                for (Transform t = transform; t != null; t = t.parent)
                {
                    if (t.GetComponent<Canvas>() != null)
                    {
                        return t.GetComponent<Canvas>();
                    }
                }
                return null;
            }
        }

        /// <summary>
        /// Marks it for the rebuild at the end of the frame.
        /// </summary>
        public void SetAllDirty()
        {
            Engine.dirty.Add(this);
        }

        protected virtual void OnPopulateMesh(VertexHelper vh)
        {
            vh.Clear();
        }

        internal void Rebuild()
        {
            VertexHelper vh = new VertexHelper();
            OnPopulateMesh(vh);
            mesh = vh;
        }
    }

    public class MaskableGraphic : Graphic
    {
    }

    public class Image : MaskableGraphic
    {
        public Sprite sprite;
    }

    public class RawImage : MaskableGraphic
    {
        public Texture texture;
        public Rect uvRect = new Rect(0, 0, 1, 1);
    }

    public class Text : MaskableGraphic
    {
        public string text = "";
    }

    public class Slider : UIBehaviour
    {
        public float value;
    }

    public class Mask : UIBehaviour
    {
        public bool showMaskGraphic = true;
    }

    public class Canvas : Behaviour
    {
        public float scaleFactor = 1;
    }

    public class CanvasRenderer : Component
    {
    }

    public struct UIVertex
    {
        public Vector3 position;
        public Color color;
        public Vector2 uv0;
        public static UIVertex simpleVert => new UIVertex { color = Color.white };
    }

    public class VertexHelper
    {
        readonly System.Collections.Generic.List<UIVertex> vertices = new System.Collections.Generic.List<UIVertex>();
        public int currentVertCount => vertices.Count;

        public void Clear()
        {
            vertices.Clear();
        }

        public void AddUIVertexQuad(UIVertex[] verts)
        {
            vertices.AddRange(verts);
        }

        public void PopulateUIVertex(ref UIVertex vertex, int i)
        {
            vertex = vertices[i];
        }
    }
}
