/*
 * Draws underlines under a UI Text by adding one child Image per rendered line, each a solid
 * texture in the text's colour. Update waits until the text generator has laid out at least one
 * line, then rebuilds whenever the character count changes. GetLineMsg measures each line from the
 * generator's character cursor positions. DrawUnderline destroys the old children and textures and
 * builds new ones. OnPointerDown and OnPointerUp scale the underline alpha by 0.7 and back.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

public class TextUnderLine : MonoBehaviour {

    struct LineMsg
    {
        public Color _color;
        public float _width;
        public float _height;
        public Vector3 _angle;
        public Vector3 _position;
        public Vector3 _offset;
        public Vector2 _pivot;
    }

    Text _text;

    private List<Image> lstImg = new List<Image>();
    /// <summary>
    /// Only the count is compared, so an edit that keeps the same number of characters does not
    /// redraw.
    /// </summary>
    private int oldCharacterCount;

    private Action clickEvent;
    private bool isStart = false;
    public Action ClickEvent
    {
        get { return clickEvent ; }
        set { clickEvent = value; }
    }

    // Use this for initialization
    void Start () {
        _text = this.transform.GetComponent<Text>();
	}
	
	// Update is called once per frame
	void Update () {
        // The generator reports no lines until the text has been laid out, which may happen after
        // Start.
        if (_text.cachedTextGenerator.lineCount > 0 && !isStart)
        {
            isStart = true;
            oldCharacterCount = _text.cachedTextGenerator.characterCount;
            List<LineMsg> lstLineMsg = GetLineMsg();
            DrawUnderline(lstLineMsg);
        }

        if (isStart && oldCharacterCount != _text.cachedTextGenerator.characterCount)
        {
            oldCharacterCount = _text.cachedTextGenerator.characterCount;
            List<LineMsg> lstLineMsg = GetLineMsg();
            DrawUnderline(lstLineMsg);
        }
    }

    private List<LineMsg> GetLineMsg()
    {
        List<LineMsg> lstLineMsg = new List<LineMsg>();
        for (int i = 0; i < _text.cachedTextGenerator.lineCount; i++)
        {
            // cursorPos is the top-left of the line's first character. Subtracting the line height
            // gives the line's bottom, where the underline is placed.
            Vector2 pos = _text.cachedTextGenerator.characters[_text.cachedTextGenerator.lines[i].startCharIdx].cursorPos;
            LineMsg m = new LineMsg()
            {
                _color = _text.color,
                _height = _text.fontSize / 10 == 0 ? 1 : _text.fontSize / 10,
                _width = GetLineWidth(_text.cachedTextGenerator.lines[i].startCharIdx, _text.cachedTextGenerator.characters),
                _position = new Vector3(pos.x, pos.y - _text.cachedTextGenerator.lines[i].height, 0),
                _pivot = GetLinePivot(_text.alignment)
            };
            lstLineMsg.Add(m);
        }
        return lstLineMsg;
    }

    /// <summary>
    /// Scans from the line's first character until a cursor x is smaller than the one before it,
    /// which marks a wrap to the next line. It returns the last character's x minus the start x, or
    /// uses the final character when the text ends first. For example, x values 0, 10, 20 and then
    /// 0 give a width of 20. The width reaches the last character's left edge, not its right edge.
    /// </summary>
    private float GetLineWidth(int startCharIdx, IList<UICharInfo> chs)
    {
        float lineWidth = 0;
        float startX = chs[startCharIdx].cursorPos.x;
        for (int i = startCharIdx; i < chs.Count - 1; i++)
        {
            if (chs[i].cursorPos.x > chs[i + 1].cursorPos.x)
            {
                lineWidth = chs[i].cursorPos.x - startX;
                break;
            }
            else if (chs.Count - 1 == i + 1)
            {
                lineWidth = chs[i + 1].cursorPos.x - startX;
                break;
            }
        }
        return lineWidth;
    }

    /// <summary>
    /// The underline's pivot matches the text's alignment, so it grows from the same side.
    /// TextAnchor has only these nine values, so the default branch is not reached.
    /// </summary>
    private Vector2 GetLinePivot(TextAnchor alignment)
    {
        switch (alignment)
        {
            case TextAnchor.LowerLeft:
                return new Vector2(0, 0);
            case TextAnchor.LowerCenter:
                return new Vector2(0.5f, 0);
            case TextAnchor.LowerRight:
                return new Vector2(1, 0);
            case TextAnchor.MiddleLeft:
                return new Vector2(0, 0.5f);
            case TextAnchor.MiddleCenter:
                return new Vector2(0.5f, 0.5f);
            case TextAnchor.MiddleRight:
                return new Vector2(1f, 0.5f);
            case TextAnchor.UpperLeft:
                return new Vector2(0, 1);
            case TextAnchor.UpperCenter:
                return new Vector2(0.5f, 1);
            case TextAnchor.UpperRight:
                return new Vector2(1, 1);
            default:
                return Vector2.zero;
        }
    }

    private void DrawUnderline(List<LineMsg> lstLineMsg)
    {
        // Destroy takes effect after the frame, so childCount and the indexes stay stable during
        // the loop. Every child is removed, not only underlines.
        for (int t = 0; t < this.transform.childCount; t++)
        {
            Destroy(this.transform.GetChild(t).gameObject);
        }
        // Textures and sprites made at runtime are not freed with their GameObject, so they are
        // destroyed explicitly.
        for (int t = 0; t < lstImg.Count; t++)
        {
            Destroy(lstImg[t].sprite.texture);
            Destroy(lstImg[t].sprite);
        }
        lstImg.Clear();
        for (int i = 0; i < lstLineMsg.Count; i++)
        {
            GameObject _imgMask = new GameObject();
            _imgMask.transform.SetParent(this.transform, false);
            _imgMask.transform.name = "underline" + i;
            lstImg.Add(_imgMask.AddComponent<Image>());
            lstImg[i].rectTransform.pivot = lstLineMsg[i]._pivot;

            // Width and height are truncated to whole pixels, with a minimum of 1 (a line of only its
            // last character has width 0). Height is fontSize / 10, so size 36 gives 3 and size 8 gives 1.
            Texture2D texture = new Texture2D(Math.Max(1, (int)lstLineMsg[i]._width), (int)lstLineMsg[i]._height, TextureFormat.ARGB32, false);
            // Each pixel of the new texture is set to the text colour, giving a solid bar.
            Color[] colors = texture.GetPixels();
            for (int j = 0; j < colors.Length; j++)
            {
                colors[j] = lstLineMsg[i]._color;
            }
            texture.SetPixels(colors);
            texture.Apply();
            lstImg[i].sprite = Sprite.Create(texture, new Rect(0, 0, texture.width, texture.height), Vector2.zero);

            // The image takes the sprite's native size, so the bar's size follows the texture's
            // pixel width and height.
            lstImg[i].SetNativeSize();
            lstImg[i].rectTransform.sizeDelta = new Vector2(lstImg[i].rectTransform.sizeDelta.x, lstImg[i].rectTransform.sizeDelta.y);

            float posX = lstLineMsg[i]._position.x;
            // Centred text puts the underline at x 0, and its 0.5 pivot centres it on the text.
            if (_text.alignment == TextAnchor.LowerCenter || _text.alignment == TextAnchor.UpperCenter || _text.alignment == TextAnchor.MiddleCenter)
            {
                posX = 0;
            }
            if (_text.alignment == TextAnchor.LowerRight || _text.alignment == TextAnchor.UpperRight || _text.alignment == TextAnchor.MiddleRight)
            {
                // Right-aligned text has pivot x 1, so adding the width puts the right edge at the
                // line's end. A line starting at x -50 with width 80 ends at 30.
                posX += lstLineMsg[i]._width;
            }
            lstImg[i].rectTransform.anchoredPosition = new Vector2(posX, lstLineMsg[i]._position.y);
        }
    }

    /// <summary>
    /// Alpha is multiplied by 0.7 while the pointer is down, then divided by 0.7 in OnPointerUp.
    /// The texture stores 8-bit channels, so the restored value can differ slightly from the
    /// original.
    /// </summary>
    public void OnPointerDown(PointerEventData eventData)
    {
        for (int i = 0; i < lstImg.Count; i++)
        {
            Color[] colors = lstImg[i].sprite.texture.GetPixels();
            for (int j = 0; j < colors.Length; j++)
            {
                colors[j] = new Color(colors[j].r, colors[j].g, colors[j].b, colors[j].a * 0.7f);
            }
            lstImg[i].sprite.texture.SetPixels(colors);
            lstImg[i].sprite.texture.Apply();
        }
    }

    public void OnPointerUp(PointerEventData eventData)
    {
        for (int i = 0; i < lstImg.Count; i++)
        {
            Color[] colors = lstImg[i].sprite.texture.GetPixels();
            for (int j = 0; j < colors.Length; j++)
            {
                colors[j] = new Color(colors[j].r, colors[j].g, colors[j].b, colors[j].a / 0.7f);
            }
            lstImg[i].sprite.texture.SetPixels(colors);
            lstImg[i].sprite.texture.Apply();
        }
    }
}
