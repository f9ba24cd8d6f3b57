/*
 * Save-me panel that hides itself at Start. Closing reports false through the CloseCall delegate.
 * Saving reports true straight away in the Windows editor; elsewhere it sets Platform.reward and
 * requests a video.
 */
using UnityEngine;
using UnityEngine.UI;

public class SaveMe : MonoBehaviour {

    public delegate void CloseCall(bool flage);
    private CloseCall m_CloseCallFun;

    public CloseCall CloseCallFun
    {
        get
        {
            return m_CloseCallFun;
        }

        set
        {
            m_CloseCallFun = value;
        }
    }

    void Start () {
        gameObject.SetActive(false);
    }

    public void ShowSaveMe()
    {
        gameObject.SetActive(true);
    }

    public void ClickedCloseBtn()
    {
        if (m_CloseCallFun != null)
        {
            m_CloseCallFun(false);
        }
        gameObject.SetActive(false);
    }

    public void ClickedSaveMeBtn()
    {
        if (Application.platform == RuntimePlatform.WindowsEditor)
        {
            if (m_CloseCallFun != null)
            {
                m_CloseCallFun(true);
            }
            gameObject.SetActive(false);
            return;
        }
        // On device no callback fires here; the panel just hides after flagging the reward and
        // asking for the video.
        Platform.reward = 1;
        gameObject.SetActive(false);
        Platform.ShowVideo();
    }
}
