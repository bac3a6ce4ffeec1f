/*
 * Moves the object from startPos to endPos along a curve with random control points, then destroys
 * it. StartMove sets the endpoints, duration and two control points. Update adds 0.01 to gameTimer
 * at most once per frame, and only when at least 0.01 s has passed. At 60 fps each frame adds
 * 0.01, so a 0.5 duration takes 50 frames, about 0.83 s. gameTimer is never reset, so it counts
 * from the first Update, not from StartMove.
 */
using UnityEngine;

public class curve : MonoBehaviour
{

    private float lastTime;
    private float duration = 0.5f;

    private Vector3 startPos;
    private Vector3 endPos;
    private Vector2 startCurvePos = new Vector2(0, 0);
    private Vector2 ctrlPos1;
    private Vector2 ctrlPos2;
    private Vector2 endCurvePos = new Vector2(1, 1);

    private float gameTimer;

    private bool isMove = false;

    private float currItemOffSetX;
    private float currItemOffSetY;

	// Use this for initialization
	void Start () {
    }
	
	// Update is called once per frame
	void Update () {
       {
            // The step is a fixed 0.01 rather than the real elapsed time, so the move runs slower
            // when the frame rate is low.
            if (Time.time - lastTime >= 0.01f)
            {
                gameTimer = gameTimer + 0.01f;

                if (gameTimer > duration)
                {
                    gameTimer = duration;

                    // Destroy takes effect after the frame, so the move() below still places the
                    // object at progress 1.
                    StopMove();
                }
                move();
                lastTime = Time.time;

            }
        }

    }

    void move()
    {
        if (isMove)
        {
            float percent = gameTimer / duration;
            float lineAnimValue = percent;

            Vector3 sPos = transform.position;

            // Each axis scales the start-to-end offset by the matching component of the curve
            // value at the current progress.
            sPos.x = startPos.x + (endPos.x - startPos.x) *
                     Util.GetCurveCoefficient(
                         startCurvePos, ctrlPos1, ctrlPos2,
                         endCurvePos, lineAnimValue).x;
            sPos.y = startPos.y + (endPos.y - startPos.y) *
                     Util.GetCurveCoefficient(
                         startCurvePos, ctrlPos1, ctrlPos2,
                         endCurvePos, lineAnimValue).y;

            transform.position = sPos;

        }
    }


    public void StartMove(Vector3 initpos ,Vector3 endPos,bool isLeft = false , float timer = 0.5f)
    {
        duration = timer;
       startPos = initpos;
        this.endPos = endPos;

        float startX = 0;
        float startY = 0;
        float endX = 100;
        float endY = 100;

        // By default both control points are drawn from [0, 1] on both axes. With isLeft, x ranges
        // over [-3.5, 3.5] and y over [-1, 1], which allows wider swings.
        if (isLeft)
        {
            startX = -350;
            startY = -100;
            endX = 350;
            endY = 100;
        }

        ctrlPos1.x = UnityEngine.Random.Range(startX, endX) / 100.0f;
        ctrlPos1.y = UnityEngine.Random.Range(startY, endY) / 100.0f;
        ctrlPos2.x = UnityEngine.Random.Range(startX, endX) / 100.0f;
        ctrlPos2.y = UnityEngine.Random.Range(startY, endY) / 100.0f;

        currItemOffSetX = UnityEngine.Random.Range(0, Screen.width);
        currItemOffSetY = UnityEngine.Random.Range(0, Screen.height);

        isMove = true;
    }

    public void StopMove()
    {
        Destroy(gameObject);
    }
}
