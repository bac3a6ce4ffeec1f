/*
 * At startup, starts a FuseEffect on the assigned ball with white and zero, adding the component
 * first if the ball lacks one.
 */
using UnityEngine;
//自己用于直接给指定物体添加熔融特效的类
//用于静态物体的添加

public class FuseController : MonoBehaviour
{
    public GameObject ball;

    // Use this for initialization
    void Start()
    {
        Fuse(Color.white);
    }

    void Fuse(Color col)
    {
        // Reusing an existing FuseEffect keeps a second one from being attached.
        if (ball.GetComponent<FuseEffect>())
        {
            ball.GetComponent<FuseEffect>().StartEffect(col, 0);
        }
        else
        {
            ball.AddComponent<FuseEffect>();
            ball.GetComponent<FuseEffect>().StartEffect(col, 0);
        }
    }
}
