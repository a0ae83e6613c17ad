/*
 * Sends play-count and purchase-check log records to a web server. Callers use the lazily created
 * singleton, and each public method starts a coroutine. The coroutine turns its arguments into a
 * JSON object, posts it through WWW with JSON headers, and waits for the reply. The outcome is
 * only written to the debug log, so the caller never sees a failure.
 */
using UnityEngine;

using System.Text;
using System.Collections.Generic;
using System;

using LitJson;
using System.Collections;

public class LogManager : MonoBehaviour
{
    private static LogManager _instance = null;
    
    private static GameObject _container = null;
    /// <summary>
    /// The first call creates a new GameObject named LogManager and attaches this component to it,
    /// and later calls return that same component.
    /// </summary>
    public static LogManager GetInstance()
    {
        if(null == _instance)
        {
            _container = new GameObject();
            _container.name = "LogManager";
            _instance = _container.AddComponent(typeof(LogManager)) as LogManager;
        }

        return _instance;
    }

    /// <summary>
    /// The base URL comes from the SNOWBOARD_LOG_URL environment variable and falls back to a
    /// built-in default when that variable is unset.
    /// </summary>
    private string url = System.Environment.GetEnvironmentVariable("SNOWBOARD_LOG_URL") ?? "http://203.0.113.10//project_w001/log/";
    
    // Use this for initialization
    void Awake()
    {
    }

    void Start()
    {
    }

    // Update is called once per frame
    void Update()
    {
    }

    /// <summary>
    /// Returns at once without waiting for the request, so the send must run as a coroutine on this
    /// component.
    /// </summary>
    public void LogTotalPlayCount(string ID, int playCount)
    {
        Debug.Log("LogManager::LogTotalPlayCount");

        StartCoroutine(LogTotalPlayCountToServer(ID, playCount));
    }

    /// <summary>
    /// For ID "abc" and playCount 5, the body is the JSON object {"ID":"abc","playCount":"5"}, with
    /// the count sent as a string and posted to logPlayCount.php.
    /// </summary>
    IEnumerator LogTotalPlayCountToServer(string ID, int playCount)
    {
        Dictionary<string, string> dic = new Dictionary<string, string>();
        dic.Add("ID", ID);
        dic.Add("playCount", playCount.ToString());

        string jsonString = JsonMapper.ToJson(dic);

        //헤더
        Dictionary<string, string> header = MakeJsonHeader(jsonString);

        //인코딩
        Encoding encoding = new UTF8Encoding();

        //보냄
        WWW www = new WWW(url + "logPlayCount.php", encoding.GetBytes(jsonString), header);

        //기다림
        yield return www;

        //에러 없으면
        if (www.isDone && www.error == null)
        {
            Debug.Log("received LogTotalPlayCountToServer data : " + www.text);
        }
        else
        {
            Debug.Log("www error : " + www.error);
        }
    }

    public void LogCheckPurchase(string ID, string purchaseSku)
    {
        Debug.Log("LogManager::LogCheckPurchase");

        StartCoroutine(LogCheckPurchaseToServer(ID, purchaseSku));
    }

    /// <summary>
    /// Same flow as the play-count upload, with the body holding ID and purchaseSku and posted to
    /// logCheckPurchase.php.
    /// </summary>
    IEnumerator LogCheckPurchaseToServer(string ID, string purchaseSku)
    {
        Dictionary<string, string> dic = new Dictionary<string, string>();
        dic.Add("ID", ID);
        dic.Add("purchaseSku", purchaseSku);

        string jsonString = JsonMapper.ToJson(dic);

        //헤더
        Dictionary<string, string> header = MakeJsonHeader(jsonString);

        //인코딩
        Encoding encoding = new UTF8Encoding();

        //보냄
        WWW www = new WWW(url + "logCheckPurchase.php", encoding.GetBytes(jsonString), header);

        //기다림
        yield return www;

        //에러 없으면
        if (www.isDone && www.error == null)
        {
            Debug.Log("received LogCheckPurchaseToServer data : " + www.text);
        }
        else
        {
            Debug.Log("www error : " + www.error);
        }
    }

    /// <summary>
    /// Content-Length is set to the string's character count.
    /// </summary>
    private Dictionary<string, string> MakeJsonHeader(string data)
    {
        Dictionary<string, string> header = new Dictionary<string, string>();

        header.Add("Content-Type", "text/json");
        header.Add("Content-Length", data.Length.ToString());

        return header;
    }
}
