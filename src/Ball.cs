/*
 * A ball that, once fired, merges with another fired ball of equal power: the target's power goes
 * up by one, its skins and colours refresh, and this ball is destroyed. OnCollisionEnter finds a
 * matching pair and calls RangeMerge, which freezes both rigidbodies and sets isMergeEffect.
 * Update then slides this ball toward mergeBall each frame, and within 0.12 units it calls
 * MergeHandler on the target and schedules ClearBall. isEnter on both balls marks them as taken by
 * a merge, so neither can start a second one. gameMediator is found in Start by the
 * "ScriptsController" tag, and Update and the collision handlers use it.
 */
using strange.extensions.mediation.impl;
using UnityEngine;

public class Ball : EventMediator
{
    /// <summary>
    /// Level of the ball. It indexes ballColors directly and ballSkins as powerNum - 1, so a ball
    /// shown by UpdatePower needs a power of at least 1.
    /// </summary>
    public int powerNum = 1;
    /// <summary>
    /// True while this ball is gliding toward mergeBall. Update only moves or merges while it is
    /// set.
    /// </summary>
    private bool isMergeEffect = false;
    /// <summary>
    /// Makes FireBallComplete fire at most once per ball; it is cleared after the first call.
    /// </summary>
    public bool isDispatch = true;
    private GameObject mergeBall = null;
    public bool isFire = false;
    public int buffType = BuffTypeEnum.noBuff;
    public float scaleNum = 1;

    /// <summary>
    /// False while a ball that has not been fired overlaps another ball's trigger. It turns true
    /// again on exit, or 1.5 s after the last entry.
    /// </summary>
    public bool isCanFire = true;

    /// <summary>
    /// Set on both the moving ball and its target while a merge is under way; OnCollisionEnter
    /// skips any pair where either one has it.
    /// </summary>
    public bool isEnter = false;

    private GameMediator gameMediator;

    public bool isMerged = false;

    public bool isClearing = false;

    /// <summary>
    /// Time.time at which a delayed merge may start moving; 0 means no delay and no power recheck.
    /// </summary>
    public float delayCallTime = 0;

    // Use this for initialization
    void Start()
    {
        gameMediator = GameObject.FindGameObjectWithTag("ScriptsController").GetComponent<GameMediator>();
    }

    // Update is called once per frame
    void Update()
    {
        // Base speed is 5 units/s, raised by batterNum: 0 gives 5, 1 gives 5.5, 2 gives 6, 3 gives
        // 6.5, and 4 or more gives 7.
        float moveSpeed = 5;
        if (gameMediator.batterNum > 3)
        {
            moveSpeed = moveSpeed * 1.4f;
        }
        else if (gameMediator.batterNum > 2)
        {
            moveSpeed = moveSpeed * 1.3f;
        }
        else if (gameMediator.batterNum > 1)
        {
            moveSpeed = moveSpeed * 1.2f;
        }
        else if (gameMediator.batterNum > 0)
        {
            moveSpeed = moveSpeed * 1.1f;
        }
        float moveDistance = moveSpeed * Time.deltaTime;
        // When delayCallTime is 0 this is true on the first frame, so an immediate merge starts
        // moving at once.
        if (isMergeEffect && Time.time > delayCallTime)
        {
            // Only a delayed merge (delayCallTime set by RangeMerge) rechecks powers. If the
            // target's power changed during the wait, this ball is released back to gravity and
            // collisions, the target is released for later merges, and the merge is dropped.
            if (delayCallTime != 0)
            {
                if (mergeBall.GetComponent<Ball>().powerNum != powerNum)
                {
                    isEnter = false;
                    delayCallTime = 0;

                    gameObject.GetComponent<Rigidbody>().WakeUp();
                    gameObject.GetComponent<SphereCollider>().isTrigger = false;
                    gameObject.GetComponent<Rigidbody>().useGravity = true;
                    gameObject.GetComponent<Rigidbody>().isKinematic = false;

                    mergeBall.GetComponent<Ball>().isEnter = false;
                    mergeBall.GetComponent<Rigidbody>().isKinematic = false;

                    mergeBall = null;
                    delayCallTime = 0;
                    isMergeEffect = false;
                }
            }

            // The recheck above may have cleared mergeBall, and this check then ends the merge for
            // this frame.
            if (mergeBall)
            {

                Vector3 fromPosition = gameObject.GetComponent<RectTransform>().position;

                Vector3 targetPosition =
                    mergeBall.GetComponent<RectTransform>().position;
                if (Vector3.Distance(fromPosition, targetPosition) < 0.12f)
                {
                    isClearing = true;


                    mergeBall.GetComponent<Ball>().MergeHandler();

                    // Cancels any ClearBall already pending, so exactly one destroy is scheduled
                    // 0.2 s from now.
                    if (IsInvoking("ClearBall"))
                    {
                        CancelInvoke("ClearBall");
                    }

                    Invoke("ClearBall", 0.2f);
                    isMergeEffect = false;

                    // With power 0, MergeHandler does nothing if it is called on this ball during
                    // the 0.2 s before it is destroyed.
                    this.powerNum = 0;
                    return;
                }
                else
                {
                    // MoveTowards never overshoots, so the ball lands exactly on the target if the
                    // step is larger than the gap.
                    gameObject.transform.position =
                        Vector3.MoveTowards(gameObject.transform.position, targetPosition, moveDistance);

                }
            }
        }

    }

