/*
 * Resets the raw image's UV rectangle on every rect size change, so the texture repeats in
 * proportion to the rect instead of stretching.
 */
using UnityEngine;
using UnityEngine.UI;

[AddComponentMenu("UI/TiledImage")]
public class TiledImage : RawImage
{
    protected override void OnRectTransformDimensionsChange()
    {
        base.OnRectTransformDimensionsChange();
        var size = rectTransform.sizeDelta;
        uvRect = new Rect(0, 0, size.x / texture.width * canvas.scaleFactor, size.y / texture.height * canvas.scaleFactor);
    }
}
