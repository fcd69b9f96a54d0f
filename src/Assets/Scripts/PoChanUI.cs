/*
 * Popup whose text names the hotel and the current game date. Its confirm button counts the event
 * in the ChengJiuM record, saves it and quits the game, while the close button only hides the
 * popup.
 */
using UnityEngine;
using UnityEngine.UI;

public class PoChanUI : MonoBehaviour, IUIManager
{
    private Text titleText;
    private Text contextText;

    public void Init()
    {
        Transform plane = transform.Find("plane").transform;
        titleText = plane.Find("title").GetComponent<Text>();
        contextText = plane.Find("des").GetComponent<Text>();

        Transform btnlist = plane.Find("btnlist").transform;
        Text btnText = btnlist.Find("0").Find("Text").GetComponent<Text>();
        // Button labels are set once here; Show refreshes only the title and description.
        btnText.text = LgManager.GetLgById(273);

        Text btnText1 = btnlist.Find("1").Find("Text").GetComponent<Text>();
        btnText1.text = LgManager.GetLgById(274);

        Hide();
    }

    public void Show()
    {
        titleText.text = LgManager.GetLgById(271);

        string hotelName = Game.GameDataManager.GetHotelName2();
        TimeInfo timeInfo = Game.GameDataManager.GetTimeInfo();
        string str1 = LgManager.GetLgById(272);
        string str2 = string.Format(str1, hotelName,timeInfo.year,timeInfo.month,timeInfo.day);


        contextText.text = str2;

        transform.gameObject.SetActive(true);
        transform.SetAsLastSibling();
    }

    public void Hide()
    {
        transform.gameObject.SetActive(false);
    }

    public void PoChangClick()
    {
        // Saved before QuitGame, so the raised count is stored before the game exits.
        Game.GameDataManager.ChengJiuM.AddPoChangCount();
        Game.GameDataManager.SaveChengJiu();

        GlobaleData.QuitGame();
    }

    public void CloseClick()
    {
        this.Hide();
    }
}