    /// <summary>
    /// Only balls that have not been fired track overlaps. Each new overlap restarts the 1.5 s
    /// timer that sets isCanFire again.
    /// </summary>
    void OnTriggerEnter(Collider collid)
    {
        if (!isFire)
        {
            if (collid.tag == "Ball")
            {
                isCanFire = false;
                if (IsInvoking("OnclearCanFire"))
                {
                    CancelInvoke("OnclearCanFire");
                }

                Invoke("OnclearCanFire", 1.5f);
            }
        }
    }

    void OnTriggerExit(Collider collid)
    {
        if (!isFire)
        {
            if (collid.tag == "Ball")
            {
                isCanFire = true;
            }
        }
    }

    void OnclearCanFire()
    {
        isCanFire = true;
    }

    void OnCollisionEnter(Collision collid)
    {
        
        // A fired ball reports completion on its first contact with anything that is not tagged
        // Wall.
        if (isDispatch && collid.collider.tag != "Wall" && isFire)
        {
            gameMediator.FireBallComplete();
            isDispatch = false;
        }
        // ball is only dereferenced when the collider is tagged Ball, because && stops early
        // otherwise.
        Ball ball = collid.collider.gameObject.GetComponent<Ball>();
        if (collid.collider.tag == "Ball" && ball.isFire)
        {


            // A resting ball struck by a fired ball also reports, because its isDispatch starts
            // true.
            if (isDispatch)
            {
                gameMediator.FireBallComplete();
                isDispatch = false;
            }


            if (isFire)
            {
                if (!isEnter && !ball.isEnter)
                {
                    // A weight-buff ball does not merge. It drops to power 0, plays the effect in
                    // ballColors[0], pushes the other balls and removes itself 0.4 s later.
                    if (buffType == BuffTypeEnum.weightBuffType)
                    {
                        powerNum = 0;

                        Color color = GameObject.FindGameObjectWithTag("ScriptsController").GetComponent<GameMediator>()
                            .view.ballColors[powerNum];

                        Fuse(color);
                        gameMediator.AddForceToBalls();

                        Invoke("ClearBall", 0.4f);

                        return;
                    }

                    // A random-buff target takes this ball's power, so the equality check below
                    // always passes and the merge goes ahead.
                    if (ball.buffType == BuffTypeEnum.randomBuffType)
                    {
                        ball.powerNum = powerNum;
                        ball.buffType = BuffTypeEnum.noBuff;
                    }

                    if (ball.powerNum == powerNum)
                    {
                        RangeMerge(collid.collider.gameObject);
                    }
                }
            }

        }
    }


    /// <summary>
    /// Claims collid as the merge target unless this ball is already in a merge or already has a
    /// target. The target becomes kinematic so it stays still. This ball sleeps, loses gravity and
    /// becomes a kinematic trigger, so Update can move it through other colliders. With
    /// isHandleWait the move waits 0.3 s and the target's power is checked again first.
    /// </summary>
    public void RangeMerge(GameObject collid , bool isHandleWait = false)
    {
      
        if (!isEnter && mergeBall == null)
        {
            mergeBall = collid;
            mergeBall.GetComponent<Ball>().isEnter = true;
            mergeBall.GetComponent<Rigidbody>().isKinematic = true;
            mergeBall.GetComponent<SphereCollider>().isTrigger = false;

             isEnter = true;

             gameObject.GetComponent<Rigidbody>().Sleep();
             gameObject.GetComponent<Rigidbody>().useGravity = false;

            gameObject.GetComponent<Rigidbody>().isKinematic = true;
            gameObject.GetComponent<SphereCollider>().isTrigger = true;

            if (isHandleWait)
            {
                // For example, a call at Time.time 10 starts moving at 10.3.
                delayCallTime = Time.time + 0.3f;
            }
            else
            {
                delayCallTime = 0;
            }

            isMergeEffect = true;
        }
    }

