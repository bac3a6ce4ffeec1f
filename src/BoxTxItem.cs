/*
 * Makes one withdrawal-amount item in the option row selectable. On click it highlights itself,
 * then asks the panel view to clear the highlight on every other item and store this item's index
 * as the current choice.
 */
using UnityEngine;
using UnityEngine.UI;
using strange.extensions.dispatcher.eventdispatcher.api;
using strange.extensions.dispatcher.api;
public class BoxTxItem : MonoBehaviour
{
    public int id;
    // Start is called before the first frame update
    void Start()
    {
        gameObject.AddComponent<Button>().onClick.AddListener(OnClick);
    }

    // Update is called once per frame
    void Update()
    {

    }

    private void OnClick()
    {
      
        gameObject.transform.Find("Bg").gameObject.SetActive(true);
        gameObject.transform.Find("TriangleLevelText").GetComponent<Text>().color = GameObject.FindGameObjectWithTag("CanvasUI").transform.Find("BoxTxUI").GetComponent<BoxTxUIView>().choiceTextUIColor;
        gameObject.transform.Find("ChoiceImg").gameObject.SetActive(true);
       
        // The highlight is set above first, so the view's pass only has to turn the other items
        // off and can skip this id.
        GameObject.FindGameObjectWithTag("CanvasUI").transform.Find("BoxTxUI").GetComponent<BoxTxUIView>().ResetChoiceItem(this.id);
    }

}
