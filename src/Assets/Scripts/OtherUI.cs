/*
 * Tabbed panel with four top buttons, fun0 to fun3, each paired with a content node elm0 to elm3
 * inside one ScrollRect. ClickFunc marks the chosen button, shows only its node, scrolls back to
 * the top and refreshes tab 0 (star levels) or tab 1 (other games). On every platform but Ios,
 * buttons 1 and 3 are hidden, so those tabs can be reached only on Ios. BackClick hides the panel
 * and resumes the paused game.
 */
using UnityEngine;
using UnityEngine.UI;

public class OtherUI : MonoBehaviour, IUIManager
{
    private Text titleText;
    private Transform topNode;

    private const int funSize = 4;
    private Button[] funcBtn;

    private int showIndex;

    private ScrollRect scroview;

    public void Init()
    {
        titleText = transform.Find("title").GetComponent<Text>();
        topNode = transform.Find("top");

        funcBtn = new Button[funSize];
        for (int i = 0; i < funSize; i++)
        {
            Button fbtn = topNode.Find(string.Format("fun{0}", i)).GetComponent<Button>();
            funcBtn[i] = fbtn;

            if (Game.Instance.PlatformType != MyPlatformType.Platform_Ios)
            {
                if (i == 1 || i == 3)
                {
                    fbtn.gameObject.SetActive(false);
                }
            }
        }

        scroview = transform.Find("list0").GetComponent<ScrollRect>();


        Hide();
    }

    void UpdateFunState(int index)
    {
        this.showIndex = index;
        for (int i = 0; i < funSize; i++)
        {
            Button fButton = funcBtn[i];
            if (this.showIndex == i)
            {
                GlobaleData.SetBtnSelState2(fButton, true);
            }
            else
            {
                GlobaleData.SetBtnSelState2(fButton, false);
            }

            Transform elmNode = GetElmNode(i);
            // A missing elm node is skipped, so a tab can have a button without any content node.
            if (elmNode)
            {
                elmNode.gameObject.SetActive(i == this.showIndex);
            }
        }
    }

    public void ClickFunc(int type)
    {
        UpdateFunState(type);
        //clear scro
        scroview.normalizedPosition = new Vector2(0, 1);

        if (type == 0)
        {
            this.UpdateStarLvlUI();
        }
        else if (type == 1)
        {
            this.UpdateOtherGameUI();
        }
    }

    Transform GetElmNode(int index)
    {
        string name = string.Format("elm{0}", index);
        Transform elmNode = scroview.content.transform.Find(name);
        return elmNode;
    }

    /// <summary>
    /// 更新酒店类型
    /// </summary>
    void UpdateStarLvlUI()
    {
        Transform elm0 = GetElmNode(0);
        // Each number is both a threshold and a child name under elm0. With HotelLvl 4, the ok
        // marks show on 2, 3 and 4 and stay hidden on 5 and 8.
        int[] stars = { 2, 3, 4, 5, 8 };
        int gamestarLvl = Game.GameDataManager.HotelLvl;

        for (int i = 0; i < stars.Length; i++)
        {
            string name = stars[i].ToString();
            Transform startNode = elm0.Find(name);
            Transform okNode = startNode.Find("ok");
            okNode.gameObject.SetActive(stars[i] <= gamestarLvl);
        }
    }

    /// <summary>
    /// 更新其他游戏
    /// </summary>
    void UpdateOtherGameUI()
    {
        Transform elm1 = GetElmNode(1);
        OtherGame game = elm1.Find("games").GetComponent<OtherGame>();

        // Cells are built on the first visit only; later calls return at once.
        game.InitInfo();
    }

    public void Show()
    {
        transform.gameObject.SetActive(true);
        this.ClickFunc(0);
        this.UpdateFunState(0);
        transform.SetAsLastSibling();
    }

    public void Hide()
    {
        transform.gameObject.SetActive(false);
    }

    public void BackClick()
    {
        this.Hide();

        Game.Instance.ResumePause();
    }

    public void TapClick()
    {
        Application.OpenURL(GlobaleData.platform_tapTap);
    }

    public void HaoYouClick()
    {
        Application.OpenURL(GlobaleData.platform_haoyou);
    }

    public void AppStoreClick()
    {
        Application.OpenURL(GlobaleData.platform_AppStore);
    }
}
