/*
 * Sends usage events to a remote web service, where each event name is an entry whose score counts
 * how often it happened. On launch it raises a saved launch count and reports selected launches. A
 * repeating coroutine also reports every five minutes of real time. Each report first downloads
 * the entry's current score, adds one and then uploads the new value.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class Analytics : MonoBehaviour
{
	public static Analytics instance;

	private float timer;
	private string privateCode = "YOUR_DREAMLO_PRIVATE_CODE";
	private string publicCode = "YOUR_DREAMLO_PUBLIC_CODE";
	private string webURL = "http://dreamlo.com/lb/";

	private int timerCount = 1;

	private void Awake()
	{
		if (instance == null)
		{
			instance = this;
			DontDestroyOnLoad(this.gameObject);
		}
		else
			Destroy(this.gameObject);

		timerCount = 0;
		StartCoroutine(Timer());
	}

    // Use this for initialization
    void Start()
    {
		SaveManager.Instance.state.count++;
		SaveManager.Instance.UpdateState();
        UpdateAppStarted();
    }

    /// <summary>
    /// The real-time wait ignores timeScale; the first tick raises timerCount from 0 to 1 and sends
    /// Mins5, the next sends Mins10, and so on.
    /// </summary>
    IEnumerator Timer()
    {
        yield return new WaitForSecondsRealtime(300);
        timerCount++;
        UpdateEvent("Mins" + (5 * timerCount));
        StartCoroutine(Timer());
    }

	public void UpdateAppStarted()
	{
		// Reports only launches 1, 2 and 5 and every tenth launch; for example, count 30 sends
		// AppStartedAndroid30.
		if (SaveManager.Instance.state.count == 1 || SaveManager.Instance.state.count == 2 ||
				SaveManager.Instance.state.count == 5 || SaveManager.Instance.state.count % 10 == 0)
		{
			UpdateEvent("AppStartedAndroid" + SaveManager.Instance.state.count);
		}
	}

	public void UpdateEvent(string s)
    {
        UpdateData(s);
    }

    void UpdateData(string s)
    {
        StartCoroutine(DownloadData(s));
    }

    IEnumerator UploadData(string s, int i)
    {
        WWW www = new WWW(webURL + privateCode + "/add/" + WWW.EscapeURL(s + "/") + i);
        yield return www;
    }

    IEnumerator DownloadData(string s)
    {
        int i = 0;
        WWW www = new WWW(webURL + publicCode + "/pipe-get/" + s);
        yield return www;

        // An empty reply means the entry has no score yet, so 1 is uploaded; a non-empty reply
        // that carries an error leaves i at 0.
        if (www.text == string.Empty)
        {
            i++;
        }
        else
        {
            if (string.IsNullOrEmpty(www.error))
            {
                // The reply is split on pipes and its second field is the score, so a reply of
                // "Mins5|3" gives 3 and uploads 4.
                string[] entry = www.text.Split(new char[] { '|' });
                i = int.Parse(entry[1]);
                i++;
            }


        }

        StartCoroutine(UploadData(s, i));
    }
}
