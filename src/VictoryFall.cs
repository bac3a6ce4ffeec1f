/*
 * Runs the level-change transition after a win as a chain of timed Invoke calls. FallStart loads
 * the canvas prefabs, keeps references to the current floor halves and lock ring, and retags the
 * current canvases and lock ring with an "Old" suffix so later tag lookups can tell old from new.
 * Falling then builds the new canvases and starts the drop, and each step schedules the next,
 * ending in GameMediator.OnVictoryComplete.
 */
using System.Collections.Generic;
using UnityEngine;

public class VictoryFall : MonoBehaviour {
    private GameObject CanvasBgPrefabs;
    private GameObject CanvasGamePrefabs;

    private GameObject UnderLeft;
    private GameObject UnderRight;
    private GameObject LockRing;

    private GameObject GameSpart;


	// Use this for initialization
	void Start () {
		
	}
    /// <summary>
    /// Must run before Falling, because it fills the fields that Falling and UnderOpen use.
    /// UnderLeft, UnderRight and LockRing are captured before the retag, so they keep pointing at
    /// the old objects.
    /// </summary>
    public void FallStart()
    {
        CanvasBgPrefabs = Util.GetObjPrefabs("CanvasBgPrefabs", "MyPrefabs/CanvasBgPrefabs");
        CanvasGamePrefabs = Util.GetObjPrefabs("CanvasGamePrefabs", "MyPrefabs/CanvasGamePrefabs");

        UnderLeft = GameObject.FindGameObjectWithTag("UnderLeft");
        UnderRight = GameObject.FindGameObjectWithTag("UnderRight");
        LockRing = GameObject.FindGameObjectWithTag("LockRing");

        GameObject oldBgCanvas = GameObject.FindGameObjectWithTag("CanvasBg");
        GameObject oldGameCanvas = GameObject.FindGameObjectWithTag("CanvasGame");
        GameObject oldLockRing = GameObject.FindGameObjectWithTag("LockRing");

        oldBgCanvas.tag = "CanvasBgOld";
        oldGameCanvas.tag = "CanvasGameOld";
        oldLockRing.tag = "LockRingOld";

        GameSpart = GameObject.FindGameObjectWithTag("GameSpart");
        Invoke("Falling", 0);
    }
    /// <summary>
    /// 成功下落
    /// </summary>
    public void Falling()
    {
        //实例化一个新的背景情景
        GameObject newBgCanvas = Object.Instantiate(CanvasBgPrefabs);
        // Names are reset because Instantiate appends "(Clone)". Both new canvases go under the
        // object tagged ContextView.
        newBgCanvas.name = "CanvasBg";
        newBgCanvas.transform.SetParent(GameObject.FindGameObjectWithTag("ContextView").transform);
        //实例化一个新的保护
        GameObject newGameCanvas = Object.Instantiate(CanvasGamePrefabs);
        newGameCanvas.name = "CanvasGame";
        newGameCanvas.transform.SetParent(GameObject.FindGameObjectWithTag("ContextView").transform);

        //所有面板开始下落
        LockRing.transform.parent.gameObject.GetComponent<Animation>().Play();

        UnderLeft.GetComponent<Animation>().Play();
        // Clearing the tag means later lookups for UnderLeft and UnderRight no longer return these
        // old floor pieces.
        UnderLeft.tag = "Untagged";

        UnderRight.GetComponent<Animation>().Play();
        UnderRight.tag = "Untagged";

        GameObject.FindGameObjectWithTag("ScriptsController").GetComponent<GameMediator>().ReplaceBgSkin();

        Invoke("UnderOpen", 1f);
    }

