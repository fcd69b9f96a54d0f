/*
 * Runs a simple tip popup. Init caches the title and content labels under the "plane" child and
 * hides the popup. Show(title, context) fills both labels and displays the popup above its
 * siblings, using a localized default title when none is given.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

public class TipsUI : MonoBehaviour, IUIManager
{
    private Text titleText;
    private Text contextText;
    public void Init()
    {
        var plane = transform.Find("plane").transform;
        titleText = plane.Find("title").GetComponent<Text>();
        contextText = plane.Find("context").GetComponent<Text>();
        Hide();
    }

    public void Show()
    {
        gameObject.SetActive(true);
        transform.SetAsLastSibling();
    }


    public void Show(string title, string context)
    {
        // Only an exactly empty title gets the default. A null title is passed through unchanged.
        if (title == string.Empty)
        {
            title = LgManager.GetLgById(64);
        }

        titleText.text = title;
        contextText.text = context;
        Show();
    }

    public void Hide()
    {
        gameObject.SetActive(false);
    }

    public void CloseClick()
    {
        Hide();
    }
}
