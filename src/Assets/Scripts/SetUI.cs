/*
 * Drives the in-game settings panel. Init finds child labels by name, fills the static button and
 * description text from localized strings, then hides the panel. Show brings the panel to the
 * front and refreshes the version label. The back-to-main and quit buttons open a confirmation
 * popup whose callback saves the game before leaving, but only when the popup passes 0. The save
 * and load buttons open the save-file screen in the matching mode.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

public class SetUI : MonoBehaviour, IUIManager
{
    private Text titleText;
    private Text desText;
    [SerializeField]
    private Text versionText;
    public void Init()
    {
        titleText = transform.Find("title").GetComponent<Text>();
        desText = transform.Find("des").GetComponent<Text>();
        // Transform.Find returns null for a missing child, so a renamed child makes the
        // GetComponent call here throw. This also replaces any inspector-assigned versionText.
        versionText = transform.Find("version").GetComponent<Text>();



        var exitMain = transform.Find("backmain").Find("Text").GetComponent<Text>();
        var exit = transform.Find("exitGame").Find("Text").GetComponent<Text>();


        exitMain.text = LgManager.GetLgById(138);
        exit.text = LgManager.GetLgById(139);

        // The description is the localized text for id 140, a newline, then the join string.
        desText.text = string.Format("{0}\n{1}", LgManager.GetLgById(140), LgManager.GetJoinQQStr());
        // Setup leaves the panel hidden until Show is called.
        Hide();
    }

    public void Show()
    {
        gameObject.SetActive(true);
        // Moving it to the last sibling draws it above the other UI under the same parent.
        transform.SetAsLastSibling();
        // The version is re-read on every Show rather than once in Init.
        versionText.text = GlobaleData.GetGameVersion();
    }

    public void Hide()
    {
        gameObject.SetActive(false);
    }

    public void BackClick()
    {
        Hide();

    }



    public void BackMainClick()
    {
        PopBoxInfo boxInfo = new PopBoxInfo(string.Empty);
        boxInfo.des = string.Format(LgManager.GetLgById(141), LgManager.GetLgById(138));
        boxInfo.btnTitle[0] = LgManager.GetLgById(2);
        boxInfo.btnTitle[1] = LgManager.GetLgById(3);
        // The third button gets an empty title.
        boxInfo.btnTitle[2] = string.Empty;

        boxInfo.isReport = false;
        // The popup calls BackMain with its result.
        boxInfo.onClickEvent = BackMain;

        Game.Instance.PopBox.Show(boxInfo);
    }

    public void EndGameClick()
    {
        PopBoxInfo boxInfo = new PopBoxInfo(string.Empty);
        boxInfo.des = string.Format(LgManager.GetLgById(141), LgManager.GetLgById(139));
        boxInfo.btnTitle[0] = LgManager.GetLgById(2);
        boxInfo.btnTitle[1] = LgManager.GetLgById(3);
        boxInfo.btnTitle[2] = string.Empty;

        boxInfo.isReport = false;
        boxInfo.onClickEvent = EndGame;

        Game.Instance.PopBox.Show(boxInfo);
    }

    public int BackMain(int type)
    {
        // Only 0 saves and returns to the main UI. Any other value does nothing, and 0 is returned
        // in every case.
        if (type == 0)
        {
            Game.GameDataManager.SaveGame();
            Game.Instance.BackToMainUI();
        }
        return 0;
    }

    public int EndGame(int type)
    {
        // As in BackMain, only 0 saves before quitting.
        if (type == 0)
        {
            Game.GameDataManager.SaveGame();
            GlobaleData.QuitGame();
        }
        return 0;
    }


    public void SaveFileClick()
    {
        Game.Instance.SaveFileUI.Show(SaveType.saveFile);
    }


    public void FetchFileClick()
    {
        Game.Instance.SaveFileUI.Show(SaveType.fetchFile);
    }
}
