using UnityEngine;

public class TransManager : MonoBehaviour {
	const string STR_FadingTexture = "Fading texture";
	
	static TransManager instance = null;
	/// <summary>
	/// GUITexture positions are in viewport space, so (0.5, 0.5) centres the overlay on screen.
	/// </summary>
	static Vector3 fadingPosition = new Vector3(0.5f, 0.5f, 10);

	public Texture PitchBlackTexture;

	public float SplashScreenFadingTime = 1.5f;

	public string NextScene = string.Empty;

	private bool fadeInScene = false;
	private bool fadeOutScene = false;
	
	private GameObject fadingTexture;
	
	Color color = Color.black;
	
	public static TransManager Instance {  //pattern singleton
		get { 
			return instance; 
		}
	}

	void Awake() {
		if (instance != null && instance != this) {
			Destroy (this);
			Destroy (gameObject);
			return;
		} else {
			instance = this;
		}
		DontDestroyOnLoad(this);
	}

	// Use this for initialization
	void Start () {
		if (Camera.main != null) {
			Camera.main.backgroundColor = Color.black;	//background color with a black as the fading texture
		}

		//create fading texture
		fadingTexture = new GameObject(STR_FadingTexture);
		fadingTexture.AddComponent<GUITexture>();
		fadingTexture.guiTexture.texture = PitchBlackTexture;
		// Alpha 0.5 is treated as fully opaque by the fade limits below; fades run between 0 and
		// 0.5.
		fadingTexture.guiTexture.color = new Color(0.5f, 0.5f, 0.5f, 0.5f);
		fadingTexture.guiTexture.pixelInset = new Rect(-PitchBlackTexture.width/2, -PitchBlackTexture.height/2, PitchBlackTexture.width, PitchBlackTexture.height);
		fadingTexture.transform.position = fadingPosition;
		DontDestroyOnLoad(fadingTexture);
		
		// The first scene starts by fading out and then loading NextScene.
		fadeOutScene = true;
	}
	
	// Update is called once per frame
	void Update () {
		if (fadeInScene)
		{
			color = fadingTexture.guiTexture.color;
			// Alpha changes by 0.5 over SplashScreenFadingTime, e.g. 1.5 s for a full fade.
			color.a -= Time.deltaTime / (SplashScreenFadingTime*2); //alpha parameter -> 0 interpolate
			if (color.a <= 0) //effect finished
			{
				color.a = 0;
				fadeInScene = false;
			}
			fadingTexture.guiTexture.color = color;
		}
		else if (fadeOutScene)
		{
			color = fadingTexture.guiTexture.color;
			color.a += Time.deltaTime / (SplashScreenFadingTime*2); //alpha parameter -> 0.5 interpolate
			if (color.a >= 0.5f)	//effect finished
			{
				color.a = 0.5f;
				fadeOutScene = false;
				LoadScene(NextScene, false);	//load next level
			}
			fadingTexture.guiTexture.color = color;
		}
	}
	//Call by the player when pressing a button to load the new level with the fading effect
	public void LoadScene(string sceneToLoad, bool fadeOutFirst)
	{
		NextScene = sceneToLoad;
		
		if (fadeOutFirst)
		{
			fadeOutScene = true;
		}
		else
		{
			if (NextScene != null && NextScene != string.Empty) //load level
			{
				Application.LoadLevel(NextScene);
			}
			// The fade-in always starts, even when no scene name was given and nothing is loaded.
			fadeInScene = true;
		}
	}
}
