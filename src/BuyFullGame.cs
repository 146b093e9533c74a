using UnityEngine;

public class BuyFullGame : MonoBehaviour
{
    public string buyGameURL = "http://www.game.example/";
    
    /**
     * Add utm_source and utm_medium tags for tracking.
     */
    public bool useAnalyticsTags = true;
    public string medium = "demo";

    void OnClick()
    {
        string link = buyGameURL;
        // The tags are appended with a leading "?", so buyGameURL must not already carry a query
        // string.
        if(useAnalyticsTags)
        {
            link += "?utm_source="+Application.platform+"_demo&utm_medium="+medium+"&utm_campaign=version_"+GLO.VERSION;
        }
        Debug.Log("Clicking Buy Full Game");
        Application.OpenURL(link);
    }
}
