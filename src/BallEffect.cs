/*
 * A one-shot frame animation on a UI Image. Start loads four sprites; play tints the image and
 * starts stepping. Update then shows the next sprite every 0.1 s and destroys the object after the
 * last one, so each play lasts about 0.4 s.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class BallEffect : MonoBehaviour
{
    /// <summary>
    /// Seconds between frames.
    /// </summary>
    float timer = 0.1f;
    bool isMove = false;
    List<Sprite> ballEffectSprite;
    int curr;
    /// <summary>
    /// Starts at 0, so the first frame appears on the first Update after play.
    /// </summary>
    float lastTime;

    Color color;

	// Use this for initialization
	void Start ()
	{
	    ballEffectSprite = new List<Sprite>();
        Sprite sprite = Util.GetSpritePrefabs("ballEffect1",
            "Sprite/Sprite/effect_icon_1");
        ballEffectSprite.Add(sprite);

        Sprite sprite2 = Util.GetSpritePrefabs("ballEffect2",
            "Sprite/Sprite/effect_icon_2");
        ballEffectSprite.Add(sprite2);

        Sprite sprite3 = Util.GetSpritePrefabs("ballEffect3",
            "Sprite/Sprite/effect_icon_3");
        ballEffectSprite.Add(sprite3);

        Sprite sprite4 = Util.GetSpritePrefabs("ballEffect4",
            "Sprite/Sprite/effect_icon_4");
        ballEffectSprite.Add(sprite4);
    }

    public void PlayComplete(string str)
    {
        Destroy(gameObject);
    }

    public void PlayShowComplete(string str)
    {
        isMove = true;
    }

    public void play(Color color)
    {
        // play may run before Start, because the sprite list is only read in Update, and Start
        // runs before the first Update.
        curr = 0;

        this.color = color;

        gameObject.GetComponent<Image>().enabled = true;
        gameObject.GetComponent<Image>().color = this.color;

        PlayShowComplete("");


    }

    void Update()
    {
        if (isMove)
        {
            if (Time.time - lastTime >= timer)
            {
                if (curr >= ballEffectSprite.Count)
                {
                    curr = 0;
                }
                lastTime = Time.time;
                this.gameObject.GetComponent<Image>().sprite = ballEffectSprite[curr];
                gameObject.GetComponent<Image>().SetNativeSize();

                gameObject.GetComponent<Image>().color = this.color;

                curr = curr + 1;

                // Destroying here makes the animation play once. FuseEffect recreates the object
                // for its next effect.
                if (curr >= ballEffectSprite.Count)
                {
                    isMove = false;
                    PlayComplete("");
                }

            }
        }

    }
}
