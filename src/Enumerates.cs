/*
 * Holds fixed strings in two classes: FindName for object names and Tags for tag names. Both
 * derive from MonoBehaviour but hold only constants, so code reads the values through the class
 * name and needs no component instance.
 */
using UnityEngine;

public class FindName : MonoBehaviour
{
    public const string GameBallsMesh = "Ball_Gem_0";
    public const string TargetBallsMesh = "Ball_CorrectUvs_0";
    public const string BallLine = "BallLine";
}
public class Tags : MonoBehaviour
{
    public const string Untagged = "Untagged";
    public const string ScriptsController = "ScriptsController";
    public const string GameSpart = "GameSpart";

    public const string MainCamera = "MainCamera";
    public const string GameCamera = "GameCamera";

    public const string CanvasGame = "CanvasGame";
    public const string CanvasUI = "CanvasUI";
    public const string CanvasBg = "CanvasBg";
    public const string UnderLeft = "UnderLeft";
    public const string UnderRight = "UnderRight";

    public const string CheckLayer = "CheckLayer";

}
