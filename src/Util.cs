/*
 * Provides static helpers shared across the game: number and time formatting, a cubic Bezier
 * point, string substitution, and lazy caches over Resources.Load for meshes, prefabs, sprites and
 * textures. The caches are static dictionaries created on first use and keyed by a caller-chosen
 * name rather than by the load path. ChangeLightCircle reads the chosen ball skin's definition and
 * lays out the glow images under a target's LightCon child.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using System;

public class Util : MonoBehaviour {
    public static Dictionary<string, Mesh> skinMeshDic;
    public static Dictionary<string, GameObject> objPrefabsDic;
    public static Dictionary<string, Sprite> spritePrefabsDic;
    public static Dictionary<string, Texture2D> texture2DPrefabsDic;
    public static string[] ChineseNum = new string[] { "0", "1", "2", "3", "4", "5", "6", "7", "8", "9" };

	/// <summary>
	/// 缩写金币数字
	/// </summary>
	public static string NumToString(int _num)
    {
        // Works on the decimal digits. Fewer than 4 digits print as they are. With 4–6 digits it
        // keeps the digits above the thousands and adds K, with 7–9 it adds M, and with 10–12 it
        // adds G; one more digit follows a point unless that digit is 0. Example: 12345 has 5
        // digits, keeps "12", and the next digit 3 gives "12.3K". 1990 gives "1.9K" because the
        // digit is cut, not rounded, and 2050 gives "2K".
        char[] _charArr = _num.ToString().ToCharArray();
        string _str = "";
        if (_charArr.Length < 4)
        {
            for (int i = 0; i < _charArr.Length; i++)
            {
                _str += _charArr[i].ToString();
            }
        }
        else if (_charArr.Length >= 4 && _charArr.Length < 7)
        {
            for (int i = 0; i < _charArr.Length - 3; i++)
            {
                _str += _charArr[i].ToString();
                // The index length-4 is the last kept digit, so the decimal shown is the first
                // dropped digit.
                if (i == _charArr.Length - 4 && _charArr[i + 1].ToString() != "0")
                {
                    _str += "." + _charArr[i + 1].ToString();
                }
            }
            _str += "K";
        }
        else if (_charArr.Length >= 7 && _charArr.Length < 10)
        {
            for (int i = 0; i < _charArr.Length - 6; i++)
            {
                _str += _charArr[i].ToString();
                if (i == _charArr.Length - 7 && _charArr[i + 1].ToString() != "0")
                {
                    _str += "." + _charArr[i + 1].ToString();
                }
            }
            _str += "M";
        }
        else if (_charArr.Length >= 10 && _charArr.Length < 13)
        {
            for (int i = 0; i < _charArr.Length - 9; i++)
            {
                _str += _charArr[i].ToString();
                if (i == _charArr.Length - 10 && _charArr[i + 1].ToString() != "0")
                {
                    _str += "." + _charArr[i + 1].ToString();
                }
            }
            _str += "G";
        }
        return _str;
    }

    public static double GetTimeStamp()
    {
        TimeSpan ts = System.DateTime.UtcNow - new System.DateTime(1970, 1, 1, 0, 0, 0, 0);
        // Convert.ToInt64 rounds the milliseconds to the nearest whole number, then integer
        // division by 1000 truncates to whole seconds, returned as a double with no fraction. For
        // 1500.6 ms this gives 1501, then 1.
        return System.Convert.ToInt64(ts.TotalMilliseconds) / 1000;
    }

	public static double GetTimeStampMills()
    {
        TimeSpan ts = System.DateTime.UtcNow - new System.DateTime(1970, 1, 1, 0, 0, 0, 0);
        // Elapsed UTC time since the Unix epoch, rounded to whole milliseconds.
        return System.Convert.ToInt64(ts.TotalMilliseconds);
    }

	public static Vector3 GetCurveCoefficient(Vector3 b0, Vector3 b1,
											Vector3 b2, Vector3 b3, float t)
	{
		// De Casteljau evaluation of the cubic Bezier with control points b0..b3: three linear
		// interpolations, then two, then one. t = 0 returns b0, t = 1 returns b3, and t = 0.5
		// returns (b0 + 3b1 + 3b2 + b3) / 8.
		Vector3 Q0 = (1 - t) * b0 + t * b1;
		Vector3 Q1 = (1 - t) * b1 + t * b2;
		Vector3 Q2 = (1 - t) * b2 + t * b3;
		Vector3 Q00 = (1 - t) * Q0 + t * Q1;
		Vector3 Q11 = (1 - t) * Q1 + t * Q2;
		Vector3 B = (1 - t) * Q00 + t * Q11;

		return B;
	}

	/// <summary>
	/// 秒--> 时分秒
	/// </summary>
	public static string GetTimeFormat(int _totalSeconds)
    {
        int _s = 0; string _S = "";
        int _m = 0; string _M = "";
        int _h = 0; string _H = "";

        // Splits the total into hours, remaining minutes and seconds, each padded to two digits:
        // 3725 gives 1, 2, 5 and "01:02:05". Hours are not capped, so 360000 seconds prints
        // "100:00:00".
        _h = _totalSeconds / 3600;
        _m = (_totalSeconds - _h * 3600) / 60;
        _s = _totalSeconds - _h * 3600 - _m * 60;
        if (_h < 10)
        {
            _H = "0" + _h.ToString();
        }
        else
        {
            _H = _h.ToString();
        }

        if (_m < 10)
        {
            _M = "0" + _m.ToString();
        }
        else
        {
            _M = _m.ToString();
        }

        if (_s < 10)
        {
            _S = "0" + _s.ToString();
        }
        else
        {
            _S = _s.ToString();
        }

        return _H + ":" + _M + ":" + _S;
    }

    /// <summary>
    /// 数字 --> 中文
    /// </summary>
    public static string NumToChinese(int _digit)
    {
        // Indexes ChineseNum directly, so only 0 to 9 are valid; any other value throws
        // IndexOutOfRangeException.
        return ChineseNum[_digit];
    }

    public static int SpecificDateNum()
    {
        DateTime _time = DateTime.Now;
        // Packs the local date as year*10000 + month*100 + day, a number whose integer order
        // matches calendar order.
        return _time.Year * 10000 + _time.Month * 100 + _time.Day;
    }

    public static string substitute(string str, string var)
    {
        // Null and empty input both yield "". Otherwise every "{0}" in str is replaced by var, not
        // only the first.
        if (str == null || str == "")
        {
            return "";
        }

        str = str.Replace("{0}", var);

        return str;
    }
	/// <summary>
	/// 获取皮肤模型（缓存避免多次读取）
	/// </summary>
	public static Mesh GetGameBallMesh(string _skinName, string _meshPath)
    {
        // The key is _skinName, not the path, so the path given the first time a name loads
        // successfully decides what later calls with that name return. The same holds for the
        // other caches below.
        if (skinMeshDic == null)
        {
			skinMeshDic = new Dictionary<string,  Mesh>();
        }
		Mesh _mesh;
		skinMeshDic.TryGetValue(_skinName, out _mesh);
		// A failed load caches null, so the next call for that name loads again and replaces it.
		if (_mesh == null) {
			_mesh = Resources.Load<Mesh>(_meshPath);
			skinMeshDic[_skinName] = _mesh;
		}
		
        return _mesh;
    }

	/// <summary>
	/// 获取预制体（缓存避免多次读取）
	/// </summary>
	public static GameObject GetObjPrefabs(string _name, string _path)
    {
        if (objPrefabsDic == null)
        {
			objPrefabsDic = new Dictionary<string, GameObject>();
        }
        GameObject _prefab;
        objPrefabsDic.TryGetValue(_name, out _prefab);
        if (_prefab == null)
        {
            _prefab = Resources.Load<GameObject>(_path);
            objPrefabsDic[_name] = _prefab;
        }
        return _prefab;
    }

    public static Sprite GetSpritePrefabs(string _name, string _path)
    {
        if (spritePrefabsDic == null)
        {
			spritePrefabsDic = new Dictionary<string,Sprite>();
        }
		Sprite _sprite;
		spritePrefabsDic.TryGetValue(_name, out _sprite);
        if (_sprite == null)
        {
			_sprite = Resources.Load<Sprite>(_path);
			spritePrefabsDic[_name] = _sprite;
        }
        return _sprite;
    }

    public static Sprite GetPrefabSprite(string _name, string _path)
    {
        // Shares spritePrefabsDic with GetSpritePrefabs, so a name cached by either method is
        // returned by both, whichever loaded it first.
        if (spritePrefabsDic == null)
        {
            spritePrefabsDic = new Dictionary<string, Sprite>();
        }
        Sprite _sprite;
        spritePrefabsDic.TryGetValue(_name, out _sprite);
        if (_sprite == null)
        {
            // Loads a prefab and takes the sprite from its SpriteRenderer instead of loading a
            // Sprite asset; only the sprite is cached, not the prefab.
            _sprite = Resources.Load<GameObject>(_path).GetComponent<SpriteRenderer>().sprite;
            spritePrefabsDic[_name] = _sprite;
        }
        return _sprite;
    }
	public static Texture2D GetTexture2DPrefabs(string _name, string _path)
    {
        if (texture2DPrefabsDic == null)
        {
            texture2DPrefabsDic = new Dictionary<string, Texture2D>();
        }
        Texture2D _texture;
        texture2DPrefabsDic.TryGetValue(_name, out _texture);
        if (_texture == null)
        {
            _texture = Resources.Load<Texture2D>(_path);
            texture2DPrefabsDic[_name] = _texture;
        }
        return _texture;
    }

    //切换外发光圈
    public static void ChangeLightCircle(GameObject tar, string _SkinName = "")
    {
        // The glow container is shown when the chosen skin's definition has IsLightCircle equal to
        // 1, or when any skin name is passed; otherwise it is hidden. Only three names get a
        // layout below. Any other name, including "" with a glowing skin, just activates LightCon
        // and leaves the child images as they were.
        if (GameDefManager.INSTANCE.GetSkinDefById(StrangeIocUtils.GetInstance<Model>().GetChoiceBallSkin("")).IsLightCircle==1 || _SkinName!="")
        {
            GameObject bg = tar.transform.Find("LightCon").Find("LightBig").gameObject;
			GameObject mid = tar.transform.Find("LightCon").Find("LightMiddle").gameObject;
			GameObject other = tar.transform.Find("LightCon").Find("LightSmall").gameObject;
            tar.transform.Find("LightCon").gameObject.SetActive(true);
            
            if (_SkinName == "Ball_CorrectUvs" || _SkinName== "danqiu2")
            {
                Vector3 pos = new Vector3(-45,55,-200);
                bg.transform.localPosition = pos;
                bg.transform.GetComponent<RectTransform>().sizeDelta = new Vector2(66.7f, 58.4f);
                // Color is a struct, so it is copied, its alpha is changed, and the copy is
                // assigned back. Assigning to .a on the property directly would not compile.
                Color color = bg.GetComponent<Image>().color;
                color.a = 1;
                bg.GetComponent<Image>().color = color;
                bg.transform.localScale = new Vector3(1, 1, 1);
                bg.transform.localRotation = Quaternion.Euler(0, 0, 0);

                // This layout uses only the big and small glows and hides the middle one.
                mid.SetActive(false);

                pos = new Vector3(52, -54, -200);
                other.transform.localPosition = pos;
                other.transform.GetComponent<RectTransform>().sizeDelta = new Vector2(55.2f, 47.1f);
                color = other.GetComponent<Image>().color;
                color.a = 1;
                other.GetComponent<Image>().color = color;
                other.transform.localScale = new Vector3(1, 1, 1);
                other.transform.localRotation = Quaternion.Euler(0, 0, 0);


            }
            else if (_SkinName == "XYX_tangguo_beike")
            {
                Vector3 pos = new Vector3(-37, 75, -200);
                bg.transform.localPosition = pos;
                bg.transform.GetComponent<RectTransform>().sizeDelta = new Vector2(41.1f, 35.1f);
                Color color = bg.GetComponent<Image>().color;
                color.a = 1;
                bg.GetComponent<Image>().color = color;
                bg.transform.localScale = new Vector3(1, 1, 1);
                bg.transform.localRotation = Quaternion.Euler(0,0,0);

                mid.SetActive(true);
                pos = new Vector3(-78, 28, -200);
                mid.transform.localPosition = pos;
                mid.transform.GetComponent<RectTransform>().sizeDelta = new Vector2(37.9f, 48.5f);
                color = mid.GetComponent<Image>().color;
                color.a = 0.6f;
                mid.GetComponent<Image>().color = color;
                mid.transform.localScale = new Vector3(0.8f, 0.8f, 1);
                mid.transform.localRotation = Quaternion.Euler(0, 0, -1.894f);

                pos = new Vector3(66.8f, -67.1f, -200);
                other.transform.localPosition = pos;
                other.transform.GetComponent<RectTransform>().sizeDelta = new Vector2(44.3f, 30.7f);
                color = other.GetComponent<Image>().color;
                color.a = 0.6f;
                other.GetComponent<Image>().color = color;
                other.transform.localScale = new Vector3(0.9f, 0.9f, 1);
                other.transform.localRotation = Quaternion.Euler(0, 0, 16.251f);
            }
            else if(_SkinName == "XYX_tangguo_huaban")
            {
                Vector3 pos = new Vector3(-35, 64, -200);
                bg.transform.localPosition = pos;
                bg.transform.GetComponent<RectTransform>().sizeDelta = new Vector2(60.7f, 54.7f);
                Color color = bg.GetComponent<Image>().color;
                color.a = 1;
                bg.GetComponent<Image>().color = color;
                bg.transform.localScale = new Vector3(1, 1, 1);
                bg.transform.localRotation = Quaternion.Euler(0, 0, 0);

                mid.SetActive(false);

                pos = new Vector3(44, -73, -200);
                other.transform.localPosition = pos;
                other.transform.GetComponent<RectTransform>().sizeDelta = new Vector2(43.3f, 30.7f);
                color = other.GetComponent<Image>().color;
                color.a = 0.6f;
                other.GetComponent<Image>().color = color;
                other.transform.localScale = new Vector3(0.9f, 0.9f, 1);
                other.transform.localRotation = Quaternion.Euler(0, 0, 16.251f);
            }
        }
        else
        {
            tar.transform.Find("LightCon").gameObject.SetActive(false);
        }
    }
}
