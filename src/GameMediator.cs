/*
 * Runs the board of a ball-dropping, ball-merging game as an event mediator. It listens for menu
 * and overlay events, keeps one held ball at the top that the player drags sideways and releases,
 * and handles merges, score, experience, mission goals and combos through public methods called
 * from outside this class. Every ball is a child of the object tagged "GameSpart" and has a
 * "Ball_Gem_0" entity whose Ball flags (isFire, powerNum, buffType) drive nearly every scan here.
 * The fired balls are saved into a string in the model, and LoadBalls rebuilds them when the
 * mediator registers. Delayed steps use Invoke with a method name, so renaming those methods
 * silently stops them.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using strange.extensions.mediation.impl;
using strange.extensions.dispatcher.eventdispatcher.api;
using MoreMountains.NiceVibrations;
using System;

public class GameMediator : EventMediator
{
    [Inject]
    public GameView view { get; set; }

    [Inject]
    public Model model { get; set; }

    [Inject]
    public GameOptions GameOptions { get; set; }

    //----------------

    private Vector3 clickPoint = Vector3.zero;
    /// <summary>
    /// Root object of the ball currently held at the top. Each CreatBall call replaces it.
    /// </summary>
    private GameObject CurBall;
    /// <summary>
    /// Set on a press outside the UI and cleared on release. While it is true, Update calls
    /// MoveBall every frame.
    /// </summary>
    private bool isCanMove;

    /// <summary>
    /// Cleared when a merge reaches the mission goal and restored by OnVictoryComplete. While it is
    /// false, a release neither drops the ball nor shows the aim line.
    /// </summary>
    public bool isCanVictoryFall = true;  //是否可以掉球

    /// <summary>
    /// Definition of the current mission. It supplies the goal id, size ratios and spawn power
    /// limits. It is reassigned on init, on restart and on each goal.
    /// </summary>
    MissionDef curMissionDef;

    /// <summary>
    /// Rigidbody of the held ball's entity. MoveBall and StartFire do nothing without it.
    /// </summary>
    Rigidbody curRig;
    /// <summary>
    /// Prefab root cloned for every ball. It is loaded lazily by Start or LoadBalls, whichever runs
    /// first.
    /// </summary>
    Transform curBallParent;

    string skinName;

    /// <summary>
    /// curSkinMesh dresses plain balls. randomSkinMesh (skin 1001) dresses both kinds of buff ball.
    /// </summary>
    Mesh curSkinMesh;
    Mesh randomSkinMesh;

    /// <summary>
    /// Ball that most recently reached the goal. DestroyHeightestBall hands it to the view, and
    /// ClearAllBall spares it.
    /// </summary>
    public GameObject maxBallObj;
     /// <summary>
     /// Aim guide under "CanvasGame". It follows the held ball's x while dragging and is hidden on
     /// release.
     /// </summary>
     Transform ballLine;

    /// <summary>
    /// Extra merges counted inside one 1.1 s combo window. CheckBatter resets it.
    /// </summary>
    public int batterNum; //一起碰撞球数量
    private int batterTotalCount;//连击数量
    private int createdBallNum; //生成的球数量

    /// <summary>
    /// Set on the first goal-level merge and cleared by OnVictoryComplete. It keeps the mission
    /// from advancing twice for one goal.
    /// </summary>
    private bool isStartDestroy;
    /// <summary>
    /// Reference time for the combo reward. It is reset on level-up and by MainGame_ClearBatterNum.
    /// </summary>
    private float startCountTime;

    /// <summary>
    /// False from a goal until OnVictoryComplete. During that span the automatic saves in
    /// FireBallCallBack and CheckBatter are skipped.
    /// </summary>
    private bool isSaveCurBalls = true;
    private float RemoveBallBatterTime = 10;   //连击-移除球 持续时间

    /// <summary>
    /// Queue of small balls that OverUI_ContinueGame removes one at a time.
    /// </summary>
    private List<Ball> dieBallList;

    #region 测试与更换Skins
    /// <summary>
    /// InitTargetBall must run before LoadBalls and LoadTargetBall, because CreatSaveBall and
    /// LoadTargetBall read curMissionDef and curSkinMesh, which it sets.
    /// </summary>
    public override void OnRegister()
    {
        ReplaceBgSkin();

        view.Init();
        view.InitBallColors();

        //注册监听

        dispatcher.AddListener(MainApp.Event.MainGame_GameStart, MainGame_GameStart);
        dispatcher.AddListener(MainApp.Event.MainGame_Reset, MainGame_Reset);
        dispatcher.AddListener(MainApp.Event.Menu_ClickBombBtn, Menu_ClickBombBtn);
        dispatcher.AddListener(MainApp.Event.Menu_ClickRandomBallBtn, Menu_ClickRandomBallBtn);
        dispatcher.AddListener(MainApp.Event.MainGame_ChangeBallSkin, MainGame_ChangeBallSkin);
        dispatcher.AddListener(MainApp.Event.MainGame_ReplaceBgSkin, ReplaceBgSkin);

        dispatcher.AddListener(MainApp.Event.OverUI_RestGame, OverUI_RestGame);
        dispatcher.AddListener(MainApp.Event.OverUI_ContinueGame, OverUI_ContinueGame);

        dispatcher.AddListener(MainApp.Event.GlobalChangeGlobalLight, GlobalChangeGlobalLight);
        dispatcher.AddListener(MainApp.Event.Clear_CreatBallNum, Clear_CreatBallNum);
        dispatcher.AddListener(MainApp.Event.MainGame_ClearBatterNum, MainGame_ClearBatterNum);

        TestSkins();
        InitTargetBall();
        LoadBalls();
        LoadTargetBall();
    }

    /// <summary>
    /// Loads the current mission and the player level into the model and the view. It resolves both
    /// ball meshes, then finds the aim line and hides it.
    /// </summary>
    public void InitTargetBall()
    {
        curMissionDef = GameDefManager.INSTANCE.GetMissionDef(model.GetMission());

        model.SetTargetPow(curMissionDef.GoalBallId);

        PlayerLevelDef curPlayerLv = GameDefManager.INSTANCE.GetPlayerLevelDef(model.GetLevel());

        model.curLevelMaxExp = curPlayerLv.LevelUpExp;

        view.SetMissionVal(model.GetTargetPow());

        skinName = model.curBallSkinName;

        string meshPath = "Mesh/Mesh/" + skinName;
        curSkinMesh = Util.GetGameBallMesh(skinName, meshPath);

        // Skin id 1001 supplies the mesh used by bomb and random balls in CreatBall.
        SkinDef defSkin = GameDefManager.INSTANCE.GetSkinDefById(1001);

        string randomMeshPath = "Mesh/Mesh/" + defSkin.Image;
        randomSkinMesh = Util.GetGameBallMesh(defSkin.Image, randomMeshPath);


        ballLine = GameObject.FindGameObjectWithTag("CanvasGame").transform.Find("BallLine");

        // Transform.Find returns null when no child has that name, so the hide step is guarded.
        if (ballLine)
        {
            ballLine.gameObject.SetActive(false);
        }
        
        
    }
    //加载游戏目标
    private void LoadTargetBall()
    {
        Debug.Log("进来了");

        // Runs only when the saved state was written at a goal (SaveCurBalls(true)). It picks the
        // first child whose power is one below the goal; for example, with GoalBallId 11 it picks
        // a ball with powerNum 10, hands it to the view, and stops.
        if (model.GetIsDroping())
        {
            for (int i = 0; i < GameObject.FindGameObjectWithTag("GameSpart").transform.childCount; i++)
            {
                if (GameObject.FindGameObjectWithTag("GameSpart").transform.GetChild(i).Find("Ball_Gem_0").GetComponent<Ball>().powerNum+1 == curMissionDef.GoalBallId)
                {
                    Debug.Log("进来了2");
                    view.SetBallView(GameObject.FindGameObjectWithTag("GameSpart").transform.GetChild(i).gameObject, GameObject.FindGameObjectWithTag("GameSpart").transform.GetChild(i).Find("Ball_Gem_0").GetComponent<Ball>().powerNum);

                    break;
                }
            }
        }
    }


    private void MainGame_GameStart()
    {
        Debug.Log("游戏开始");
    }

    private void MainGame_Reset(IEvent data)
    {
        // OnGameOver sets this flag true before opening the same screen; a manual reset opens it
        // with the flag false.
        model.isGameOverToOverUI = false;
        dispatcher.Dispatch(MainApp.Event.Menu_MoveToOtherScreen, new UICommandData(UIName.OverUI, true));
    }

    //重新开始游戏
    private void OverUI_RestGame()
    {
        // Resets mission, key-box count, experience and score, but leaves the player level
        // unchanged.
        model.SetKeyBoxLevelNumCount(0);
        model.SetMission(1);
        curMissionDef = GameDefManager.INSTANCE.GetMissionDef(model.GetMission());

        model.SetTargetPow(curMissionDef.GoalBallId);


        model.SetCurExp(0);
        model.SetScore(0);
        dispatcher.Dispatch(MainApp.Event.Menu_UpdateCurScore, model.GetScore());

        GameObject parentCon = GameObject.FindGameObjectWithTag("GameSpart");

        // Unity's Destroy takes effect at the end of the frame, so childCount stays fixed during
        // the loop and every child is visited.
        for (int i = 0; i < parentCon.transform.childCount; i++)
        {
            Destroy(parentCon.transform.GetChild(i).gameObject);
        }

        // Clears the saved board, so the next LoadBalls has nothing to restore.
        model.SetCurBallsInfo("");

        view.SetMissionVal(model.GetTargetPow());
        CreatBall();
    }

    //继续游戏：逐个消除较小的球
    private void OverUI_ContinueGame()
    {
        // Collects fired balls whose power is at most the mission's largest spawnable power, then
        // removes them through PlayDieHandler.
        dieBallList = new List<Ball>();

        GameObject parentCon = GameObject.FindGameObjectWithTag("GameSpart");

        for (int i = 0; i < parentCon.transform.childCount; i++)
        {
            Ball ball = parentCon.transform.GetChild(i).transform.Find("Ball_Gem_0").GetComponent<Ball>();

            if (ball.isFire && ball.powerNum <= curMissionDef.GetMaxCreatBall())
            {
                dieBallList.Add(ball);
            }
        }

        PlayDieHandler();
    }

    private void PlayDieHandler()
    {
        // Removes the front ball and reschedules itself 0.2 s later until the list is empty. Three
        // balls are removed at 0, 0.2 and 0.4 s.
        if (dieBallList.Count > 0)
        {
            dieBallList[0].DieHandler();
            dieBallList.RemoveAt(0);

            Invoke("PlayDieHandler", 0.2f);
        }
    }

    private void TestSkins()
    {
        view.TestScale1();
        view.TestScale2();
        view.TestScale3();
        view.TestScale4();
        Debug.Log("测试缩放111111111");
    }


    //材料炸弹
    private void Menu_ClickBombBtn()
    {
        Debug.Log("使用炸弹");
        // CreatBall first destroys the unfired held ball, so the bomb replaces it. The prop count
        // drops only when the bomb is actually dropped in StartFire.
        CreatBall(BuffTypeEnum.weightBuffType);

        // The support result is only logged; the haptic call runs either way.
        bool supported = MMVibrationManager.HapticsSupported();
        Debug.Log("震动" + supported);
        MMVibrationManager.Haptic(HapticTypes.LightImpact);

    }

    //随机球
    private void Menu_ClickRandomBallBtn()
    {
        Debug.Log("使用随机球");

        // As with the bomb, the random ball replaces the held one, and its prop is consumed in
        // StartFire.
        CreatBall(BuffTypeEnum.randomBuffType);

        MMVibrationManager.Haptic(HapticTypes.LightImpact);


    }


    private void MainGame_ChangeBallSkin(IEvent data)
    {
        Debug.Log("游戏中更换小球皮肤:"+data.data);

        // The event payload is the skin name. The mesh is loaded from "Mesh/Mesh/<name>", and the
        // name is kept for later spawns.
        string str = data.data as string;
        string meshPath = "Mesh/Mesh/" + str;
        skinName = str;
        curSkinMesh = Util.GetGameBallMesh(str, meshPath);


        GameObject parentCon = GameObject.FindGameObjectWithTag("GameSpart");

        for (int i = 0; i < parentCon.transform.childCount; i++)
        {
            Transform ballEntity = parentCon.transform.GetChild(i).transform.Find("Ball_Gem_0");

            Ball ball = ballEntity.GetComponent<Ball>();

            // Only no-buff balls are reskinned, the held one included. Bomb and random balls keep
            // their own mesh.
            if (ballEntity && ball.buffType == BuffTypeEnum.noBuff)
            {
                ballEntity.GetComponent<MeshFilter>().mesh = curSkinMesh;
                ballEntity.GetComponent<MeshCollider>().sharedMesh = curSkinMesh;

                ballEntity.GetComponent<Ball>().SetBallLightCircle();
            }
        }
    }

    #endregion



    void Start()
    {
        // LoadBalls may already have loaded the prefab during registration.
        if (curBallParent == null)
        {
            curBallParent = Util.GetObjPrefabs("Ball", "MyPrefabs/Ball/Ball").transform;
        }

        CreatBall();

    }

    void Update()
    {
        // Release is handled first. It drops the ball only if a drag was active and drops are
        // allowed, then hides the aim line.
        if (Input.GetMouseButtonUp(0))
        {
            if (isCanMove)
            {
                if (isCanVictoryFall) StartFire();
            }

            isCanMove = false;

            if (ballLine)
            {
                ballLine.gameObject.SetActive(false);
            }
        }

        if (isCanMove)
        {
            MoveBall();
        }

        if (Input.GetMouseButtonDown(0))
        {
            // A press records the world point under the pointer. A drag starts only if the press
            // is not on UI, so the ball begins moving on the next frame.
            clickPoint = Camera.main.ScreenToWorldPoint(Input.mousePosition);

            if (!ScreenManager.Instance.UICheck())
            {
                isCanMove = true;

                // The first valid board press also dismisses the menu tips overlay.
                if (model.isShowMenuTipsUI)
                {
                    model.isShowMenuTipsUI = false;
                    dispatcher.Dispatch(MainApp.Event.UIController_MenuTipsUIShow, false);

                }
            }
        }
    }

    public void MoveBall()
    {
        // The offset from the press point acts as a per-frame speed, not an absolute target. With
        // a 2-unit offset and BallMoveCoefficient k, the ball moves 2k each frame until clamped. y
        // is zeroed, so only sideways motion applies.
        Vector3 normalVec3 = Camera.main.ScreenToWorldPoint(Input.mousePosition) - clickPoint;

        normalVec3.y = 0;

        // The aim line is looked up again here if InitTargetBall did not find it.
        if (ballLine == null)
        {
            ballLine = GameObject.FindGameObjectWithTag("CanvasGame").transform.Find("BallLine");

            ballLine.gameObject.SetActive(false);
        }
        if (CurBall && curRig != null)
        {
            Vector3 movePos = CurBall.transform.position + normalVec3 * (float)this.GameOptions.BallMoveCoefficient;

            // Only an unfired ball follows the pointer. After a drop, drags do nothing until the
            // next spawn.
            if (CurBall.transform.Find("Ball_Gem_0").GetComponent<Ball>().isFire == false)
            {
                // The held ball's x is clamped to the range -1.9 to 1.9.
                if (movePos.x < -1.9f)
                {
                    movePos.x = -1.9f;
                }
                else if (movePos.x > 1.9f)
                {
                    movePos.x = 1.9f;
                }
                curRig.MovePosition(movePos);

                if (isCanVictoryFall) ballLine.gameObject.SetActive(true);

                Vector3 linePos = new Vector3(movePos.x, ballLine.position.y, ballLine.position.z);

                ballLine.position = linePos;
            }
        }
    }

    //放下小球
    public void StartFire()
    {
        if (curRig && CurBall)
        {
            Transform tram = CurBall.transform.Find("Ball_Gem_0");

            Ball ball = tram.GetComponent<Ball>();

            if (!ball.isFire && ball.isCanFire)
            {
                ball.isFire = true;

                curRig.WakeUp();
                curRig.useGravity = true;

                tram.GetComponent<MeshCollider>().isTrigger = false;
                tram.GetComponent<SphereCollider>().isTrigger = false;

                // Bomb and random props are charged here, on drop, not when they are spawned.
                if (ball.buffType == BuffTypeEnum.weightBuffType)
                {
                    model.AddPropBall_Bomb(-1);
                    dispatcher.Dispatch(MainApp.Event.Menu_ResetBombData);
                }
                else if (ball.buffType == BuffTypeEnum.randomBuffType)
                {
                    model.AddPropBall_Fuse(-1);
                    dispatcher.Dispatch(MainApp.Event.Menu_ResetRandomBallData);
                }
            }

            // The 2 s CheckCreatBall is a fallback spawn. It restarts on every release, even when
            // the ball was already fired.
            if (IsInvoking("CheckCreatBall"))
            {
                CancelInvoke("CheckCreatBall");
            }

            Invoke("CheckCreatBall", 2f);
        }
    }

    /// <summary>
    /// Checks game over first, then debounces. Several calls within 0.1 s lead to a single
    /// FireBallCallBack.
    /// </summary>
    public void FireBallComplete()
    {
        if (IsGameOver())
        {
            OnGameOver();
        }


        if (IsInvoking("FireBallCallBack"))
        {
            CancelInvoke("FireBallCallBack");
        }


        Invoke("FireBallCallBack", 0.1f);
    }

    private void FireBallCallBack()
    {
        // Spawns only when no unfired ball remains, so a second held ball is never added here. It
        // then saves unless a goal is in progress.
        if (IsCheckCreatBall())
        {
            CreatBall();
        }

        
        if (isSaveCurBalls) SaveCurBalls();
        

    }


    //重置生成球计数
    private void Clear_CreatBallNum()
    {
        createdBallNum = 0;
    }


    //清除没有碰撞的球，始终保存下一个可掉落的球
    public void CreatBall(int buffType = BuffTypeEnum.noBuff)
    {
        // Destroys any unfired ball before spawning, so the new ball replaces the held one.
        ClearBallInfo();

        // Instantiate places the clone in world space. After reparenting, the local position is
        // set again so the ball sits at y 305 in the "GameSpart" space.
        Vector3 middlePos = new Vector3(0, 305f, 0);

        CurBall = GameObject.Instantiate(curBallParent.gameObject, middlePos, Quaternion.identity);

        CurBall.transform.SetParent(GameObject.FindGameObjectWithTag("GameSpart").transform);

        CurBall.transform.localPosition = middlePos;
        CurBall.transform.localScale = new Vector3(1, 1, 1);

        Transform skinTra = CurBall.transform.Find("Ball_Gem_0");

        curRig = skinTra.GetComponent<Rigidbody>();

        int getBallMissionVal = GameDefManager.INSTANCE.RandomMissionStartBall(model.GetMission());

        // UpdataBallPower already sets scale, mass and buff. The lines below set them again, and
        // the buff branches then override them.
        Ball ball = UpdataBallPower(CurBall, getBallMissionVal, buffType);

        ball.isFire = false;

        ball.buffType = buffType;

        ball.isDispatch = true;

        float getSizeVal = curMissionDef.GetBallSizeRatio(getBallMissionVal);

        skinTra.localScale = new Vector3(getSizeVal, getSizeVal, getSizeVal);

        // Mass scales with size: base ballMass times the mission's size ratio for this power.
        skinTra.GetComponent<Rigidbody>().mass = view.ballMass * getSizeVal;

        // While held, the ball ignores gravity and its colliders are triggers, so it cannot push
        // the stack. StartFire reverses this.
        skinTra.GetComponent<Rigidbody>().useGravity = false;

        skinTra.GetComponent<MeshCollider>().isTrigger = true;
        skinTra.GetComponent<SphereCollider>().isTrigger = true;

        if (buffType == BuffTypeEnum.noBuff)
        {
            SetBallMesh(skinTra);
        }
        else
        {
            SetBallMesh(skinTra, randomSkinMesh);
        }



        // The bomb is half scale with mass 5000 times ballMass, whatever its power; with ballMass
        // m it weighs 5000m.
        if (buffType == BuffTypeEnum.weightBuffType)
        {
            getSizeVal = 1f;
            skinTra.GetComponent<Rigidbody>().mass = view.ballMass * 5000;
            skinTra.localScale = new Vector3(getSizeVal, getSizeVal, getSizeVal)*0.5f;

        }
        else if(buffType == BuffTypeEnum.randomBuffType)
        {
            // The random ball is half scale with base mass. Its light is hidden, and it spins
            // through a looping clip.
            getSizeVal = 1f;
            skinTra.GetComponent<Rigidbody>().mass = view.ballMass * getSizeVal;
            skinTra.localScale = new Vector3(getSizeVal, getSizeVal, getSizeVal)*0.5f;

            CurBall.transform.Find("Ball_Gem_0").Find("LightCon").gameObject.SetActive(false);

            StartRandomRotate(CurBall);
        }

        // The spawned body is put to sleep until StartFire wakes it.
        skinTra.GetComponent<Rigidbody>().Sleep();


        // createdBallNum counts spawned balls. Every GameOption 1407 spawns an
        // interstitial is shown and the counter restarts. It is also reset by a level-up, a goal
        // and Clear_CreatBallNum.
        createdBallNum++;

        if (createdBallNum >= GameDefManager.INSTANCE.GetGameOptionInt(1407))
        {
            ToponAdManager.Instance.ShowInterstitialAd(EventSource.CreatBallAD);

            createdBallNum = 0;

        }
    }

    /// <summary>
    /// Same guard as FireBallCallBack, but without saving, for the 2 s fallback set by StartFire.
    /// </summary>
    private void CheckCreatBall()
    {
        if (IsCheckCreatBall())
        {
            CreatBall();
        }
    }


    //尽力清除没有设置isFire的球
    private void ClearBallInfo()
    {

        // Because Destroy is deferred, the indexes stay valid while the loop removes unfired
        // balls.
        GameObject parentCon = GameObject.FindGameObjectWithTag("GameSpart");

        for (int i = 0; i < parentCon.transform.childCount; i++)
        {
            Transform tram = parentCon.transform.GetChild(i);

            Transform ballEntity = tram.transform.Find("Ball_Gem_0");

            if (ballEntity)
            {
                Ball ball = ballEntity.GetComponent<Ball>();

                if (ball && !ball.isFire)
                {
                    Destroy(tram.gameObject);
                }
            }
        }
    }

    //检测是否可以创建小球 - 从下往上检测
    private bool IsCheckCreatBall()
    {
        // Returns true when no child holds an unfired Ball, including an empty board. Any held
        // ball makes it false.
        bool flag = true;

        GameObject parentCon = GameObject.FindGameObjectWithTag("GameSpart");

        for (int i = 0; i < parentCon.transform.childCount; i++)
        {
            Transform tram = parentCon.transform.GetChild(i).transform.Find("Ball_Gem_0");

            if (tram)
            {
                Ball ball = tram.GetComponent<Ball>();

                if (ball && !ball.isFire)
                {
                    flag = false;
                    break;
                }
            }
        }



        return flag;
    }

    #region UI更新，奖励等处理

    public void UpdateCurScore(int curPow)
    {
        // A power with no BallDef gives zero score and zero experience.
        BallDef ballDef = GameDefManager.INSTANCE.GetBallDef(curPow);

        int score = 0;
        int getExp = 0;

        if (ballDef != null)
        {
            score = ballDef.RewardScore;
            getExp = ballDef.RewardExp;
        }

      
        // Experience is added before the goal check and may level up and open the level-up screen.
        UpdateCurExp(getExp);

        // Fires one merge before the goal; for example, with goal 11, a merge at power 10
        // schedules DestroyHeightestBall after 0.5 s.
        if ((curPow + 1) >= curMissionDef.GoalBallId)  //1为了少一次判断
        {
            Invoke("DestroyHeightestBall", 0.5f);
            dispatcher.Dispatch(MainApp.Event.Menu_FlyKeyBoxIcon);
        }

        model.AddScore(score);

        dispatcher.Dispatch(MainApp.Event.Menu_UpdateCurScore, model.GetScore());

        // The best score rises only on a strictly higher score and is announced right away.
        if (model.GetScore() > model.GetHighestScore())
        {
            model.SetHighestScore(model.GetScore());

            dispatcher.Dispatch(MainApp.Event.Menu_UpdateBestScore, model.GetHighestScore());
        }
    }

    /// <summary>
    /// 合并编球
    /// </summary>
    /// <param name="ballObj"></param>
    public void UpdateMaxBall(GameObject ballObj)
    {
        // Reapplies the ball's current power with the pop animation (isFlyMid) after a merge.
        int curUpPow = ballObj.transform.Find("Ball_Gem_0").GetComponent<Ball>().powerNum;

        UpdataBallPower(ballObj, curUpPow, BuffTypeEnum.noBuff, true);

        //一起碰撞球数量
        if (IsInvoking("CheckBatter"))
        {
            CancelInvoke("CheckBatter");
            batterNum++;
        }


        Invoke("CheckBatter", 1.1f);

        // At the goal, the board is saved with the dropping flag set, autosaves stop, the ball is
        // remembered and the spawn counter is cleared.
        if (curUpPow >= curMissionDef.GoalBallId)
        {
            SaveCurBalls(true);
            isSaveCurBalls = false;
            maxBallObj = ballObj;
            createdBallNum = 0;

            // Only the first goal-level merge before OnVictoryComplete advances the mission and
            // disables drops.
            if (!isStartDestroy)
            {
                isCanVictoryFall = false;

                // After the last mission the game wraps to mission 1. Experience and score are
                // reset, and the board is saved again with the dropping flag cleared.
                if (model.GetMission() >= GameDefManager.INSTANCE.GetAllMissionDefList().Count)
                {
                    model.SetMission(1);
                    SaveCurBalls();
                    model.SetCurExp(0);
                    model.SetScore(0);
                    isMaxLevelToFirst = true;
                }
                else
                {
                    model.AddMission();
                    isMaxLevelToFirst = false;
                }

                curMissionDef = GameDefManager.INSTANCE.GetMissionDef(model.GetMission());

                model.SetTargetPow(curMissionDef.GoalBallId);

                
            }
            // BigBallEliminate runs on every goal-level merge, using the definition of the mission
            // that was just advanced to.
            isStartDestroy = true;
            BigBallEliminate();
        }
    }
    /// <summary>
    /// True when the last goal wrapped back to mission 1.
    /// </summary>
    public bool isMaxLevelToFirst;


    /// <summary>
    /// 监听清除最大小球
    /// </summary>
    private void DestroyHeightestBall()
    {
        // The key-box icon shows once the count reaches GameOptions.ShowKeyLevelMix. The view then
        // receives the goal ball with power -1.
        model.AddKeyBoxLevelNumCount(1);
        dispatcher.Dispatch(MainApp.Event.Menu_ShowKeyBoxIcon, model.GetKeyBoxLevelNumCount() >= GameOptions.ShowKeyLevelMix);

        view.SetBallView(maxBallObj, -1);
    }

    /// <summary>
    /// 增加经验，经验已满时升级
    /// </summary>
    public void UpdateCurExp(float getExp)
    {
        // Level-up needs experience strictly above the cap, and any excess is discarded. With a
        // cap of 100, 95 + 10 = 105 resets to 0 and adds a level; exactly 100 does not.
        model.AddCurExp(getExp);

        if (model.GetCurExp() > model.curLevelMaxExp)
        {
            model.SetCurExp(0);
            model.AddLevel();
            dispatcher.Dispatch(MainApp.Event.Menu_UpdateLevelShow, model.GetLevel());

            ClearLevelParams();

            UpdateNextLevelView();
        }
    }

  
    /// <summary>
    /// 升级后重置参数，更新当前等级所需经验
    /// </summary>
    void ClearLevelParams()
    {
        // Restarts the combo reward timer, so a combo reward waits more than 10 s after each
        // level-up.
        startCountTime = Time.time;

        PlayerLevelDef nextPlayerLv = GameDefManager.INSTANCE.GetPlayerLevelDef(model.GetLevel());

        // Past the end of the level table, the level 1 cap is used, so the cap is never undefined.
        if (nextPlayerLv == null)
        {
            nextPlayerLv = GameDefManager.INSTANCE.GetPlayerLevelDef(1);
        }

        model.curLevelMaxExp = nextPlayerLv.LevelUpExp;

        createdBallNum = 0;
    }

    //展示升级页面
    void UpdateNextLevelView()
    {
        dispatcher.Dispatch(MainApp.Event.Menu_MoveToOtherScreen, new UICommandData(UIName.LevleUPUI, true));
    }

    //保存当前小球信息--退出的时候
    public void SaveCurBalls(bool isSaveDropIng = false)
    {
        // The flag records whether the board was saved in the middle of a goal drop;
        // LoadTargetBall checks it.
        if (isSaveDropIng)
        {
            //是否正在掉球当中
            model.SetIsDroping(true);

            Debug.Log("存了掉落中");
        }
        else
        {
            model.SetIsDroping(false);

            Debug.Log("清掉掉落中");
        }

        string str = "";

        GameObject parentCon = GameObject.FindGameObjectWithTag("GameSpart");


        for (int i = 0; i < parentCon.transform.childCount; i++)
        {
            Transform tram = parentCon.transform.GetChild(i);

            Transform ballEntity = tram.transform.Find("Ball_Gem_0");

            if (ballEntity)
            {
                Ball ball = ballEntity.GetComponent<Ball>();

                // Only fired balls are written, as seven ':'-terminated fields: root local x, y,
                // z, power, and entity local x, y, z, followed by ';'. An example entry is
                // "0.4:3:0:2:0:0.1:0:;". Numbers use the current culture in both writing and
                // parsing.
                if (ball && ball.isFire)
                {
                    str = str + tram.localPosition.x + ":" + tram.localPosition.y + ":"+ tram.localPosition.z + ":";
                    //保存额外参数
                    str = str + (ballEntity.GetComponent<Ball>().powerNum) + ":";
                    str = str + ballEntity.localPosition.x + ":" + ballEntity.localPosition.y + ":" + ballEntity.localPosition.z + ":";

                    if (i < parentCon.transform.childCount)
                    {
                        str = str + ";";
                    }

                }
            }


        }

        model.SetCurBallsInfo(str);
        Debug.Log("str  " + str);
    }

    //读取小球信息
    public void LoadBalls()
    {
        string saveStr = model.GetCurBallsInfo();

        // The trailing ';' gives an empty last item, which the loop skips. The trailing ':' gives
        // an eighth field, which is ignored.
        string[] ballcs = saveStr.Split(';');
        Debug.Log("LoadBalls  " + saveStr);

        if (curBallParent == null)
        {
            curBallParent = Util.GetObjPrefabs("Ball", "MyPrefabs/Ball/Ball").transform;
        }

        foreach (string item in ballcs)
        {
            if (item != "")
            {
                string[] item2 = item.Split(':');

                // Built only for the log line below.
                string s = (item2[0] + " " + item2[1] + " " + item2[3]);

                Debug.Log("LoadBalls  i:" + item + "==" + s);
                CreatSaveBall(Convert.ToSingle(item2[0]), Convert.ToSingle(item2[1]), Convert.ToSingle(item2[2])
                    , Convert.ToInt32(item2[3]), Convert.ToSingle(item2[4]), Convert.ToSingle(item2[5]), Convert.ToSingle(item2[6]));
            }

        }

        // Loaded balls are frozen until this step wakes every ball and makes them non-kinematic
        // 0.5 s later.
        Invoke("RestBallState", 0.5f);
    }



    private void RestBallState()
    {
        UpdateBallState(true);
    }
    /// <summary>
    ///  读取小球
    /// </summary>
    public void CreatSaveBall(float posX, float posY, float posZ, int curPower, float sonPosX, float sonPosY, float sonPosZ)
    {
        // Balls at or above the goal power are not restored. The root is placed at (posX, posY, 0)
        // and the entity at (sonPosX, sonPosY, 0).
        if (curPower < curMissionDef.GoalBallId)
        {
            Vector3 middlePos = new Vector3(posX, posY, 0);

            GameObject ballObj = GameObject.Instantiate(curBallParent.gameObject, middlePos, Quaternion.identity);

            ballObj.transform.SetParent(GameObject.FindGameObjectWithTag("GameSpart").transform);

            ballObj.transform.localPosition = middlePos;
            ballObj.transform.localScale = new Vector3(1, 1, 1);

            Transform ballSkinTra = ballObj.transform.Find("Ball_Gem_0");

            Ball curSkinObjComponent = UpdataBallPower(ballObj, curPower);

            // Restored balls count as fired but are not marked isDispatch, so a later
            // UpdateBallState(false) near a merge can freeze them.
            curSkinObjComponent.isFire = true;
            curSkinObjComponent.isDispatch = false;

            float getSizeVal = curMissionDef.GetBallSizeRatio(curPower);

            ballSkinTra.localScale = new Vector3(getSizeVal, getSizeVal, getSizeVal);

            ballSkinTra.GetComponent<Rigidbody>().mass = view.ballMass * getSizeVal;

            ballSkinTra.GetComponent<Rigidbody>().useGravity = true;

            ballSkinTra.GetComponent<Rigidbody>().Sleep();
            ballObj.transform.Find("Ball_Gem_0").localPosition = new Vector3(0, 0, 0) { x = sonPosX, y = sonPosY, z = 0 };

            SetBallMesh(ballSkinTra);
        }
    }

    public Ball UpdataBallPower(GameObject ballObj, int num, int buffType = BuffTypeEnum.noBuff, bool isFlyMid = false)
    {
        Transform ballEntity = ballObj.transform.Find("Ball_Gem_0");
        Ball returnBall = ballEntity.GetComponent<Ball>();

        // All changes are skipped when the entity has no Ball component, and that null result is
        // returned.
        if (returnBall)
        {
            float getSizeVal = curMissionDef.GetBallSizeRatio(num);
            // For a merge, it stores the target scale and shifts the entity one unit toward
            // negative z. It freezes nearby non-dispatch balls and tweens the entity to 2.5 times
            // size; OnBallScale then shrinks it back. With a ratio of 0.8, it tweens to 2.0 and
            // back to 0.8, 0.1 s each.
            if (isFlyMid)
            {
                returnBall.scaleNum = getSizeVal;
                ballEntity.position = new Vector3(ballEntity.position.x, ballEntity.position.y, ballEntity.position.z - 1);
                ballEntity.GetComponent<Rigidbody>().isKinematic = false;
                UpdateBallState(false, ballEntity.gameObject); //将可以掉出来的球取消kinematic

                iTween.ScaleTo(ballEntity.gameObject, iTween.Hash("scale", new Vector3(getSizeVal, getSizeVal, getSizeVal) * 2.5f, "time", 0.1f
               , "oncomplete", "OnBallScale", "oncompleteparams", ballObj, "oncompletetarget", gameObject));

                // A merged ball always takes the current skin, even if it came from a buff ball
                // with the random mesh.
                if (ballEntity.GetComponent<MeshFilter>().mesh != curSkinMesh)
                {
                    ballEntity.GetComponent<MeshFilter>().mesh = curSkinMesh;
                    ballEntity.GetComponent<MeshCollider>().sharedMesh = curSkinMesh;
                }

                
            }
            else
            {
                ballEntity.localScale = new Vector3(getSizeVal, getSizeVal, getSizeVal);
            }
            // Mass, power and buff are written after scaling. UpdatePower then refreshes the
            // Ball's own display.
            ballEntity.GetComponent<Rigidbody>().mass = view.ballMass * getSizeVal;
            returnBall.powerNum = num;
            returnBall.buffType = buffType;
            returnBall.UpdatePower();
        }
        return returnBall;
    }

    //球放大之后的再缩小时为视觉上有效，就是球碰在一起
    private void OnBallScale(GameObject ballObj)
    {
        Transform ballEntity = ballObj.transform.Find("Ball_Gem_0");
        float getSizeVal = ballEntity.GetComponent<Ball>().scaleNum;
        iTween.ScaleTo(ballEntity.gameObject, iTween.Hash("scale", new Vector3(getSizeVal, getSizeVal, getSizeVal), "time", 0.1f
             , "oncomplete", "OnBallScaleComplete", "oncompleteparams", ballObj, "oncompletetarget", gameObject));

    }

    private void OnBallScaleComplete(GameObject ballObj)
    {
        Transform ballEntity = ballObj.transform.Find("Ball_Gem_0");

        // Undoes the -1 z shift and zeroes the local z. It then unfreezes every ball that was
        // frozen around the merge.
        ballEntity.GetComponent<Rigidbody>().isKinematic = false;
        ballEntity.GetComponent<SphereCollider>().isTrigger = false;

        ballEntity.position = new Vector3(ballEntity.position.x, ballEntity.position.y, ballEntity.position.z + 1);  //做完掉出来的球的放大缩小移动再恢复


        Vector3 thisPoss = ballEntity.GetComponent<RectTransform>().localPosition;
        ballEntity.GetComponent<RectTransform>().localPosition = new Vector3(thisPoss.x, thisPoss.y, 0);

        //上面恢复了球的正确性，但是挤碰相交部分的球并未恢复正确性，所以下面需要恢复其他球也恢复正确性
        UpdateBallState(true);
    }

    /// <summary>
    /// 将下落的球的状态取消是先kinematic，所以遍历所有已经落地的小球，将其重力打开
    /// </summary>
    public void UpdateBallState(bool isUpdateAll, GameObject curCheckBall=null)
    {
        // With isUpdateAll, every ball is woken and made non-kinematic. Otherwise, balls within
        // 1.6 world units of curCheckBall that are not isDispatch are slept and made kinematic,
        // which can include curCheckBall itself.
        GameObject parentCon = GameObject.FindGameObjectWithTag("GameSpart");

        for (int i = 0; i < parentCon.transform.childCount; i++)
        {
            Transform tram = parentCon.transform.GetChild(i).transform.Find("Ball_Gem_0");

            if (tram)
            {
                Ball ball = tram.GetComponent<Ball>();

                Rigidbody b = tram.GetComponent<Rigidbody>();

                if (isUpdateAll)
                {
                    b.WakeUp();

                    b.isKinematic = false;
                }
                else
                {
                   
                    float dis = 0;
                    // With no ball to check, the distance stays 0, so every non-dispatch ball is
                    // frozen.
                    if (curCheckBall)
                    {
                        dis = Vector3.Distance(curCheckBall.GetComponent<Ball>().gameObject.transform.position, ball.gameObject.transform.position);
                    }

                    if (dis < 1.6f && !ball.isDispatch)
                    {
                        b.Sleep();

                        b.isKinematic = true;
                    }
                }
            }
        }
    }

    #endregion


    //根据小球权重位置，对比传入小球大小设置其小球的皮肤
    private void SetBallMesh(Transform ball, Mesh mesh = null)
    {
        // Nothing is assigned when curSkinMesh is missing, even if an explicit mesh is passed.
        if (ball && curSkinMesh)
        {
            if (mesh != null)
            {
                ball.GetComponent<MeshFilter>().mesh = mesh;
                ball.GetComponent<MeshCollider>().sharedMesh = mesh;
            }
            else
            {
                ball.GetComponent<MeshFilter>().mesh = curSkinMesh;
                ball.GetComponent<MeshCollider>().sharedMesh = curSkinMesh;
            }
        }
    }


    #region 炸弹、材料球处理
    public void OnGameOver()
    {
        Debug.Log("GameOver 。。。。");
        model.isGameOverToOverUI = true;
        dispatcher.Dispatch(MainApp.Event.Menu_MoveToOtherScreen, new UICommandData(UIName.OverUI, true));
    }

    public void OnVictoryComplete()
    {
        // Must be called after a goal. Until then, drops stay disabled and autosaves stay off. It
        // then spawns the next held ball.
        isCanVictoryFall = true;
        isSaveCurBalls = true;
        isStartDestroy = false;
        CreatBall();
    }



    #endregion

    #region 背景皮肤替换
    public void ReplaceBgSkin()
    {

        // Only the chosen skin among the bought ones is applied. With no match, the background is
        // left unchanged.
        for (int i = 0; i < model.skinData.buyBgSkinArr.Count; i++)
        {
            if (model.skinData.buyBgSkinArr[i].ID == model.GetChoiceBgSkin())
            {
                ReplaceBgSkin("LeftBgImage", "LeftBgImage", model.skinData.buyBgSkinArr[i]);
                ReplaceBgSkin("RightBgImage", "RightBgImage", model.skinData.buyBgSkinArr[i]);

                // The up and down side pieces reuse the "LeftBgLittle" and "RightBgLittle" images.
                ReplaceBgSkin("LeftBgUp", "LeftBgLittle", model.skinData.buyBgSkinArr[i]);
                ReplaceBgSkin("RightBgUp", "RightBgLittle", model.skinData.buyBgSkinArr[i]);
                ReplaceBgSkin("RightBgDown", "RightBgLittle", model.skinData.buyBgSkinArr[i]);
                ReplaceBgSkin("LeftBgDown", "LeftBgLittle", model.skinData.buyBgSkinArr[i]);

                //通关指示
                string imgName = "UpBgImg";
                string path = "MyImg/BgSkin/" + model.skinData.buyBgSkinArr[i].SkinDef.Image + "/" + model.skinData.buyBgSkinArr[i].SkinDef.Image + "_" + imgName;

                Sprite sp1 = Util.GetSpritePrefabs(model.skinData.buyBgSkinArr[i].SkinDef.Image + imgName, path);

                GameObject.FindGameObjectWithTag("CanvasBg").transform.Find("UpPassBg").GetComponent<Image>().sprite = sp1;
                GameObject.FindGameObjectWithTag("CanvasBg").transform.Find("UpPassBg").Find("PassWayValueBg").GetComponent<Image>().sprite = sp1;

                imgName = "LeftUnder";
                path = "MyImg/BgSkin/" + model.skinData.buyBgSkinArr[i].SkinDef.Image + "/" + model.skinData.buyBgSkinArr[i].SkinDef.Image + "_" + imgName;
                sp1 = Util.GetSpritePrefabs(model.skinData.buyBgSkinArr[i].SkinDef.Image + imgName, path);
                GameObject.FindGameObjectWithTag("UnderLeft").transform.Find("WoodLeft").Find("UnderLeftImg").GetComponent<Image>().sprite = sp1;


                imgName = "RightUnder";
                path = "MyImg/BgSkin/" + model.skinData.buyBgSkinArr[i].SkinDef.Image + "/" + model.skinData.buyBgSkinArr[i].SkinDef.Image + "_" + imgName;
                sp1 = Util.GetSpritePrefabs(model.skinData.buyBgSkinArr[i].SkinDef.Image + imgName, path);
                GameObject.FindGameObjectWithTag("UnderRight").transform.Find("WoodRight").Find("UnderRightImg").GetComponent<Image>().sprite = sp1;


                break;
            }
        }
    }

    private void ReplaceBgSkin(string objName, string imgName, BuyBgSkinData data)
    {
        // Sprites load from "MyImg/BgSkin/<Image>/<Image>_<imgName>" and go to the named child of
        // "BgImage" under "CanvasBg".
        string path = "MyImg/BgSkin/" + data.SkinDef.Image + "/" + data.SkinDef.Image + "_" + imgName;

        Sprite sp1 = Util.GetSpritePrefabs(data.SkinDef.Image + "_" + imgName, path);

        GameObject.FindGameObjectWithTag("CanvasBg").transform.Find("BgImage").Find(objName).GetComponent<Image>().sprite = sp1;
    }
    #endregion



    /// <summary>
    /// 检测闪电球的消碰
    /// </summary>
    public void CheckRangeBall(GameObject obj)
    {
        if (obj)
        {
            GameObject parentCon = GameObject.FindGameObjectWithTag("GameSpart");

            for (int i = 0; i < parentCon.transform.childCount; i++)
            {
                Transform tram = parentCon.transform.GetChild(i).transform.Find("Ball_Gem_0");

                if (tram)
                {
                    Ball b = tram.GetComponent<Ball>();

                    Ball c = obj.GetComponent<Ball>();

                    // Matches another fired ball of the same power within 1.2 world units that is
                    // not merged, clearing or entering. Only the first match is merged per call.
                    if (b != c && c.powerNum== b.powerNum && 
                        b.isFire && !b.isMerged && !b.isClearing && !b.isEnter
                        && Vector3.Distance(c.gameObject.transform.position, b.gameObject.transform.position)<= 1.2f
                        )
                    {
                        b.RangeMerge(obj, true);

                        break;
                    }

                }
            }
        }
    }

    #region 连续消除

    private void CheckBatter()
    {
        Debug.Log("连击 ---》" + batterNum);

        // CheckBatter fires 1.1 s after the last merge. A single lone merge leaves batterNum at 0
        // and adds nothing; two or more quick merges add one combo.
        if (batterNum >= 1)
        {
            //一定数量球弹出
            batterTotalCount++;

            CheckBatterRedGift();
        }
        batterNum = 0;

        // Each combo window ends with a save unless a goal is in progress.
        if (isSaveCurBalls) SaveCurBalls();

    }


    private void CheckBatterRedGift()
    {
        if (batterTotalCount >= 1)
        {
            Debug.Log("连击总数：" + batterTotalCount);
            model.redGift_RemoveBall_OnBatterNum = batterTotalCount;

            // The reward is sent only more than 10 s after startCountTime. For example, with
            // startCountTime 5 and the time now 16, 11 > 10, so it is sent.
            if(Time.time-startCountTime > RemoveBallBatterTime)
            {
                Debug.Log("连击 发送  》》" + batterTotalCount);
                dispatcher.Dispatch(MainApp.Event.UIController_GetRedGiftReceiveInfo, RedGiftState.RemoveBall);
            }
        }

    }

    private void MainGame_ClearBatterNum()
    {
        startCountTime = Time.time;
        batterTotalCount = 0;
        Debug.Log("连击 清除连消");
    }


    //目前结束条件，所有检测点都有球
    public bool IsGameOver()
    {
        // Returns true only when "CheckLayer" exists and every child's CheckPointScript reports
        // isInCheck. A layer with no children also returns true, and a missing layer returns
        // false.
        bool isOver = true;

        GameObject parentCon = GameObject.FindGameObjectWithTag("CheckLayer");

        if (parentCon)
        {
            for (int i = 0; i < parentCon.transform.childCount; i++)
            {
                Transform tram = parentCon.transform.GetChild(i);

                if (tram && !tram.GetComponent<CheckPointScript>().isInCheck)
                {
                    isOver = false;
                }
            }
        }
        else
        {
            isOver = false;
        }


        return isOver;
    }


    public void StartRandomRotate(GameObject obj )
    {
        Animation anim = obj.transform.Find("Ball_Gem_0").GetComponent<Animation>();

        // The rotation clip is taken from the Animation on this mediator's own "Ball_Gem_0" child,
        // then looped on the target ball.
        if (anim.clip.name != "ball_RandomRotate")
        {
            anim.clip = gameObject.transform.Find("Ball_Gem_0").GetComponent<Animation>().GetClip("ball_RandomRotate");
        }

        anim.clip.wrapMode = WrapMode.Loop;
        anim.Play();
    }

    #endregion


    #region 闪电球
    public void AddForceToBalls()
    {
        GameObject parentCon = GameObject.FindGameObjectWithTag("GameSpart");

        for (int i = 0; i < parentCon.transform.childCount; i++)
        {
            Transform tram = parentCon.transform.GetChild(i).transform.Find("Ball_Gem_0");

            if (tram)
            {
                Ball ball = tram.GetComponent<Ball>();

                if(ball != null && ball.isFire)
                {
                    // Both Range calls use the integer overload, whose maximum is exclusive. The
                    // push is -50 to 49 sideways and 50 to 149 upward, applied only to fired
                    // balls.
                    tram.GetComponent<Rigidbody>().AddForce(UnityEngine.Random.Range(-50,50), UnityEngine.Random.Range(50, 150),0f );
                }
            }
        }
    }

    #endregion

    private void GlobalChangeGlobalLight()
    {
        view.OpenLight();
    }



    private void BigBallEliminate()
    {
        GameObject parentCon = GameObject.FindGameObjectWithTag("GameSpart");

        for (int i = 0; i < parentCon.transform.childCount; i++)
        {
            Ball curBall = parentCon.transform.GetChild(i).transform.Find("Ball_Gem_0").GetComponent<Ball>();

            int getCurMissionMinBall = curMissionDef.GetMinCreatBall();

            // Removes every fired ball whose power is at most the mission's smallest spawnable
            // power.
            if (curBall.isFire && curBall.powerNum <= getCurMissionMinBall)
            {
                curBall.DieHandler();
            }
        }
    }



    public void ClearAllBall()
    {
        GameObject parentCon = GameObject.FindGameObjectWithTag("GameSpart");

        // Walks backwards over fired balls. The current goal ball is spared, and the held unfired
        // ball is never touched.
        for (int i = parentCon.transform.childCount - 1; i >= 0; i--)
        {
            Transform tram = parentCon.transform.GetChild(i);

            if (tram != null && tram.transform.Find("Ball_Gem_0") != null)
            {
                Ball curBall = tram.transform.Find("Ball_Gem_0").GetComponent<Ball>();

                if (curBall && curBall.isFire)
                {
                    if (maxBallObj)
                    {
                        if (maxBallObj != tram.gameObject) curBall.ClearBall();
                    }
                    else
                    {
                        curBall.ClearBall();
                    }
                }
            }
        }
    }




    public void ClearData()
    {
        // Resets only experience and score; mission, level and board are left as they are.
        model.SetCurExp(0);
        model.SetScore(0);
        dispatcher.Dispatch(MainApp.Event.Menu_UpdateCurScore, model.GetScore());
    }
}
