/*
 * At startup, gives the Ball_Gem_0 child of test1 a new material that uses its current shader and
 * the assigned texture.
 */
using UnityEngine;

internal class GuiDrawParams
{
    public Color _color;
    public Vector3 _position;
    public float _width;
    public float _height;
    public Vector2 _privot;
}

public class ReplaceMesh : MonoBehaviour
{
    public GameObject test1;
    public Texture textture;
    // Start is called before the first frame update
    void Start()
    {

        // Assigning a new Material built from this shader changes only this renderer, not other
        // objects that share its material.
        Material material = new Material(test1.transform.Find("Ball_Gem_0").GetComponent<MeshRenderer>().material.shader);
        material.mainTexture = textture;
        test1.transform.Find("Ball_Gem_0").GetComponent<MeshRenderer>().material = material;
        Debug.Log("测试单独替换某个材质球的材质,不实例化则为全局所有替换");
    }
}
