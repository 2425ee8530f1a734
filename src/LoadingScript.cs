/*
 * Shows the loading screen. It starts loading the Game scene in the background, places a loading
 * prefab at the screen centre, and cycles its text through zero to three trailing dots, one step
 * per second, until loading completes.
 */
using UnityEngine;
public class LoadingScript : MonoBehaviour {
    
    public tk2dTextMesh loadingTxt;

    private AsyncOperation async;

    private float time;
    private int state;
    void Start () {
        time = 0;
        state = 0;
        Resources.UnloadUnusedAssets();
        async = Application.LoadLevelAsync("Game");
        
        GameObject go = Instantiate(ConfigManager.Instance.GetPrefab("Loading")
                                    ,new Vector3(Screen.width/2
                                                 , Screen.height/2, 0)
                                    , Quaternion.identity) as GameObject;
        // Replaces any value set in the inspector with the text mesh of the spawned prefab.
        loadingTxt = go.GetComponentInChildren<tk2dTextMesh>();

    }

    void Update()
    {
        if(!async.isDone)
        {
            time += Time.deltaTime;
            // Subtracting one second instead of resetting to zero keeps the leftover time, so
            // steps stay a second apart on average. The text is first set only after a full second
            // has passed.
            if(time > 1.0f)
            {
                switch(state)
                {
                case 0:
                    loadingTxt.text = TextManager.GetText("Loading");
                    break;
                case 1:
                    loadingTxt.text = TextManager.GetText("Loading") + ".";
                    break;
                case 2:
                    loadingTxt.text = TextManager.GetText("Loading") + "..";
                    break;
                case 3:
                    loadingTxt.text = TextManager.GetText("Loading") + "...";
                    break;
                }

                loadingTxt.Commit();
                state++;
                // After three dots the text wraps back to the bare word.
                if(state > 3)
                {
                    state = 0;
                }
                time -= 1.0f;
            }
        }
    }


 
}
