/*
 * Plays the merge effect on a ball's root object. It fires a SnowBomb particle burst, runs a
 * coloured BallBg ring animation on the CanvasBg canvas, and, when batterNum is above 0, plays the
 * BallEffect frame animation. It then restarts the Ball_Gem_0 rotate clip, plays a sound and
 * triggers a haptic. Each helper is created on the first StartEffect and reused afterward. The
 * BallEffect object destroys itself after playing, so Unity's null check sees it as gone and it is
 * rebuilt next time. Speeds scale with batterNum: 1.1, 1.2, 1.3 and 1.4 for 1, 2, 3, and 4 or
 * more. A child named Ball_Gem_0 must exist.
 */
using UnityEngine;
using UnityEngine.UI;
using MoreMountains.NiceVibrations;

public class FuseEffect : MonoBehaviour {

    GameObject fuseEffect;

    GameObject fuseCirclebg;

    GameObject fuseCircleAddBg;

    Animation ballAnimation;

    public void StartEffect(Color color, int batterNum = 0)
    {
        if (fuseEffect == null)
        {
            CreateSnowBombEffect();
        }

        if (fuseCirclebg == null)
        {
            CreateFuseCirceBg();
        }

        if (fuseCircleAddBg == null)
        {
            CreateFuseAddBg();
        }

        SetSnowBombEffectInit();

     
        float speed = 1;

        if (batterNum > 3)
        {
            speed = 1.4f;
        }
        else if (batterNum > 2)
        {
            speed = 1.3f;
        }
        else if (batterNum > 1)
        {
            speed = 1.2f;
        }
        else if (batterNum > 0)
        {
            speed = 1.1f;
        }

        // Shorter lifetime and faster particles at higher batterNum. For batterNum 2, the lifetime
        // is 0.5 / 1.2 ≈ 0.417 s and the speed is 10.66 × 1.2 ≈ 12.79.
        fuseEffect.GetComponent<ParticleSystem>().startLifetime = 0.5f / speed;
        fuseEffect.GetComponent<ParticleSystem>().startSpeed = 10.66f * speed;
        ParticleSystem.MainModule mainModule = fuseEffect.GetComponent<ParticleSystem>().main;
        mainModule.startColor = new ParticleSystem.MinMaxGradient(color);

        fuseEffect.GetComponent<ParticleSystem>().Play();




        SetFuseCircleBgInit();

        if (batterNum > 0)
        {
            // The frame animation only plays when batterNum is above 0.
            fuseCircleAddBg.GetComponent<BallEffect>().play(color);
        }


        ballAnimation = fuseCirclebg.GetComponent<Animation>();

        // Every state on the ring's Animation gets the same multiplier as the particles.
        foreach (AnimationState state in ballAnimation)
        {


            float speed1 = 1;

            state.speed = speed1;
            if (batterNum > 3)
            {
                state.speed = speed1 * 1.4f;
            }
            else if (batterNum > 2)
            {
                state.speed = speed1 * 1.3f;
            }
            else if (batterNum > 1)
            {
                state.speed = speed1 * 1.2f;
            }
            else if (batterNum > 0)
            {
                state.speed = speed1 * 1.1f;
            }

        }

        fuseCirclebg.GetComponent<Animation>().Play();
        fuseCirclebg.GetComponent<Image>().color = color;

        // Called without batterNum, so the gem rotation always runs at speed 1.
        StartOnlyRotate();

        AudioManager.Instance.PlayEffectSound(AudioManager.Instance.FuseClip);
        MMVibrationManager.TransientHaptic(0.5f, 0.05f, false, null, -1);
    }

    void SendEffektCallBack()
    {
       
    }

    void CreateSnowBombEffect()
    {
        fuseEffect = Util.GetObjPrefabs("SnowBomb",
            "Effect/SnowBomb");
         fuseEffect = Instantiate(fuseEffect);
        fuseEffect.name = "SnowBomb";
        fuseEffect.transform.SetParent(this.gameObject.transform);

        // The burst is parented to the ball and sits at the gem's local position.
        fuseEffect.transform.localPosition = gameObject.transform.Find("Ball_Gem_0").localPosition;

    }

    void SetSnowBombEffectInit()
    {
        fuseEffect.transform.localScale = new Vector3(0.18f, 0.18f, 0.18f);

        fuseEffect.transform.localPosition = gameObject.transform.Find("Ball_Gem_0").localPosition;

    }

