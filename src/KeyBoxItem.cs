/*
 * Holds the view state of one key box, and the behaviour that runs when one of the nine boxes is
 * clicked. Clicking spends a key and rolls a reward from the def that matches how many boxes are
 * open, and the mediator records the reward in the model. Half a second later the box node is
 * swapped for the reward node, filled from that model entry. CheckBtnEnable can be called by the
 * panel before Start runs, so both methods add the Button when it is missing and look up the
 * mediator lazily.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 钥匙盒_表现层数据
/// </summary>
public class KeyBoxItem
{
    public int state = 0;   //0未打开  1已打开
    public string iconName = "";    //奖励的道具icon
    public string iconPath = "";    //奖励的道具icon的路劲
    public int num = 5;    //奖励的道具数量
}

/// <summary>
/// 钥匙盒每一项数据和事件
/// </summary>
public class KeyBoxItemData : MonoBehaviour
{

    public int id;  //序号

    KeyBoxUIMediator keyBoxUIMediator;

    //未打开的盒子节点
    GameObject cubPrefab;
    //已打开的奖励节点
    GameObject rewardCon;
    // Use this for initialization
    void Start()
    {
        keyBoxUIMediator = GameObject.FindGameObjectWithTag("CanvasUI").transform.Find("KeyBoxUI").gameObject.GetComponent<KeyBoxUIMediator>();

        if (!this.gameObject.transform.Find("Bg").gameObject.GetComponent<Button>())
        {
            // The listener is attached only when this code creates the Button, so repeated calls
            // don't stack up handlers.
            this.gameObject.transform.Find("Bg").gameObject.AddComponent<Button>().onClick.AddListener(this.OnClick);
        }
        // The Box and ShowReward nodes are cached only after this call, so OnClick does nothing
        // until Start has run.
        CheckBtnEnable();
        cubPrefab = this.gameObject.transform.Find("Bg").Find("Box").gameObject;
        rewardCon = this.gameObject.transform.Find("Bg").Find("ShowReward").gameObject;
    }
    void OnClick()
    {
        if (cubPrefab)
        {
            if (this.Mediator().model.GetKeyBoxKeyNum() > 0)
            {
                // The button is disabled at once, so a second click during the animation can't
                // spend another key.
                this.gameObject.transform.Find("Bg").gameObject.GetComponent<Button>().enabled = false;

                //打开奖励逻辑 begin
                int openedNum = 0;
                // Every entry in the model list is counted, not only this box's, to get how many
                // boxes are already open.
                for (int i = 0; i < this.Mediator().model.GetKeyBoxList().Count; i++)
                {
                    if (this.Mediator().model.GetKeyBoxList()[i].state == 1)
                    {
                        openedNum++;
                    }
                }
                // openedNum is the ordinal of this opening. With 3 boxes already opened, it is 4,
                // and the def whose minCount and maxCount range includes 4 is used.
                openedNum = openedNum + 1;
                //步骤1、搜索开盒子的次数，获得一份奖励
                IEnumerable<KeyBoxDef> keyBoxDefs = GameDefManager.INSTANCE.GetKeyBoxDefs();
                KeyBoxDef keyBoxDef = new KeyBoxDef();
                // The first def whose range holds the count wins. If none matches, a freshly
                // constructed KeyBoxDef is used.
                foreach (KeyBoxDef v in keyBoxDefs)
                {
                    if (openedNum >= v.minCount && openedNum <= v.maxCount)
                    {
                        keyBoxDef = v;
                        break;
                    }
                }

                //步骤2：根据开盒子按钮对应得奖励概率获得一份奖励
                int randomNum = Random.Range(0, 100);

                // The roll is 0 to 99. With weight1 30 and weight2 50: 0 to 29 gives reward 1, 30
                // to 79 gives reward 2, and 80 to 99 falls to reward 3.
                if (randomNum < keyBoxDef.weight1)
                {
                    this.Mediator().GetReward(id, keyBoxDef.type1, keyBoxDef.number1);
                }
                else if (randomNum >= keyBoxDef.weight1 && randomNum < (keyBoxDef.weight1 + keyBoxDef.weight2))
                {
                    this.Mediator().GetReward(id, keyBoxDef.type2, keyBoxDef.number2);
                }
                else
                {
                    this.Mediator().GetReward(id, keyBoxDef.type3, keyBoxDef.number3);
                }


                //打开奖励逻辑 end
                cubPrefab.transform.Find("Muxiang_moxing").gameObject.GetComponent<Animation>().Play();


                // ShowReward reads the model entry that GetReward has just written for this id.
                Invoke("ShowReward", 0.5f);
            }
        }
    }
    /// <summary>
    /// 检测按钮状态
    /// </summary>
    public void CheckBtnEnable()
    {
        if (!this.gameObject.transform.Find("Bg").gameObject.GetComponent<Button>())
        {
            this.gameObject.transform.Find("Bg").gameObject.AddComponent<Button>().onClick.AddListener(this.OnClick);
        }
        // The id indexes the model list directly, so the list must hold an entry for it. States
        // other than 0 and 1 leave the button as it is.
        if (this.Mediator().model.GetKeyBoxList()[id].state == 1)
        {
            this.gameObject.transform.Find("Bg").gameObject.GetComponent<Button>().enabled = false;
        }
        else if (this.Mediator().model.GetKeyBoxList()[id].state == 0)
        {
            this.gameObject.transform.Find("Bg").gameObject.GetComponent<Button>().enabled = true;
        }
    }


    /// <summary>
    /// Looks the mediator up on first use, because CheckBtnEnable can run before Start has cached
    /// it.
    /// </summary>
    KeyBoxUIMediator Mediator()
    {
        if (keyBoxUIMediator == null)
        {
            keyBoxUIMediator = GameObject.FindGameObjectWithTag("CanvasUI").transform.Find("KeyBoxUI").gameObject.GetComponent<KeyBoxUIMediator>();
        }
        return keyBoxUIMediator;
    }

    void ShowReward()
    {
        cubPrefab.SetActive(false);
        rewardCon.SetActive(true);
        rewardCon.transform.Find("Icon").gameObject.GetComponent<Image>().sprite = Util.GetSpritePrefabs(Mediator().model.GetKeyBoxList()[id].iconName, Mediator().model.GetKeyBoxList()[id].iconPath);
        rewardCon.transform.Find("Icon").gameObject.GetComponent<Image>().SetNativeSize();
        rewardCon.transform.Find("NumText").gameObject.GetComponent<Text>().text = "" + Mediator().model.GetKeyBoxList()[id].num;
    }
}
