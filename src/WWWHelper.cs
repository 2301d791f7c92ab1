using System.Collections;
using UnityEngine;

/// <summary>
/// Runs HTTP GETs in a coroutine and raises OnHttpRequest with each answer.
/// </summary>
public class WWWHelper : MonoBehaviour
{
    public delegate void HttpRequestHandler(int id, WWW www);
    public event HttpRequestHandler OnHttpRequest;

    private static WWWHelper instance;

    public static WWWHelper Instance
    {
        get
        {
            // Made on demand on its own object.
            if (instance == null)
            {
                instance = new GameObject("WWWHelper").AddComponent<WWWHelper>();
            }
            return instance;
        }
    }

    public void get(int id, string url)
    {
        StartCoroutine(request(id, new WWW(url)));
    }

    private IEnumerator request(int id, WWW www)
    {
        yield return www;
        if (OnHttpRequest != null)
        {
            OnHttpRequest(id, www);
        }
    }
}
