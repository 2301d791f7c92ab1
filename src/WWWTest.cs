/*
 * Requests a list through WWWHelper and parses the stored response text into an array with
 * JsonHelper; responseByBean returns null while OnHttpRequest has not yet stored a successful
 * response in ret.
 */
using UnityEngine;

public class WWWTest : MonoBehaviour {
    private string ret;
    private string url = "http://localhost:8181/getHeroBaseList";
    // Use this for initialization
    void Start () {
    }

    private void OnHttpRequest( int id, WWW www )
	{		
		if( www.error != null )
		{	
            Debug.Log("[Error] " + www.error);
			return;
		}
		ret = www.text;
        Debug.Log("[Debug] ret: " + ret);
	}

    public T[] responseByBean<T>()
    {
        Debug.Log("[Debug] ret: " + ret);
        WWWHelper helper = WWWHelper.Instance;
		// Removing before adding keeps a single subscription even across repeated calls.
		helper.OnHttpRequest -= OnHttpRequest;
		helper.OnHttpRequest += OnHttpRequest;
        helper.get(100,url);

        if (ret != null)
        {
            return JsonHelper.jsonFromArray<T>(ret);
        }
        else
        {
            Debug.Log("[Error]받은데이터가 없습니다.");
            return null;
        }
    }
}
