/*
 * Shows a message in the child "des" Text, colored by log type, and hides it 2.5 seconds later
 * through a DOTween sequence. Init must run before Show so the Text is found.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

public class LogTextUI : MonoBehaviour, IUIManager
{
    Text desText;

    public void Init()
    {
        desText = transform.Find("des").GetComponent<Text>();
      
        Hide();
    }

    public void Show(string des, LogType type)
    {
        desText.text = des;
        if (type == LogType.LogType_good)
        {
            desText.color = GlobaleData.GetUIColor(UIColor.wenbenhei);
        
        }
        else
        {
            desText.color = GlobaleData.GetUIColor(UIColor.hongse);
        
        }

        Show();
        string taskId = "showId";
        // Cancels the previous message's pending hide without running it, so that hide cannot cut
        // this message short.
        DOTween.Kill(taskId,false);
        Sequence  sq = DOTween.Sequence();
        sq.AppendInterval(2.5f);
        sq.AppendCallback(()=> 
        {
            Hide();
        });

        sq.SetId(taskId);
    }

    public void Show()
    {
        gameObject.SetActive(true);
        // Moving to last sibling draws the message above the other UI under the same parent.
        transform.SetAsLastSibling();
    }

    public void Hide()
    {
        gameObject.SetActive(false);
    }
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        
    }
}
