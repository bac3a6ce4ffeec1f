/*
 * Drives the end of a round: it builds the target ball's look and lighting, flies the player's
 * ball onto it, and then runs a timed effect and cleanup chain. SetMissionVal must run before
 * SetBallView, because it fills the targetBall and lightTar fields that SetBallView, Update and
 * OpenLight read. SetBallView sets isMove, and Update then steps the ball each frame until it is
 * close enough to start the Invoke chain. Ball textures and colours come from the lists on the
 * GameMediator's view, and ball and skin defs come from GameDefManager.INSTANCE.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;
using System;
using MoreMountains.NiceVibrations;
using strange.extensions.dispatcher.eventdispatcher.api;
using strange.extensions.mediation.impl;

/// <summary>
/// Game view.
/// </summary>
public class GameView : View
{
	[Inject]
	public IEventDispatcher dispatcher{get;set;}

	[Inject]
	public GameOptions GameOptions{get;set;}

	[Inject]
	public Model model{get;set;}

	[Inject]
	public GameDefManager GameDefManager{get;set;}

	private GameObject scriptsController;

	/// <summary>
	/// Caches the ScriptsController object so VictoryFallStart can reach its VictoryFall component
	/// without another tag search.
	/// </summary>
	internal void Init()
	{
		
		scriptsController = GameObject.FindGameObjectWithTag("ScriptsController");	
	}

	/// <summary>
	/// 生成目标球
	/// </summary>
	/// <param name="index">Index.</param>
	internal void SetMissionVal(int index)
	{
        // targetBall comes from the game canvas, and the three lightTar objects are direct
        // children of the camera, which OpenLight drives. targetBallLight drives a separate trio
        // of lights under TargetLightCon.
        targetBall = GameObject.FindGameObjectWithTag("CanvasGame").transform.Find("TargetBallCon").Find("TargetBall").gameObject;
		lightTar1 = GameObject.FindGameObjectWithTag("GameCamera").transform.Find("ForwardLight").gameObject;
		lightTar2 = GameObject.FindGameObjectWithTag("GameCamera").transform.Find("LeftUpLight").gameObject;
		lightTar3 = GameObject.FindGameObjectWithTag("GameCamera").transform.Find("RightDownLight").gameObject;

        // The index is 1-based. For index 3, ballSkins[2] goes to material slot 1 and
        // ballColors[2] tints slot 0. Slot 0's texture is then picked by def 3's meshImg, also
        // 1-based, so a meshImg of 2 reads ballColorMeshSkins[1]. InitBallColors must have filled
        // ballColors first.
        targetBall.transform.Find("Ball_CorrectUvs_0").GetComponent<MeshRenderer>().materials[1].mainTexture = GameObject.FindGameObjectWithTag("ScriptsController").GetComponent<GameMediator>().view.ballSkins[index - 1];
        Color col = GameObject.FindGameObjectWithTag("ScriptsController").GetComponent<GameMediator>().view.ballColors[index - 1];
        targetBall.transform.Find("Ball_CorrectUvs_0").GetComponent<MeshRenderer>().materials[0].SetColor("_Color", col);

        int skinIndex = GameDefManager.INSTANCE.GetBallDef(index).meshImg;
        targetBall.transform.Find("Ball_CorrectUvs_0").GetComponent<MeshRenderer>().materials[0].mainTexture = GameObject.FindGameObjectWithTag("ScriptsController").GetComponent<GameMediator>().view.ballColorMeshSkins[skinIndex - 1];
        // Both light setups run after the materials are set: targetBallLight uses the default skin
        // from GameOptions, and OpenLight uses the skin the player chose in the model.
        Util.ChangeLightCircle(targetBall.transform.Find("Ball_CorrectUvs_0").gameObject, "Ball_CorrectUvs");
        //光照角度
        targetBallLight();

        OpenLight();
    }

    /// <summary>
    /// Entry i holds the colour of ball def i + 1, to match the 1-based lookups in
    /// SetMissionVal.
    /// </summary>
    internal void InitBallColors()
    {
        this.ballColors = new List<Color>();
        for (int i = 0; i < this.GameDefManager.GetBallDefList().Count; i++)
        {
            Color outcol;
            ColorUtility.TryParseHtmlString("#" + this.GameDefManager.GetBallDef(i + 1).meshColor, out outcol);
            this.ballColors.Add(outcol);
        }
    }

    /// <summary>
    /// A skinIndex of -1 means the target ball keeps its current look; any other value is 1-based
    /// like the index in SetMissionVal.
    /// </summary>
    internal void SetBallView(GameObject ball, int skinIndex = -1)
    {
        if (skinIndex != -1)
        {
            targetBall.transform.Find("Ball_CorrectUvs_0").GetComponent<MeshRenderer>().materials[1].mainTexture = GameObject.FindGameObjectWithTag("ScriptsController").GetComponent<GameMediator>().view.ballSkins[skinIndex - 1];
            Color col = GameObject.FindGameObjectWithTag("ScriptsController").GetComponent<GameMediator>().view.ballColors[skinIndex - 1];
            targetBall.transform.Find("Ball_CorrectUvs_0").GetComponent<MeshRenderer>().materials[0].SetColor("_Color", col);
            int _skinIndex = GameDefManager.INSTANCE.GetBallDef(skinIndex - 1).meshImg;
            targetBall.transform.Find("Ball_CorrectUvs_0").GetComponent<MeshRenderer>().materials[0].mainTexture = GameObject.FindGameObjectWithTag("ScriptsController").GetComponent<GameMediator>().view.ballColorMeshSkins[this.GameDefManager.GetBallDef(skinIndex).meshImg - 1];
        }

        // Making the gem kinematic, weightless, gravity-free and a trigger stops physics from
        // pushing the ball while Update moves it by transform.
        ball.transform.Find("Ball_Gem_0").GetComponent<Rigidbody>().isKinematic = true;
        ball.transform.Find("Ball_Gem_0").GetComponent<Rigidbody>().mass = 0;
        ball.transform.Find("Ball_Gem_0").GetComponent<Rigidbody>().useGravity = false;
        ball.transform.Find("Ball_Gem_0").GetComponent<MeshCollider>().isTrigger = true;

        _ball = ball;
        Vector3 _pos = _ball.transform.localPosition;

        // The ball snaps straight to its end depth. Subtracting the Ball_Gem_0 child's local
        // offset, scaled by the ball's scale, lines up the child rather than the root with the
        // target, and the extra scale.z keeps the ball in front of it.
        _pos.z = targetBall.transform.localPosition.z - (_ball.transform.Find("Ball_Gem_0")).transform.localPosition.z * _ball.transform.localScale.z;
        _pos.z = _pos.z - _ball.transform.localScale.z;
        _ball.transform.localPosition = _pos;

        float _x = targetBall.transform.localPosition.x - (_ball.transform.Find("Ball_Gem_0")).transform.localPosition.x * _ball.transform.localScale.x;
        float _y = targetBall.transform.localPosition.y - (_ball.transform.Find("Ball_Gem_0")).transform.localPosition.y * _ball.transform.localScale.y;
        float _z = targetBall.transform.localPosition.z - (_ball.transform.Find("Ball_Gem_0")).transform.localPosition.z * _ball.transform.localScale.z;
        Vector3 _targetPos = new Vector3(_x, _y, (_z - _ball.transform.localScale.z));

        // Speed is the start distance, so the ball moves that many units per second. Example: gem
        // offset zero, scale 1, ball at x 10 and target at x 0 gives a start distance, and a
        // speed, of 10.
        _speed = Vector3.Distance(_ball.transform.localPosition, _targetPos);

        // Spinning starts as soon as the flight starts.
        RotateBall();
        

        isMove = true;
    }

  	protected void Update()
    {
        if (isMove)
        {
            // The end point is recomputed every frame, so it follows the target ball if the target
            // moves.
            float _x = targetBall.transform.localPosition.x - (_ball.transform.Find("Ball_Gem_0")).transform.localPosition.x * _ball.transform.localScale.x;
            float _y = targetBall.transform.localPosition.y - (_ball.transform.Find("Ball_Gem_0")).transform.localPosition.y * _ball.transform.localScale.y;
            float _z = (targetBall.transform.localPosition.z) - (_ball.transform.Find("Ball_Gem_0")).transform.localPosition.z * _ball.transform.localScale.z;
            // The end point here sits 100 further back in z than the one SetBallView used to set the
            // speed.
            _z = _z - 100;
            Vector3 _targetPos = new Vector3(_x, _y, (_z - _ball.transform.localScale.z));
            // MoveTowards never goes past the end point, so the step can't overshoot even on a
            // long frame.
            _ball.transform.localPosition = Vector3.MoveTowards(_ball.transform.localPosition, _targetPos, Time.deltaTime * _speed);

            // The move ends within 5 units of the target instead of at exact equality. The chain
            // that follows is Fuse after 0.5 s, DestroyBall after 0.5 s, VictoryFallStart
            // after 0.2 s, and DestroyTargetBall after 0.7 s.
            if (Vector3.Distance(_ball.transform.localPosition, _targetPos) < 5)
            {
                isMove = false;
                // Invoke finds methods by their name string, so renaming Fuse, DestroyBall,
                // VictoryFallStart or DestroyTargetBall silently breaks this chain.
                Invoke("Fuse", 0.5f);
            }
        }
    }

    /// <summary>
    /// 球旋转
    /// </summary>
    private void RotateBall()
    {
        // FuseEffect is added on first use and then reused, so the ball is given only one
        // FuseEffect component.
        if (_ball.gameObject.GetComponent<FuseEffect>())
        {
            _ball.gameObject.GetComponent<FuseEffect>().StartOnlyRotate(0);
        }
        else
        {
            _ball.gameObject.AddComponent<FuseEffect>();
            _ball.gameObject.GetComponent<FuseEffect>().StartOnlyRotate(0);
        }
    }
    private void Fuse()
    {
        if (_ball.gameObject.GetComponent<FuseEffect>())
        {
            _ball.gameObject.GetComponent<FuseEffect>().StartOnlySnow();
        }
        else
        {
            _ball.gameObject.AddComponent<FuseEffect>();
            _ball.gameObject.GetComponent<FuseEffect>().StartOnlySnow();
        }

        Invoke("DestroyBall", 0.5f);
    }

    private void DestroyBall()
    {
        // At the max-level-to-first case, the mediator clears every ball, saves the now-empty
        // state and clears its data, instead of destroying only the flown ball. This cleanup
        // happens in that order.
        if (GameObject.FindGameObjectWithTag("ScriptsController").GetComponent<GameMediator>().isMaxLevelToFirst)
        {
            GameObject.FindGameObjectWithTag("ScriptsController").GetComponent<GameMediator>().ClearAllBall();
            GameObject.FindGameObjectWithTag("ScriptsController").GetComponent<GameMediator>().SaveCurBalls(false);
            GameObject.FindGameObjectWithTag("ScriptsController").GetComponent<GameMediator>().ClearData();
        }
        else
        {
            Destroy(_ball);
        }
        Invoke("VictoryFallStart", 0.2f);
    }

    internal void VictoryFallStart()
    {
        scriptsController.GetComponent<VictoryFall>().FallStart();
        // Turning kinematic off hands the target ball back to the physics engine, so it can drop
        // when the victory fall starts.
        targetBall.transform.Find("Ball_CorrectUvs_0").GetComponent<Rigidbody>().isKinematic = false;
        Invoke("DestroyTargetBall", 0.7f);
    }

    /// <summary>
    /// 游戏结束后，摧毁目标小球.
    /// </summary>
    void DestroyTargetBall()
    {
        Destroy(targetBall);
    }
    internal void TestScale1()
    {
        for (int i = 0; i < scaleAdaptationList.Count; i++)
        {
        }
    }
    internal void TestScale2()
    {
        for (int i = 0; i < scaleAdaptation_Height_List.Count; i++)
        {
            // Each listed object is passed to ScreenManager for height scaling. TestScale3 and
            // TestScale4 do the same for x and for the x/height check.
            ScreenManager.Instance.ScaleCon_Height(scaleAdaptation_Height_List[i]);
        }
    }
    internal void TestScale3()
    {
        for (int i = 0; i < scaleAdaptation_X_List.Count; i++)
        {
            ScreenManager.Instance.ScaleCon_x(scaleAdaptation_X_List[i]);
        }
    }
    internal void TestScale4()
    {
        for (int i = 0; i < scaleAdaptation_Y_List.Count; i++)
        {
            ScreenManager.Instance.CheckX_Height(scaleAdaptation_Y_List[i]);
        }
    }

    public float ballMass = 10f;

    /// <summary>
    /// 当前游戏小球
    /// </summary>
    private GameObject _ball;
    /// <summary>
    /// 目标小球
    /// </summary>
    private GameObject targetBall;
    /// <summary>
    /// 小球移动速度
    /// </summary>
    private float _speed;
    /// <summary>
    /// 移动小球是否在移动中.
    /// </summary>
    private bool isMove = false;

    /// <summary>
    /// Indexed by a 1-based ball index minus one.
    /// </summary>
    public List<Texture2D> ballSkins;
    /// <summary>
    /// Indexed by a ball def's 1-based meshImg minus one.
    /// </summary>
    public List<Texture2D> ballColorMeshSkins;
    public List<Texture2D> buffBallSkins;
    /// <summary>
    /// Filled by InitBallColors.
    /// </summary>
    public List<Color> ballColors;
    public List<GameObject> scaleAdaptationList;
    public List<GameObject> scaleAdaptation_Height_List;
    public List<GameObject> scaleAdaptation_X_List;
    public List<GameObject> scaleAdaptation_Y_List;
    #region lightCon
    private GameObject lightTar1;
    private GameObject lightTar2;
    private GameObject lightTar3;
    #endregion
    void targetBallLight()
    {
        // Each lightRotation string holds three comma-separated Euler angles, x then y then z. It
        // must have at least three parts, or the index read fails.
        SkinDef def = GameDefManager.INSTANCE.GetSkinDefById(this.GameOptions.DefaultBallSkin);


        string[] rotationSet = def.lightRotation1.Split(',');
        GameObject l1 = GameObject.FindGameObjectWithTag("GameCamera").transform.Find("TargetLightCon").Find("ForwardLight").gameObject;
        l1.GetComponent<Transform>().rotation = Quaternion.Euler(Convert.ToSingle(rotationSet[0]), Convert.ToSingle(rotationSet[1]), Convert.ToSingle(rotationSet[2]));
        l1.GetComponent<Light>().intensity = (float)def.lightIntensity1;

        rotationSet = def.lightRotation2.Split(',');
        GameObject l2 = GameObject.FindGameObjectWithTag("GameCamera").transform.Find("TargetLightCon").Find("LeftUpLight").gameObject;
        l2.GetComponent<Transform>().rotation = Quaternion.Euler(Convert.ToSingle(rotationSet[0]), Convert.ToSingle(rotationSet[1]), Convert.ToSingle(rotationSet[2]));
        l2.GetComponent<Light>().intensity = (float)def.lightIntensity2;

        rotationSet = def.lightRotation3.Split(',');
        GameObject l3 = GameObject.FindGameObjectWithTag("GameCamera").transform.Find("TargetLightCon").Find("RightDownLight").gameObject;
        l3.GetComponent<Transform>().rotation = Quaternion.Euler(Convert.ToSingle(rotationSet[0]), Convert.ToSingle(rotationSet[1]), Convert.ToSingle(rotationSet[2]));
        l3.GetComponent<Light>().intensity = (float)def.lightIntensity3;
    }


    internal void OpenLight()
    {

        // Reads the chosen skin straight from the IoC container rather than from the injected
        // model.
        SkinDef def = GameDefManager.INSTANCE.GetSkinDefById(StrangeIocUtils.GetInstance<Model>().GetChoiceBallSkin());

        string[] rotationSet = def.lightRotation1.Split(',');
        lightTar1.GetComponent<Transform>().rotation = Quaternion.Euler(Convert.ToSingle(rotationSet[0]), Convert.ToSingle(rotationSet[1]), Convert.ToSingle(rotationSet[2]));
        lightTar1.GetComponent<Light>().intensity = (float)def.lightIntensity1;

        rotationSet = def.lightRotation2.Split(',');
        lightTar2.GetComponent<Transform>().rotation = Quaternion.Euler(Convert.ToSingle(rotationSet[0]), Convert.ToSingle(rotationSet[1]), Convert.ToSingle(rotationSet[2]));
        lightTar2.GetComponent<Light>().intensity = (float)def.lightIntensity2;

        rotationSet = def.lightRotation3.Split(',');
        lightTar3.GetComponent<Transform>().rotation = Quaternion.Euler(Convert.ToSingle(rotationSet[0]), Convert.ToSingle(rotationSet[1]), Convert.ToSingle(rotationSet[2]));
        lightTar3.GetComponent<Light>().intensity = (float)def.lightIntensity3;
    }
}
