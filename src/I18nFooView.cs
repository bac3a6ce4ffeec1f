/*
 * Holds the widgets that I18nFooMediator fills, found by child name when Init runs.
 */
using UnityEngine;
using UnityEngine.UI;
using strange.extensions.mediation.impl;

public class I18nFooView : View
{
    public Text ExampleText;
    public Button ExampleButton;
    public Button LoginButton;
    public Button BallButton;
    public GameObject GameObjectText2;
    /// <summary>
    /// Each named child must exist under this transform, because Find returns null for a missing
    /// name and the chained call then throws.
    /// </summary>
    internal void Init()
    {
        ExampleText = transform.Find("ExampleText").GetComponent<Text>();
        ExampleButton = transform.Find("ExampleButton").GetComponent<Button>();
        LoginButton = transform.Find("LoginButton").GetComponent<Button>();
        BallButton = transform.Find("BallButton").GetComponent<Button>();
        GameObjectText2 = transform.Find("Text2").gameObject;
    }
}