    /// <summary>
    /// 地板掉落 可以开始关卡
    /// </summary>
    private void UnderOpen()
    {
        // Turning off isKinematic hands the ring to physics so the upward force of 300 takes
        // effect; a kinematic body ignores forces.
        LockRing.GetComponent<Rigidbody>().isKinematic = false;
        LockRing.GetComponent<Rigidbody>().AddForce(0, 300, 0);
        LockRing.GetComponent<Animation>().Play();

        GameSpart.GetComponent<Animation>().Play();

        // Play() with no argument plays the component's default clip, so the clip is switched to
        // the opening one first.
        UnderLeft.GetComponent<Animation>().clip = UnderLeft.GetComponent<Animation>().GetClip("UnderLeftOpen");
        UnderLeft.GetComponent<Animation>().Play();

        UnderRight.GetComponent<Animation>().clip = UnderRight.GetComponent<Animation>().GetClip("UnderRightOpen");
        UnderRight.GetComponent<Animation>().Play();

        GameObject.FindGameObjectWithTag("GameCamera").GetComponent<Animation>().Play();

        GameObject.FindGameObjectWithTag("ScriptsController").GetComponent<GameMediator>().InitTargetBall();

        // Delays are counted from this call: lock removal at 1.5 s, old canvases at 2.3 s, passage
        // closed at 3 s and camera reset at 3.5 s. FallComplete comes one second after the reset,
        // which is 5.5 s after Falling.
        Invoke("DestroyLock", 1.5f);
        Invoke("DestroyOld", 2.3f);
        Invoke("ClosePassWay", 3f);
        Invoke("ResetCamera", 3.5f);
    }
    private void DestroyLock()
    {
        // Unity's bool check is false for a null or already destroyed object, so a repeated call
        // does nothing.
        if (LockRing)
        {
            Object.Destroy(LockRing);
        }
    }

    private void ClosePassWay()
    {
        // Matches the canvas still tagged CanvasBg, since the previous one was retagged
        // CanvasBgOld in FallStart.
        GameObject _TopCanvasBg = GameObject.FindGameObjectWithTag("CanvasBg");
        _TopCanvasBg.transform.Find("UpPassBg").GetComponent<Animation>().Play();
    }

    private void DestroyOld()
    {
        GameObject OldGameSpart = GameObject.FindGameObjectWithTag("CanvasGameOld").transform.Find("GameSpart").gameObject;
        GameObject NewGameSpart = GameObject.FindGameObjectWithTag("CanvasGame").transform.Find("GameSpart").gameObject;
        //转移设置
        List<GameObject> movedBalls = new List<GameObject>();
        // Children are gathered into a list before reparenting, because each SetParent removes a
        // child from OldGameSpart and would shift the indices of a loop over it. The old canvases
        // are destroyed only after their balls have moved across.
        for (int i =0; i < OldGameSpart.transform.childCount; i++)
        {
            movedBalls.Add(OldGameSpart.transform.GetChild(i).gameObject);
        }
        for (int i = 0; i < movedBalls.Count; i++)
        {
            movedBalls[i].transform.SetParent(NewGameSpart.transform);
        }

        //旧的关卡界面
        Object.Destroy(GameObject.FindGameObjectWithTag("CanvasBgOld").gameObject);
        Object.Destroy(GameObject.FindGameObjectWithTag("CanvasGameOld").gameObject);
    }

    /// <summary>
    /// 复原摄像机
    /// </summary>
    private void ResetCamera()
    {
        // Only y is zeroed on both canvases and the camera; x and z are kept.
        Vector3 position = GameObject.FindGameObjectWithTag("CanvasGame").transform.position;
        position.y = 0f;
        GameObject.FindGameObjectWithTag("CanvasGame").transform.position = position;

        position = GameObject.FindGameObjectWithTag("CanvasBg").transform.position;
        position.y = 0f;
        GameObject.FindGameObjectWithTag("CanvasBg").transform.position = position;

        position = GameObject.FindGameObjectWithTag("GameCamera").transform.position;
        position.y = 0f;
        GameObject.FindGameObjectWithTag("GameCamera").transform.position = position;

        Invoke("FallComplete", 1f);
    }
    private void FallComplete()
    {
        GameObject.Find("ScriptsController").GetComponent<GameMediator>().OnVictoryComplete();
    }
}
