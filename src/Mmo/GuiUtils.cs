/*
 * Helpers for Unity UI work: converting packed RGB integers to colours, toggling or destroying
 * objects and their children, setting text and sprites on found components, and measuring a
 * RectTransform's rectangle. Most helpers look up a component on the given object or its children
 * and change it only when one is found, so a missing Text or Image is a silent no-op.
 * GetRectInCanvas is the only multi-step routine: it maps the target's centre from world to
 * canvas-local space, then derives corners in three coordinate conventions.
 */
using UnityEngine;
using System;
using UnityEngine.UI;

namespace Mmo
{
    public static class GuiUtils
    {
        /// <summary>
        /// Formats the integer as lowercase hex padded to six digits, e.g. 0xFF00 becomes "#00ff00"
        /// and parses as opaque green.
        /// </summary>
        public static Color RgbToColor(int rgb)
        {
            ColorUtility.TryParseHtmlString("#" + Convert.ToString(rgb, 16).PadLeft(6, '0'), out var color);
            return color;
        }

        public static void SetActive(Component target, bool state)
        {
            SetActive(target.gameObject, state);
        }

        public static void SetActive(GameObject target, bool state)
        {
            if (target != null)
                target.SetActive(state);
        }

        public static void SetChildText(GameObject target, string text)
        {
            Text textComponent = target.GetComponentInChildren<Text>();

            if (textComponent != null)
                textComponent.text = text;
        }

        public static void SetChildText(Component target, string text)
        {
            Text textComponent = target.GetComponentInChildren<Text>();

            if (textComponent != null)
                textComponent.text = text;
        }

        /// <summary>
        /// Accepts either an Image or a GameObject carrying one; any other object type leaves image
        /// null and nothing changes.
        /// </summary>
        public static void SetImageSource(UnityEngine.Object go, Sprite sprite)
        {
            Image image = null;

            if (go is Image)
                image = go as Image;

            if (go is GameObject)
                image = (go as GameObject).GetComponent<Image>();

            if (image != null)
                image.sprite = sprite;
        }

        public static void SetChildrenActive(GameObject target, bool state)
        {
            for (var i = 0; i < target.transform.childCount; i++)
            {
                target.transform.GetChild(i).gameObject.SetActive(state);
            }
        }

        public static void DestroyChildren(GameObject target)
        {
            // Destroy is deferred until the end of the frame, so childCount stays constant while
            // this loop runs.
            for (var i = 0; i < target.transform.childCount; i++)
            {
                UnityEngine.Object.Destroy(target.transform.GetChild(i).gameObject);
            }
        }

        public enum SpaceType
        {
            Canvas,
            Screen,
            AndroidScreen
        }

        /// <summary>
        ///获取target在canvas坐标系的坐标
        /// </summary>
        public static Rect GetRectInCanvas(RectTransform target, Canvas canvas, Camera camera, SpaceType type)
        {
            // Only the target's pivot position is projected; the rectangle is then built around it
            // from the rect size.
            Vector3 screenPos = camera.WorldToScreenPoint(target.position);
            RectTransformUtility.ScreenPointToLocalPointInRectangle(canvas.GetComponent<RectTransform>(), screenPos, camera,out var localPos);

            var scale = canvas.scaleFactor;
            var size = target.rect.size;
            Vector2 pos1 = localPos - size / 2;
            Vector2 pos2 = localPos + size / 2;
            // Corners and size are multiplied by the canvas scaleFactor to convert canvas units
            // into pixels.
            pos1 *= scale;
            pos2 *= scale;
            size *= scale;

            var res = new Vector2(Screen.width, Screen.height);
            // Adding half the resolution treats the canvas-local origin as the screen centre,
            // giving bottom-left-origin pixel coordinates.
            Vector2 scrPos1 = pos1 + res / 2;
            Vector2 scrPos2 = pos2 + res / 2;

            // Here y is flipped to a top-left origin, so the top edge (pos2.y) becomes the minimum
            // y; e.g. on 1080x1920 with pos1=(0,0) and pos2=(200,100), androidPos1 is (540,860).
            Vector2 androidPos1 = new Vector2(res.x / 2 + pos1.x, res.y / 2 - pos2.y);
            Vector2 androidPos2 = new Vector2(res.x / 2 + pos2.x, res.y / 2 - pos1.y);
            Debug.Log(string.Format("canvasPos: {0}, {1}", pos1, pos2));
            Debug.Log(string.Format("screenPos: {0}, {1}", scrPos1, scrPos2));
            Debug.Log(string.Format("androidPos: {0}, {1}", androidPos1, androidPos2));
            Debug.Log(string.Format("size: {0}", size));
            Debug.Log(string.Format("scaleFactor: {0}", scale));
            if (type == SpaceType.Canvas)
                return new Rect(pos1, size);
            if (type == SpaceType.Screen)
                return new Rect(scrPos1, size);
            if (type == SpaceType.AndroidScreen)
                return new Rect(androidPos1, size);
            // Reached only for a SpaceType value outside the three declared members.
            Debug.LogWarning("GetRectInCanvas error.");
            return Rect.zero;
        }
    }
}
