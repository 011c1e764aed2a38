/*
 * Redraws a sibling TrailRenderer's points as quads in a UI canvas, so the trail is drawn as a
 * maskable UI graphic. Awake caches references and, in play mode, gives the trail this graphic's
 * material. Update marks the graphic dirty every frame, which makes OnPopulateMesh rebuild the
 * mesh from the trail's current positions. There are two modes: stamping width-sized squares along
 * each segment, or stretching one rotated quad over each segment.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// UITrailRenderer
/// </summary>
[ExecuteInEditMode]
[RequireComponent(typeof(CanvasRenderer))]
[RequireComponent(typeof(TrailRenderer))]
public class UITrailRenderer : MaskableGraphic
{
    public bool isStretch;
    public Texture trailTexture;
    public Sprite trailSprite;
    /// <summary>
    /// Scratch quad reused for every segment; all four vertices are rewritten before each
    /// AddUIVertexQuad call.
    /// </summary>
    UIVertex[] _quad = new UIVertex[4];
    Transform _transform;
    TrailRenderer _trail;

    /// <summary>
    /// The explicit trailTexture wins, then the sprite's texture; with neither set this returns
    /// null.
    /// </summary>
    public override Texture mainTexture
    {
        get
        {
            if (trailTexture)
            {
                return trailTexture;
            }
            else if (trailSprite)
            {
                return trailSprite.texture;
            }
            return null;
        }
    }

    /// <summary>
    /// Caches the transform and the trail once, and returns false only when no TrailRenderer is
    /// found, so Awake can disable the component. On the first lookup it copies the trail
    /// material's main texture into trailTexture, replacing any texture assigned there.
    /// </summary>
    protected bool Initialize()
    {
        // set reference to transform comp
        if (_transform == null)
        {
            _transform = transform;
        }
        // set reference to trail comp
        if (_trail == null)
        {
            _trail = GetComponent<TrailRenderer>();
            if (_trail == null) { return false; }
            TrailRenderer emitter = _trail.GetComponent<TrailRenderer>();
            if (emitter == null)
            {
                emitter = _trail.gameObject.AddComponent<TrailRenderer>();
            }
            Material mat = emitter.sharedMaterial;
            if (mat && mat.HasProperty("_MainTex"))
            {
                trailTexture = mat.mainTexture;
            }
            // The swap is limited to play mode, so running in edit mode does not change the
            // trail's material.
            if (Application.isPlaying)
            {
                emitter.material = this.material;
            }
        }
        return true;
    }

    protected override void Awake()
    {
        base.Awake();
        if (!Initialize())
        {
            enabled = false;
        }
    }

    protected override void OnPopulateMesh(VertexHelper vh)
    {
        vh.Clear();
        // Inactive objects keep the cleared, empty mesh.
        if (!gameObject.activeInHierarchy) { return; }

        int count = _trail.positionCount;
        Vector3 lastPos1 = Vector3.zero;
        Vector3 lastPos2 = Vector3.zero;

        // Each pass draws the segment from point i-1 to point i, so fewer than two points produce
        // no geometry.
        for (int i = 1; i < count; ++i)
        {
            // The gradient is sampled backwards. With count 5, i=2 samples 3/4 and i=4 samples
            // 1/4. The first segment uses the trail's startColor instead.
            Color fromColor = _trail.colorGradient.Evaluate((float)(count - i) / (count - 1));
            if (i == 1) fromColor = _trail.startColor;

            _quad[0] = UIVertex.simpleVert;
            _quad[0].color = fromColor;
            _quad[0].uv0 = Vector2.zero;

            _quad[1] = UIVertex.simpleVert;
            _quad[1].color = fromColor;
            _quad[1].uv0 = new Vector2(0, 1);

            _quad[2] = UIVertex.simpleVert;
            _quad[2].color = fromColor;
            _quad[2].uv0 = new Vector2(1, 1);

            _quad[3] = UIVertex.simpleVert;
            _quad[3].color = fromColor;
            _quad[3].uv0 = new Vector2(1, 0);

            // Points are reduced to 2D and made relative to this object's world position; z is
            // dropped.
            Vector2 transformPos = _transform.position;
            Vector2 pos1 = _trail.GetPosition(i - 1);
            pos1 -= transformPos;

            Vector2 pos2 = _trail.GetPosition(i);
            pos2 -= transformPos;

            AnimationCurve pixelWidth = _trail.widthCurve;
            // Width is the curve sampled at i/count, scaled by startWidth. For example, a curve
            // value of 0.5 at 2/4 with startWidth 20 gives 10.
            float value = pixelWidth.Evaluate((float)i / count) * _trail.startWidth;
            if (!isStretch)
            {
                int length = 1;
                if (i > 1)
                {
                    // Stamp count is the Manhattan distance from the last drawn point divided by
                    // the width and floored, so 35 with width 10 gives 3. If the result is zero,
                    // the segment is skipped and lastPos1 stays put, so the distance carries over
                    // to the next segment.
                    length = Mathf.FloorToInt((Mathf.Abs(lastPos1.x - pos1.x) + Mathf.Abs(lastPos1.y - pos1.y)) / value);
                    if (length <= 0)
                    {
                        continue;
                    }
                }

                for (int k = 0; k < length; ++k)
                {
                    // Each stamp is a square with sides of 2*value, turned to the segment
                    // direction; offset1 runs along the segment and offset2 across it.
                    float angle = Mathf.Atan2(pos2.y - pos1.y, pos2.x - pos1.x);
                    float angle1 = angle + Mathf.PI / 2f;

                    Vector2 offset1 = new Vector2(Mathf.Cos(angle), Mathf.Sin(angle)) * value;
                    Vector2 offset2 = new Vector2(Mathf.Cos(angle1), Mathf.Sin(angle1)) * value;

                    // Stamps are spaced evenly from the last drawn point toward pos1, with
                    // k/length running from 0 up to just under 1.
                    Vector2 savePos1 = Vector2.Lerp(lastPos1, pos1, (float)k / length);

                    _quad[0].position = savePos1 - offset1 - offset2;
                    _quad[1].position = savePos1 - offset1 + offset2;
                    _quad[2].position = savePos1 + offset1 + offset2;
                    _quad[3].position = savePos1 + offset1 - offset2;

                    vh.AddUIVertexQuad(_quad);
                }
                lastPos1 = pos1;
            }
            else
            {
                // The angle is converted to degrees because RotatePointAroundPivot takes Euler
                // angles.
                float angle = Mathf.Atan2(pos2.y - pos1.y, pos2.x - pos1.x) * 180.0f / Mathf.PI;

                // Segments after the first reuse the previous quad's far edge as their near edge,
                // so neighbouring quads share corners and leave no gap at bends.
                if (i > 1)
                {
                    _quad[0].position = lastPos1;
                    _quad[1].position = lastPos2;
                }
                else
                {
                    _quad[0].position = pos1 + new Vector2(0, -value / 2);
                    _quad[1].position = pos1 + new Vector2(0, value / 2);

                    _quad[0].position = RotatePointAroundPivot(_quad[0].position, pos1, new Vector3(0, 0, angle));
                    _quad[1].position = RotatePointAroundPivot(_quad[1].position, pos1, new Vector3(0, 0, angle));
                }
                _quad[2].position = pos2 + new Vector2(0, value / 2);
                _quad[3].position = pos2 + new Vector2(0, -value / 2);

                _quad[2].position = RotatePointAroundPivot(_quad[2].position, pos2, new Vector3(0, 0, angle));
                _quad[3].position = RotatePointAroundPivot(_quad[3].position, pos2, new Vector3(0, 0, angle));

                // Stores corners 3 and 2 as the next segment's corners 0 and 1, which keeps the
                // winding order the same.
                lastPos1 = _quad[3].position;
                lastPos2 = _quad[2].position;

                vh.AddUIVertexQuad(_quad);
            }
        }
    }

    /// <summary>
    /// Rotates point about pivot by Euler angles; callers pass only a z angle, so this is a 2D
    /// rotation in the XY plane.
    /// </summary>
    public Vector3 RotatePointAroundPivot(Vector3 point, Vector3 pivot, Vector3 angles)
    {
        Vector3 dir = point - pivot; // get point direction relative to pivot
        dir = Quaternion.Euler(angles) * dir; // rotate it
        point = dir + pivot; // calculate rotated point
        return point;
    }

    /// <summary>
    /// The trail's points change without telling the UI system, so the mesh is forced to rebuild
    /// every frame in play mode only.
    /// </summary>
    void Update()
    {
        if (Application.isPlaying)
        {
            this.SetAllDirty();
        }
    }
}