    /// <summary>
    /// Releases the target back to normal physics, if there is one, and destroys this ball's parent
    /// object. It is reached through Invoke after a merge, a weight buff or a death.
    /// </summary>
    public void ClearBall()
    {
        if (mergeBall)
        {
            mergeBall.GetComponent<Ball>().isEnter = false;


            mergeBall.GetComponent<Rigidbody>().WakeUp();
            mergeBall.GetComponent<SphereCollider>().isTrigger = false;
            mergeBall.GetComponent<Rigidbody>().useGravity = true;
            mergeBall.GetComponent<Rigidbody>().isKinematic = false;
        }

        mergeBall = null;
        isEnter = false;

        isMergeEffect = false;
        powerNum = 0;

        Destroy(gameObject.transform.parent.gameObject);
    }


    /// <summary>
    /// Called on the target by the moving ball. The powerNum &gt; 0 guard makes a ball that has
    /// already been zeroed ignore the call.
    /// </summary>
    public void MergeHandler()
    {

        if (powerNum > 0)
        {
            isMerged = true;

            //更新分数
            gameMediator.UpdateCurScore(powerNum);

            // The colour is read before the increment, and UpdatePower reads powerNum - 1 after
            // it, so both use the same index. Merging two power-2 balls plays ballColors[2] and
            // tints the new power-3 ball with ballColors[2].
            Color color = GameObject.FindGameObjectWithTag("ScriptsController").GetComponent<GameMediator>().view
                .ballColors[powerNum];

            Fuse(color);

            powerNum = powerNum + 1;

            //更新小球最大模型
            gameMediator.UpdateMaxBall(transform.parent.gameObject);

            UpdatePower();

            // Runs after UpdatePower so the check sees the new power.
            gameMediator.CheckRangeBall(gameObject);

        }
    }

    /// <summary>
    /// Reuses the parent's FuseEffect and adds one on first use. Its speed follows batterNum.
    /// </summary>
    void Fuse(Color color)
    {
        if (transform.parent.gameObject.GetComponent<FuseEffect>())
        {
            transform.parent.gameObject.GetComponent<FuseEffect>().StartEffect(color, gameMediator.batterNum);
        }
        else
        {
            transform.parent.gameObject.AddComponent<FuseEffect>();
            transform.parent.gameObject.GetComponent<FuseEffect>().StartEffect(color, gameMediator.batterNum);
        }
    }

    /// <summary>
    /// Material 1 gets either the buff skin at buffType - 1 (so buff types start at 1) or the power
    /// skin at powerNum - 1. Material 0 gets the colour ballColors[powerNum - 1] and the mesh
    /// texture for the ball definition's 1-based meshImg.
    /// </summary>
    public void UpdatePower()
    {
        if (buffType != BuffTypeEnum.noBuff)
        {
            GetComponent<MeshRenderer>().materials[1].mainTexture = GameObject.FindGameObjectWithTag("ScriptsController").GetComponent<GameMediator>()
                .view.buffBallSkins[buffType - 1];
        }
        else
        {
            GetComponent<MeshRenderer>().materials[1].mainTexture = GameObject.FindGameObjectWithTag("ScriptsController").GetComponent<GameMediator>()
                .view.ballSkins[powerNum - 1];
        }
      

        Color color = GameObject.FindGameObjectWithTag("ScriptsController").GetComponent<GameMediator>().view
            .ballColors[powerNum - 1];

        GetComponent<MeshRenderer>().materials[0].SetColor("_Color", color);

        int ballMeshImg = GameDefManager.INSTANCE.GetBallDef(powerNum).meshImg;


        GetComponent<MeshRenderer>().materials[0].mainTexture =
            GameObject.FindGameObjectWithTag("ScriptsController").GetComponent<GameMediator>().view.ballColorMeshSkins[
                ballMeshImg - 1];

        if (buffType == BuffTypeEnum.noBuff)
        {
            SetBallLightCircle();
        }


    }

    /// <summary>
    /// 设置小球光圈
    /// </summary>
    public void SetBallLightCircle()
    {
        // UpdatePower already checks this, but the guard also covers public callers.
        if (buffType != BuffTypeEnum.noBuff)
        {
            return;
        
        }
        Util.ChangeLightCircle(this.gameObject, "");

    }

    /// <summary>
    /// 小球死亡
    /// </summary>
    public void DieHandler()
    {

        // Scores the current power, plays the effect, kicks the ball after 0.1 s, and removes it
        // 0.2 s after that.
        gameMediator.UpdateCurScore(powerNum);

        Color color = GameObject.FindGameObjectWithTag("ScriptsController").GetComponent<GameMediator>().view
            .ballColors[powerNum];

        Fuse(color);

        Invoke("AddForceHandler", 0.1f);

    }
    void AddForceHandler()
    {
        // These are int overloads with an exclusive maximum: x in [-50, 49] and y in [50, 149], so
        // the push always points upward.
        gameObject.GetComponent<Rigidbody>()
            .AddForce(UnityEngine.Random.Range(-50, 50), UnityEngine.Random.Range(50, 150), 0);

        Invoke("ClearBall", 0.2f);
    }
}
