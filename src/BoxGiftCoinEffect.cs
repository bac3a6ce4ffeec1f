/*
 * Animates a coin image by cycling it through four loaded sprites. It swaps frames every 0.1
 * seconds of game time and resizes the image to each sprite's native size. StartEffect and
 * StopEffect only toggle a flag that Update checks, and the animation runs from the start because
 * the flag begins true.
 */
using System.Collections.Generic;
using UnityEngine;

public class BoxGiftCoinEffect : MonoBehaviour
{

    List<Sprite> spriteList;
    int curSpriteIndex;
    bool isPlayEffect = true;
    /// <summary>
    /// The time is in seconds of Time.time between frame swaps.
    /// </summary>
    float switchTime = 0.1f;
    float startTime;

    void Start()
    {
        spriteList = new List<Sprite>();
        Sprite spr = Util.GetPrefabSprite("CoinIcon1", "Sprite/CoinIcon1");
        spriteList.Add(spr);
        Sprite spr1 = Util.GetPrefabSprite("CoinIcon2", "Sprite/CoinIcon2");
        spriteList.Add(spr1);
        Sprite spr2 = Util.GetPrefabSprite("CoinIcon3", "Sprite/CoinIcon3");
        spriteList.Add (spr2);
        Sprite spr3 = Util.GetPrefabSprite("CoinIcon4", "Sprite/CoinIcon4");
        spriteList.Add(spr3);

        // The first sprite is displayed at once. The animation then continues from a random index
        // between 0 and 3, so several coins built together do not flip in step.
        gameObject.GetComponent<UnityEngine.UI.Image>().sprite = spriteList[0];
        curSpriteIndex = Random.Range(0, 4);
    }

    // Update is called once per frame
    void Update()
    {
        if (isPlayEffect)
        {
            // startTime begins at 0, so the first swap happens on the first frame where Time.time
            // has reached 0.1.
            if (Time.time - startTime >= switchTime)
            {
                if (curSpriteIndex >= spriteList.Count)
                {
                    curSpriteIndex = 0;
                }
                startTime = Time.time;
                gameObject.GetComponent<UnityEngine.UI.Image>().sprite = spriteList[curSpriteIndex];
                gameObject.GetComponent<UnityEngine.UI.Image>().SetNativeSize();
                // After a swap the index moves forward and wraps after the fourth sprite. From
                // index 3, it shows sprite 3 and then wraps to 0.
                curSpriteIndex++;
                if (curSpriteIndex >= spriteList.Count)
                {
                    curSpriteIndex = 0;
                }
            }
        }
    }

    //开始粒子
    public void StartEffect()
    {
        isPlayEffect = true;
    }
    //停止粒子
    public void StopEffect()
    {
        isPlayEffect = false;
    }

}
