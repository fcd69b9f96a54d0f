/*
 * Shows the save slots in a scroll view and lets the player save into a slot, load from one,
 * delete one, or unlock a new one by watching an ad. Show(SaveType) sets the mode and title, then
 * UpdateList rebuilds the cell data from the stored file headers, and OnUpdateCellInfo fills each
 * visible cell. A cell click goes to SaveFetchBox, which either opens the unlock popup or a
 * confirmation popup whose callback, BoxCallBack, saves or loads. The slot being acted on is kept
 * in curFileInfo between the click and the popup callback, so every popup callback works on the
 * slot that was clicked last.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using System.IO;
using DG.Tweening;

public class SaveFileUI : MonoBehaviour, IUIManager
{
    /// <summary>
    /// Set by SaveFetchBox and DelFile before their popup is shown; DelFileBox and BoxCallBack read
    /// it later, when the popup answers.
    /// </summary>
    private FileInfo curFileInfo;
    /// <summary>
    /// Set only in Show(SaveType); the plain Show() keeps whatever mode was set before.
    /// </summary>
    private SaveType savetype;
    private ScroViewList scroViewList;
    private Text titleText;

    /// <summary>
    /// Must run before any Show: it caches the title and list, connects the list's fill and click
    /// callbacks to this class, and leaves the panel hidden.
    /// </summary>
    public void Init()
    {
        titleText = transform.Find("title").GetComponent<Text>();
        scroViewList = transform.Find("Scroll View").GetComponent<ScroViewList>();
        scroViewList.InitInfo();
        scroViewList.onUpdateDelegate = OnUpdateCellInfo;
        scroViewList.onClickDelegate = OnClickCell;
        Hide();
    }


    private void OnClickCell(CellDataInfo data)
    {
        SaveFetchBox((FileInfo)data);
    }

    /// <summary>
    /// Cells are reused for different slots, so both texts are cleared first; otherwise an empty
    /// slot would keep the text of the slot the cell showed before.
    /// </summary>
    private void OnUpdateCellInfo(ScroViewCell cell, CellDataInfo dataInfo)
    {
        FileInfo info = (FileInfo)dataInfo;
        var text1 = cell.transform.Find("text1").GetComponent<Text>();
        var text2 = cell.transform.Find("text2").GetComponent<Text>();
        var img = cell.transform.Find("Image").GetComponent<Image>();

        var text3 = img.transform.Find("biaoji").GetComponent<Text>();

        var newImg = cell.transform.Find("new");

        text1.text = string.Empty;
        text2.text = string.Empty;

        var btn = cell.transform.Find("del").GetComponent<Button>();
        // Removing before adding keeps a reused cell at one DelFile handler instead of adding
        // another each time it is refilled.
        btn.onClick.RemoveListener(DelFile);
        btn.onClick.AddListener(DelFile);

        if (!info.IsNull)
        {
            string moneyStr = LgManager.GetLgById(24);
            string hotelName = Game.GameDataManager.GetHotelName2(info.hotelName);
            hotelName = string.Format("<size=30>{0}</size>", hotelName);


            string info1 = string.Format(moneyStr, LgManager.GetLgById(17), (LgManager.GetMoneyStr(info.money)));

            TimeInfo ti = GlobaleData.GetTimeInfo(info.day);

            string time = string.Format(LgManager.GetLgById(5), ti.year, ti.month, ti.day, ti.totalDay);

            string info2 = string.Format(moneyStr, LgManager.GetLgById(128), time);

            string info3 = string.Format(moneyStr, LgManager.GetLgById(18), info.shengwang);

            string curTime = info.time;

            text1.text = string.Format("{0}\n{1}\n{2}", hotelName, info1, info3);
            text2.text = string.Format("{0}\n{1}", time, curTime);

        }

        // Slot index 0 is labelled "Auto"; every other slot shows its number.
        if (info.Index == 0)
        {
            text3.text = "Auto";
        }
        else
        {
            text3.text = info.Index.ToString();
        }

        newImg.gameObject.SetActive(info.isNew);

        var unlockTrans = cell.transform.Find("unlock");
        // The lock overlay shows only on slots that are not unlocked, which InitDataList sets for
        // the extra empty slot.
        unlockTrans.gameObject.SetActive(!info.isUnLock);

    }

    /// <summary>
    /// The button handler gets no arguments, so the clicked cell is found through the EventSystem's
    /// selected object, whose parent carries the ScroViewCell. Empty slots do nothing; otherwise a
    /// confirmation popup opens, with different text for slot 0.
    /// </summary>
    private void DelFile()
    {
        GameObject go = UnityEngine.EventSystems.EventSystem.current.currentSelectedGameObject;
        var cell = go.transform.parent.GetComponent<ScroViewCell>();

        var info = (FileInfo)cell.CellData;
        curFileInfo = info;
        if (curFileInfo.IsNull)
            return;

        PopBoxInfo boxInfo = new PopBoxInfo(string.Empty);

        if (curFileInfo.Index == 0)
        {
            boxInfo.des = LgManager.GetLgById(133);
        }
        else
        {
            boxInfo.des = string.Format(LgManager.GetLgById(134), curFileInfo.Index);
        }
        boxInfo.btnTitle[0] = LgManager.GetLgById(2);
        boxInfo.btnTitle[1] = LgManager.GetLgById(3);
        boxInfo.btnTitle[2] = string.Empty;

        boxInfo.isReport = false;
        boxInfo.onClickEvent = DelFileBox;

        Game.Instance.PopBox.Show(boxInfo);


    }

    /// <summary>
    /// Only button index 0 deletes. The list is then rebuilt so the slot shows as empty.
    /// </summary>
    private int DelFileBox(int type)
    {
        if (type == 0)
        {
            Game.GameDataManager.DeleteFile(curFileInfo.Index);
            UpdateList();
        }
        return 0;
    }




    /// <summary>
    /// SetAsLastSibling draws the panel above its sibling UI.
    /// </summary>
    public void Show()
    {
        gameObject.SetActive(true);
        UpdateList();
        transform.SetAsLastSibling();
    }

    public void Show(SaveType type)
    {
        savetype = type;
        if (savetype == SaveType.saveFile)
        {
            titleText.text = LgManager.GetLgById(124);
            Debug.Log("saveFile");
        }
        else
        {
            titleText.text = LgManager.GetLgById(125);
            Debug.Log("fetchFile");
        }


        Show();
    }


    private void UpdateList()
    {
        List<CellDataInfo> showDateList = new List<CellDataInfo>();
        InitDataList(showDateList);
        scroViewList.UpdateShow(showDateList, true);

    }

    /// <summary>
    /// Builds one FileInfo per recorded file, reading each header, and tracks the non-empty one
    /// with the largest timeLong so that it can be flagged as new. Example: count 3 and maxCount 5
    /// give slots 0, 1 and 2 from headers plus a locked empty slot 3. With count equal to maxCount,
    /// no extra slot is added.
    /// </summary>
    private void InitDataList(List<CellDataInfo> list)
    {
        FileInfo newInfo = null;
        //记录文件数量
        int count = Game.GameDataManager.GetFileCount();

        //允许的文件总数量
        int maxCount = GlobaleData.MaxFileCount;

        for (int i = 0; i < count; i++)
        {
            FileInfo info = new FileInfo();
            info.Index = i;
            info.isNew = false;
            info.isUnLock = true;
            Game.GameDataManager.OpenFileHeader(info);

            list.Add(info);

            if (!info.IsNull)
            {
                // The strict comparison means that when times are equal, the lower index stays the
                // newest.
                if (newInfo == null)
                    newInfo = info;
                else if (newInfo.timeLong < info.timeLong)
                {
                    newInfo = info;
                }
            }
        }

        //显示最近一条
        if (newInfo != null && !newInfo.IsNull)
        {
            newInfo.isNew = true;
        }

        //添加一个空的
        if (count < maxCount)
        {
            FileInfo info = new FileInfo();
            info.Index = count;
            info.isNew = false;
            info.IsNull = true;
            info.isUnLock = false;
            list.Add(info);
        }


    }

    public void Hide()
    {
        gameObject.SetActive(false);
    }

    public void BackClick()
    {
        Hide();
    }

    /// <summary>
    /// Asks whether to unlock a slot; the confirm button starts an ad through UnlockPopBoxClick.
    /// </summary>
    public void UnlockClick()
    {
        PopBoxInfo boxInfo = new PopBoxInfo(string.Empty);
        boxInfo.des = LgManager.GetLgById(135);
        boxInfo.btnTitle[0] = LgManager.GetLgById(2);
        boxInfo.btnTitle[1] = LgManager.GetLgById(3);
        boxInfo.btnTitle[2] = string.Empty;

        boxInfo.isReport = false;
        boxInfo.onClickEvent = UnlockPopBoxClick;

        Game.Instance.PopBox.Show(boxInfo);
    }

    private int UnlockPopBoxClick(int type)
    {
        if (type == 0)
        {
            PalyAdsInfo info = new PalyAdsInfo();
            info.palyAdsCallBack = PlayAdsCallBack;
            AdsManager.Instance.PlayAds(info);
        }

        return 0;
    }

    /// <summary>
    /// Only a fully played ad counts. It raises the stored file count and the ad counter, and the
    /// rebuild reads the new count, so the former locked slot becomes a normal empty slot.
    /// </summary>
    private void PlayAdsCallBack(PalyAdsInfo info)
    {
        if (info.asdState == AdsState.AdsState_playOk)
        {
            Game.GameDataManager.AddFileCount();
            Game.GameDataManager.ChengJiuM.AddPalyAdsCount();
            UpdateList();
        }
    }


    /// <summary>
    /// Locked slots go straight to the unlock popup. Otherwise an occupied slot needs a
    /// confirmation popup, and an empty slot calls BoxCallBack(0) directly, as if confirmed.
    /// </summary>
    public void SaveFetchBox(FileInfo data)
    {
        FileInfo info = data;
        curFileInfo = data;
        if (!info.isUnLock)
        {
            UnlockClick();
            return;
        }

        if (savetype == SaveType.saveFile)
        {
            //覆盖文件需要弹框
            if (curFileInfo.Index == 0)
            {
                Game.Instance.LogTextUI.Show(LgManager.GetLgById(279), LogType.LogType_error);
                return;
            }

            if (!curFileInfo.IsNull)
            {
                PopBoxInfo boxInfo = new PopBoxInfo(string.Empty);
                boxInfo.des = string.Format(LgManager.GetLgById(131), curFileInfo.Index);
                boxInfo.btnTitle[0] = LgManager.GetLgById(137);
                boxInfo.btnTitle[1] = LgManager.GetLgById(3);
                boxInfo.isReport = false;
                boxInfo.onClickEvent = BoxCallBack;
                Game.Instance.PopBox.Show(boxInfo);
            }
            else
            {
                BoxCallBack(0);
            }
        }
        else
        {
            // In load mode an empty slot still reaches BoxCallBack(0), which does nothing for an
            // empty slot.
            if (!curFileInfo.IsNull)
            {
                PopBoxInfo boxInfo = new PopBoxInfo(string.Empty);
                if (curFileInfo.Index == 0)
                {
                    boxInfo.des = LgManager.GetLgById(126);
                }
                else
                {
                    boxInfo.des = string.Format(LgManager.GetLgById(130), curFileInfo.Index);
                }
                boxInfo.btnTitle[0] = LgManager.GetLgById(136);
                boxInfo.btnTitle[1] = LgManager.GetLgById(3);
                boxInfo.isReport = false;
                boxInfo.onClickEvent = BoxCallBack;
                Game.Instance.PopBox.Show(boxInfo);
            }
            else
            {
                BoxCallBack(0);
            }
        }
    }

    /// <summary>
    /// Button 0 confirms. Saving rebuilds the list so the slot shows its new header. Loading hides
    /// the panel before LoadGame and happens only for a non-empty slot. Always returns 0.
    /// </summary>
    private int BoxCallBack(int nType)
    {
        if (nType == 0)
        {
            if (savetype == SaveType.saveFile)
            {
                Game.GameDataManager.SaveFile(curFileInfo.Index);
                UpdateList();
            }
            else
            {
                if (!curFileInfo.IsNull)
                {
                    Hide();
                    Game.Instance.LoadGame(curFileInfo.Index);
                }
            }
        }



        return 0;
    }

}
