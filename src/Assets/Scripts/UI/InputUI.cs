/*
 * Shows a modal text-input box described by an InputInfo and returns the edited text to its
 * onCallback. Show fills the title and description with default texts when those strings are empty
 * and puts defaultStr in the field; BtnClickEvent normalizes the text and treats unchanged text as
 * a cancel. A callback result of 0 closes the box and resumes the game if it has been entered; any
 * other value leaves the box open for the caller to hide.
 */
using UnityEngine;
using UnityEngine.UI;

public class InputUI : MonoBehaviour, IUIManager
{
    Text   titleText;
    Text   contextText ;
    Text  typeText;
    InputField inputfield ;


    InputInfo inputInfo;

    /// <summary>
    /// The starting text; submitting it unchanged is reported as a cancel.
    /// </summary>
    string oldStr;
    public void Init()
    {
        Transform plane = transform.Find("plane").transform;
        titleText =plane.Find("title").GetComponent<Text>();
       

        Transform des = plane.Find("inputNode").transform;
        contextText = des.Find("des").GetComponent<Text>();
        typeText = des.Find("gomgzuoshi").GetComponent<Text>();
        inputfield = des.Find("InputField").GetComponent<InputField>();

        Transform btn = plane.Find("btnlist").transform;

        
        Text tex0 = btn.Find("0").Find("Text").GetComponent<Text>();
        tex0.text = LgManager.GetLgById(2);
        Text tex1 = btn.Find("1").Find("Text").GetComponent<Text>();
        tex1.text = LgManager.GetLgById(3);
           

        // Init hides the box, so it stays closed until Show is called.
        Hide();
    }

    public void Show()
    {
        gameObject.SetActive(true);
        // Moving to the last sibling draws the box above the other UI under the same parent.
        transform.SetAsLastSibling();
    }

    public void Show(InputInfo info)
    {
        oldStr =  info.defaultStr;
        inputInfo = info;

        if (info.titleStr ==string.Empty)
        {
            titleText.text = LgManager.GetLgById(0);
            Debug.Log("info.titleStr == null");
        }
        else
        {
            titleText.text = info.titleStr;
            Debug.Log("info.titleStr != null");
        }

        if(info.desStr == string.Empty)
        {
            contextText.text = LgManager.GetLgById(1);
        }
        else
        {
            contextText.text = info.desStr;
        }

        if (info.type == (int)InputInfoType.InputInfoType_editHotelName)
        {
            typeText.text = LgManager.GetLgById(4);
        }
        else
        {
            typeText.text = LgManager.GetLgById(250);
        }
        inputfield.text = oldStr;


        Show();
    }

    /// <summary>
    /// 随机起名
    /// </summary>
    public void RandomName()
    {
        // Picks a studio name for hotel renames and a project name for any other type.
        if (inputInfo.type == (int)InputInfoType.InputInfoType_editHotelName)
        {
            string str = LgManager.RandomStudioName();
            inputfield.text = str;
        }
        else
        {
            string str = LgManager.RandomProjectName();
            inputfield.text = str;
        }
        
    }

    public void RandomStudioName()
    {
        string str = LgManager.RandomStudioName();
        inputfield.text = str;
    }

    public void Hide()
    {
        gameObject.SetActive(false);
    }

    // Start is called before the first frame update
    void Start()
    {
        
    }

    /// <summary>
    /// OK with an empty field does nothing and the box stays open. If the normalized text equals
    /// the original, for example "Alpha" kept as "Alpha", the callback receives the "no" type
    /// instead of OK.
    /// </summary>
    public void BtnClickEvent(int nType)
    {

        if (nType == (int)InputInfoBox_Type.InputInfoBox_type_ok)
        {
            if (inputfield.text == string.Empty)
            {
                return;
            }
        }

        string newstr = GlobaleData.GetNewReplaceStr(inputfield.text);

        if (newstr.Equals(oldStr))
        {
            nType = (int)InputInfoBox_Type.InputInfoBox_type_no;
        }

        // IsEnterGame is read before the callback runs, and only then is the game resumed on
        // close.
        var isenter = Game.Instance.IsEnterGame;
        int retValue = 0;
        if(inputInfo.onCallback !=null)
        {
           retValue= inputInfo.onCallback.Invoke(nType, newstr);
        }
        if(retValue ==0)
        {
            Hide();
            if(isenter)
            {
                Game.Instance.ResumePause();
            }
        }

       

    }
}