    void CreateFuseCirceBg()
    {
        fuseCirclebg = Util.GetObjPrefabs("BallBg",
            "Effect/BallBg");

        fuseCirclebg = Instantiate(fuseCirclebg);
        fuseCirclebg.name = "BallBg";
        // The ring is parented to the CanvasBg canvas rather than the ball, so it does not follow
        // the ball. SetFuseCircleBgInit moves it into place on every play.
        fuseCirclebg.transform.SetParent(GameObject.FindGameObjectWithTag("CanvasBg").transform);

        fuseCirclebg.transform.localPosition = new Vector3(gameObject.transform.localPosition.x,gameObject.transform.localPosition.y, 0);

        fuseCirclebg.transform.localScale = new Vector3(1, 1, 1);
    
    }

    void SetFuseCircleBgInit()
    {
       
        // The gem offset is scaled by the root's scale. With root x 100, gem x 10 and scale 2, x
        // is 120.
        float x = gameObject.transform.localPosition.x + gameObject.transform.Find("Ball_Gem_0").localPosition.x *
                  gameObject.transform.localScale.x;

        float y = gameObject.transform.localPosition.y + gameObject.transform.Find("Ball_Gem_0").localPosition.y *
                  gameObject.transform.localScale.y;
        fuseCirclebg.transform.localPosition = new Vector3(x, y, 0);
    }

    void CreateFuseAddBg()
    {
        fuseCircleAddBg = Util.GetObjPrefabs("BallEffect", "Effect/BallEffect");

        fuseCircleAddBg = Instantiate(fuseCircleAddBg);
        fuseCircleAddBg.name = "BallEffect";
        fuseCircleAddBg.transform.SetParent(this.gameObject.transform);

        fuseCircleAddBg.transform.localPosition = gameObject.transform.Find("Ball_Gem_0").localPosition;

        fuseCircleAddBg.transform.localScale = new Vector3(1,1,1);
    }



    /// <summary>
    /// 小球飞出的时候播放小球发光
    /// </summary>
    public void StartOnlySnow()
    {
        // Plays only the burst and then destroys Ball_Gem_0 at the end of the frame. The other
        // methods here look that child up by name.
        if (fuseEffect == null)
        {
            CreateSnowBombEffect();
        }

        fuseEffect.transform.localScale = new Vector3(0.18f, 0.18f, 0.18f);

        SetSnowBombEffectInit();

        fuseEffect.GetComponent<ParticleSystem>().Play();

        Destroy(gameObject.transform.Find("Ball_Gem_0").gameObject);
    }

    /// <summary>
    /// 小球选择皮肤的时候播放小球圆光旋转
    /// </summary>
    public void StartOnlyRotate(int batterNum= 0)
    {
        // Turns on the gem's LightCon child only when the chosen skin's definition has
        // IsLightCircle equal to 1 and the child exists and is inactive.
        if (GameDefManager.INSTANCE.GetSkinDefById(StrangeIocUtils.GetInstance<Model>().GetChoiceBallSkin("")).IsLightCircle == 1 && gameObject.transform.Find("Ball_Gem_0").Find("LightCon") != null && !gameObject.transform.Find("Ball_Gem_0").Find("LightCon").gameObject.activeSelf)
        {
            gameObject.transform.Find("Ball_Gem_0").Find("LightCon").gameObject.SetActive(true);
        }

        // Swaps in the ball_rotate clip once, with WrapMode.Once, so each Play runs it a single
        // time.
        if (gameObject.transform.Find("Ball_Gem_0").GetComponent<Animation>().clip.name != "ball_rotate")
        {
            gameObject.transform.Find("Ball_Gem_0").GetComponent<Animation>().clip = gameObject
                .transform.Find("Ball_Gem_0")
                .GetComponent<Animation>()
                .GetClip("ball_rotate");

            gameObject.transform.Find("Ball_Gem_0").GetComponent<Animation>().clip.wrapMode = WrapMode.Once;
        }

        // Stopping first makes the following Play restart the clip from the beginning.
        gameObject.transform.Find("Ball_Gem_0").GetComponent<Animation>().Stop();

        ballAnimation = gameObject.transform.Find("Ball_Gem_0").GetComponent<Animation>();
        foreach (AnimationState state in ballAnimation)
        {


            float speed1 = 1;

            state.speed = speed1;
            if (batterNum > 3)
            {
                state.speed = speed1 * 1.4f;
            }
            else if (batterNum > 2)
            {
                state.speed = speed1 * 1.3f;
            }
            else if (batterNum > 1)
            {
                state.speed = speed1 * 1.2f;
            }
            else if (batterNum > 0)
            {
                state.speed = speed1 * 1.1f;
            }

        }

        gameObject.transform.Find("Ball_Gem_0").GetComponent<Animation>().Play();
    }
}
