/*
 * A Unity swipe-to-throw game loop that reads saved preferences to choose a five- or seven-ball
 * round and a ball type, background, music clip and props by the tens of "canGroupId". Start sets
 * the ball count and spawns the first ball. Each frame, Update refreshes the ball indicators,
 * music and props, then turns a press-and-release into a throw. DoInput throws the waiting ball,
 * counts it and spawns the next one. The static purchase and ballCount and the instance fields
 * newOnce and ballAnimation carry state between these steps, so ballSelection must run before the
 * first DoInput.
 */
using UnityEngine;
using UnityEngine.SocialPlatforms;

public class touchControl : MonoBehaviour {
	/// <summary>
	/// True selects the seven-ball layout; GlovesEnable recomputes it from "7_balls" every frame.
	/// </summary>
	public static bool purchase = false;
	public GameObject BackgroundMusic;
	public float speedX = 10.0f;
	public float speedY = 1.5f;
	public Rigidbody ball;
	public Animation ballAnimation;
	public GameObject gloves;
	public GameObject Bulb;
	public GameObject Tennisball;
	public GameObject baseball;
	public GameObject basketball;
	public GameObject cricketball;
	public GameObject Hockeyball;
	public GameObject Football;
	public GameObject volleyball;
	public GameObject Fireball;
	/// <summary>
	/// ballSelection activates indices 0, 1, 2, 3, 5, 6 and 7, so the array needs at least eight
	/// entries; index 4 is only ever switched off.
	/// </summary>
	public GameObject[] BG;
	private Vector3 touchStart;
	private Vector3 touchEnd;
	public GameObject scoreboard;
    public GameObject scoreboard1;
	/// <summary>
	/// Holds the line drawn for the last swipe; CreateLine destroys and replaces it on every call.
	/// </summary>
	private GameObject lineRenderer;
	public GameObject Canstand;
	public GameObject chainanimation;
	public AudioClip audio1;
	public AudioClip audio2;
	public AudioClip audio3;
	public AudioClip audio4;
	public AudioClip audio5;
	public AudioClip audio6;
	/// <summary>
	/// Balls left in the round: 7 or 5 from Start, one less per accepted throw.
	/// </summary>
	public static int ballCount;
	/// <summary>
	/// Indicators for the seven-ball layout; Update keeps Length - ballCount of them active.
	/// </summary>
	public GameObject[] ballLeftText;
	/// <summary>
	/// Indicators for the five-ball layout, driven the same way as ballLeftText.
	/// </summary>
	public GameObject[] ball5LeftText;
	/// <summary>
	/// The spawned ball waiting to be thrown; DoInput launches it and ballSelection replaces the
	/// reference, leaving thrown balls in the scene.
	/// </summary>
	private GameObject newOnce;

	void Start ()
	{
		// Resets the time scale so physics and animation run at normal speed when the scene
		// starts.
		Time.timeScale = 1.0f;
		// A stored "7_balls" of 1, the seven-ball purchase, means the seven-ball layout; any other
		// value, including an unset key read as 0, gives five balls.
		if(PlayerPrefs.GetInt("7_balls") == 1)
        {
			purchase = true;
		}
		else
        {
			purchase = false;
		}
		if (purchase)
		{
			scoreboard.SetActive(true);
            scoreboard1.SetActive(false);
            ballCount = 7;
		}
		else 
		{
			scoreboard.SetActive(false);
            scoreboard1.SetActive(true);
            ballCount = 5;
		}

		// Must come before the next line, because ballSelection is what assigns newOnce.
		ballSelection ();

        ballAnimation = newOnce.GetComponent<Animation> ();
	}
	void Update ()
	{
		GlovesEnable ();
		backgroundMusicchange ();
		// Every branch leaves Length - ballCount indicators active. With seven entries, ballCount
		// 3 loops i from 0 to 3, turning on four; ballCount 1 turns all on and then the last off,
		// leaving six; ballCount 7 leaves none. Branches 2 to 6 only switch indicators on, so
		// earlier frames must not have turned more on.
		if(purchase)
		{
			foreach (GameObject g in ball5LeftText) {
				g.SetActive (false);
			}
			if(ballCount == 0)
			{
				foreach (GameObject g in ballLeftText) {
					g.SetActive (true);
				}
			}
			else if(ballCount == 1)
			{
				foreach (GameObject g in ballLeftText) {
					g.SetActive (true);
				}
				ballLeftText [ballLeftText.Length - 1].SetActive (false);

			}
			else if(ballCount == 2)
			{
				for(int i = 0; i < ballLeftText.Length - ballCount; i++)
				{
					ballLeftText [i].SetActive (true);
				}
				
			}
			else if(ballCount == 3)
			{
				for(int i = 0; i < ballLeftText.Length - ballCount; i++)
				{
					ballLeftText [i].SetActive (true);
				}
			}
			else if(ballCount == 4)
			{
				for(int i = 0; i < ballLeftText.Length - ballCount; i++)
				{
					ballLeftText [i].SetActive (true);
				}
			}
			else if(ballCount == 5)
			{
				for(int i = 0; i < ballLeftText.Length - ballCount; i++)
				{
					ballLeftText [i].SetActive (true);
				}
			}
			else if(ballCount == 6)
			{
				for(int i = 0; i < ballLeftText.Length - ballCount; i++)
				{
					ballLeftText [i].SetActive (true);
				}
			}
			else if(ballCount == 7)
			{
				foreach (GameObject g in ballLeftText){
					g.SetActive (false);
				}
			}

		}
		else
		{
			// Same scheme for five balls: ballCount 2 with five entries activates indices 0 to 2.
			foreach (GameObject g in ballLeftText) {
				g.SetActive (false);
			}
			if(ballCount == 0)
			{
				foreach (GameObject g in ball5LeftText) {
					g.SetActive (true);
				}
			}
			else if(ballCount == 1)
			{
				foreach (GameObject g in ball5LeftText) {
					g.SetActive (true);
				}
				ball5LeftText [ball5LeftText.Length - 1].SetActive (false);
				
			}
			else if(ballCount == 2)
			{
				for(int i = 0; i < ball5LeftText.Length - ballCount; i++)
				{
					ball5LeftText [i].SetActive (true);
				}
				
			}
			else if(ballCount == 3)
			{
				for(int i = 0; i < ball5LeftText.Length - ballCount; i++)
				{
					ball5LeftText [i].SetActive (true);
				}
			}
			else if(ballCount == 4)
			{
				for(int i = 0; i < ball5LeftText.Length - ballCount; i++)
				{
					ball5LeftText [i].SetActive (true);
				}
			}
			else if(ballCount == 5)
			{
				foreach (GameObject g in ball5LeftText) {
					g.SetActive (false);
				}
			}
		}
		// Three or more simultaneous touches reload the current scene, which runs Start again and
		// restores the full ball count.
		if(Input.touchCount  > 2)
		{
			Application.LoadLevel(Application.loadedLevelName);
		}

		// Pressing stores the start point and releasing stores the end point and throws, so a
		// swipe is measured between press and release.
		if (Input.GetButtonDown ("Fire1")) {
			touchStart = Input.mousePosition;
		}
		
		if (Input.GetButtonUp ("Fire1")) {
			touchEnd = Input.mousePosition;
			DoInput ();
		}
		
		// While Space is held, DoInput runs every frame using the last stored start and end
		// points.
		if (Input.GetKey (KeyCode.Space)) {
			DoInput ();
		}
	}
	
	public void DoInput ()
	{
		Vector3 p1 = new Vector3 ();
		Vector3 p2 = new Vector3 ();
		
		// Mouse positions have z 0; placing both points just past the near clip plane makes
		// ScreenToWorldPoint return points in front of the camera instead of at it.
		touchStart.z = Camera.main.nearClipPlane + 0.1f;
		touchEnd.z = Camera.main.nearClipPlane + 0.1f;
		p1 = Camera.main.ScreenToWorldPoint (touchStart);
		p2 = Camera.main.ScreenToWorldPoint (touchEnd);
		CreateLine (p1, p2);
		
		Vector3 touchForce = p2 - p1;
		// Only the swipe's vertical rise drives the throw: it feeds both the forward (x) and
		// upward components, and the horizontal swipe distance is ignored.
		Vector3 fixedForce = new Vector3 (touchForce.y, touchForce.y, touchForce.z);
		
		// A throw counts only if the swipe rose more than 0.8 world units, the current ball's
		// animation has stopped and a ball is left, so taps, throws during the spawn animation and
		// swipes after the last ball are ignored.
		if (touchForce.y > .8f && ballAnimation.isPlaying == false && ballCount > 0) {
			// Turning off the trigger lets the thrown ball collide physically.
			newOnce.GetComponent<Collider>().isTrigger = false;
			// With defaults, a swipe rising 1.0 gives an impulse of (10, 1.5, touchForce.z).
			newOnce.GetComponent<Rigidbody>().AddForce(new Vector3((fixedForce.x) * speedX, (fixedForce.x) * speedY, fixedForce.z), ForceMode.Impulse);
			ballCount--;
			// After the last ball no new ball is spawned.
			if(ballCount < 1)
			{
				return;
			}
			// Spawns the next ball and refreshes ballAnimation, so the next throw waits until that
			// ball's animation stops.
			ballSelection();
			ballAnimation = newOnce.GetComponent<Animation> ();
		}
	}

	/// <summary>
	/// Chooses the clip by the tens of "canGroupId": up to 9 audio1, 10-19 audio2, through 50-59
	/// audio6, and 60-69 audio1 again. Only a "Music" value of 0 assigns a clip; Play is called
	/// only when the source is silent, so a playing clip is not restarted.
	/// </summary>
	private void backgroundMusicchange ()
	{
		if (PlayerPrefs.GetInt ("canGroupId") <= 9) {
			if (PlayerPrefs.GetInt ("Music") == 0) {
				
				AudioSource aS = BackgroundMusic.GetComponent<AudioSource> ();
				aS.clip = audio1;
				if (!aS.isPlaying) {
					aS.Play ();
				}
			}
		} else if (PlayerPrefs.GetInt ("canGroupId") >= 10 && PlayerPrefs.GetInt ("canGroupId") <= 19) {
			if (PlayerPrefs.GetInt ("Music") == 0) {
				
				AudioSource aS = BackgroundMusic.GetComponent<AudioSource> ();
				aS.clip = audio2;
				if (!aS.isPlaying) {
					aS.Play ();
				}
			}
		} else if (PlayerPrefs.GetInt ("canGroupId") >= 20 && PlayerPrefs.GetInt ("canGroupId") <= 29) {
			if (PlayerPrefs.GetInt ("Music") == 0) {
				 
				AudioSource aS = BackgroundMusic.GetComponent<AudioSource> ();
				aS.clip = audio3;
				if (!aS.isPlaying) {
					aS.Play ();
				}
			}
		} else if (PlayerPrefs.GetInt ("canGroupId") >= 30 && PlayerPrefs.GetInt ("canGroupId") <= 39) {
			if (PlayerPrefs.GetInt ("Music") == 0) {
				 
				AudioSource aS = BackgroundMusic.GetComponent<AudioSource> ();
				aS.clip = audio4;
				if (!aS.isPlaying) {
					aS.Play ();
				}
			}
		} else if (PlayerPrefs.GetInt ("canGroupId") >= 40 && PlayerPrefs.GetInt ("canGroupId") <= 49) {
			if (PlayerPrefs.GetInt ("Music") == 0) {
				 
				AudioSource aS = BackgroundMusic.GetComponent<AudioSource> ();
				aS.clip = audio5;
				if (!aS.isPlaying) {
					aS.Play ();
				}
			}
		} else if (PlayerPrefs.GetInt ("canGroupId") >= 50 && PlayerPrefs.GetInt ("canGroupId") <= 59) {
			if (PlayerPrefs.GetInt ("Music") == 0) {
				AudioSource aS = BackgroundMusic.GetComponent<AudioSource> ();
				aS.clip = audio6;
				if (!aS.isPlaying) {
					aS.Play ();
				}
			}
		} else if (PlayerPrefs.GetInt ("canGroupId") >= 60 && PlayerPrefs.GetInt ("canGroupId") <= 69) {
			if (PlayerPrefs.GetInt ("Music") == 0) {
				 
				AudioSource aS = BackgroundMusic.GetComponent<AudioSource> ();
				aS.clip = audio1;
				if (!aS.isPlaying) {
					aS.Play ();
				}
			}
		}
	}

	/// <summary>
	/// Spawns a ball at the transform of the ball field and shows one background: up to 9 cricket
	/// and BG[2], 10-19 tennis and BG[5], 20-29 baseball and BG[1], 30-39 volleyball and BG[3],
	/// 40-49 basketball and BG[0], 50-59 football and BG[6], 60-69 fireball and BG[7]. Values of 70
	/// or more match no branch.
	/// </summary>
	private void ballSelection ()
	{
		if(PlayerPrefs.GetInt("canGroupId") <= 9)
		{
			newOnce = Instantiate (cricketball, ball.transform.position, ball.transform.rotation) as GameObject;
			foreach (GameObject g in BG) {
				g.SetActive (false);
			}
			BG [2].SetActive (true);
		}
		else if(PlayerPrefs.GetInt("canGroupId") >= 10 && PlayerPrefs.GetInt("canGroupId") <= 19)
		{
			newOnce = Instantiate (Tennisball, ball.transform.position, ball.transform.rotation) as GameObject;
			foreach (GameObject g in BG) {
				g.SetActive (false);
			}
			BG [5].SetActive (true);
		}
		else if(PlayerPrefs.GetInt("canGroupId") >= 20 && PlayerPrefs.GetInt("canGroupId") <= 29)
		{
			newOnce = Instantiate (baseball, ball.transform.position, ball.transform.rotation) as GameObject;
			foreach (GameObject g in BG) {
				g.SetActive (false);
			}
			BG [1].SetActive (true);
		}
		else if(PlayerPrefs.GetInt("canGroupId") >= 30 && PlayerPrefs.GetInt("canGroupId") <= 39)
		{
			newOnce = Instantiate (volleyball, ball.transform.position, ball.transform.rotation) as GameObject;
			foreach (GameObject g in BG) {
				g.SetActive (false);
			}
			BG [3].SetActive (true);
		}
		else if(PlayerPrefs.GetInt("canGroupId") >= 40 && PlayerPrefs.GetInt("canGroupId") <= 49)
		{
			newOnce = Instantiate (basketball, ball.transform.position, ball.transform.rotation) as GameObject;
			foreach (GameObject g in BG) {
				g.SetActive (false);
			}
			BG [0].SetActive (true);
		}
		else if(PlayerPrefs.GetInt("canGroupId") >= 50 && PlayerPrefs.GetInt("canGroupId") <= 59)
		{
			newOnce = Instantiate (Football, ball.transform.position, ball.transform.rotation) as GameObject;
			foreach (GameObject g in BG) {
				g.SetActive (false);
			}
			BG [6].SetActive (true);
		}
		else if(PlayerPrefs.GetInt("canGroupId") >= 60 && PlayerPrefs.GetInt("canGroupId") <= 69)
		{
			newOnce = Instantiate (Fireball, ball.transform.position, ball.transform.rotation) as GameObject;
			foreach (GameObject g in BG) {
				g.SetActive (false);
			}
			BG [7].SetActive (true);
		}
	}

	private void GlovesEnable () {
		// This runs every frame and recomputes purchase from "7_balls", the key Start reads too.
		if (PlayerPrefs.GetInt ("7_balls") == 1) {
			purchase = true;
		} else {
			purchase = false;
		}

		// && binds tighter than ||, so the stand is hidden for 41-44 and 46-48 only; 40, 45 and 49
		// keep it.
		if (PlayerPrefs.GetInt ("canGroupId") >= 41 && PlayerPrefs.GetInt ("canGroupId") <= 44 || PlayerPrefs.GetInt ("canGroupId") >= 46 && PlayerPrefs.GetInt ("canGroupId") <= 48) {
			Canstand.SetActive(false);
		}
		else
			Canstand.SetActive(true);

		// Unity names instances "(Clone)", so Find checks keep one prop per kind: 50-59 swaps the
		// bulb for gloves, 60-69 swaps the gloves for the chain animation, and other values add
		// the bulb.
		if (PlayerPrefs.GetInt ("canGroupId") >= 50 && PlayerPrefs.GetInt ("canGroupId") <= 59) {
			if (GameObject.Find ("Bulb(Clone)") != null) {
				Destroy (GameObject.Find ("Bulb(Clone)"));
			}
			if(GameObject.Find ("Gloves_Anim(Clone)") == null) {
				Debug.Log ("yes working");
				Instantiate (gloves, gloves.transform.position, gloves.transform.rotation);
			}
		} else if (PlayerPrefs.GetInt ("canGroupId") >= 60 && PlayerPrefs.GetInt ("canGroupId") <= 69) {
			if (GameObject.Find ("Gloves_Anim(Clone)") != null) {
				Destroy (GameObject.Find ("Gloves_Anim(Clone)"));
			}
			if(GameObject.Find ("chainAnimation(Clone)") == null) {
				Debug.Log ("yes working");
				Instantiate (chainanimation, chainanimation.transform.position, chainanimation.transform.rotation);
			}
		} else {
				if(GameObject.Find ("Bulb(Clone)") == null) {
				Debug.Log ("yes working");
				Instantiate (Bulb, Bulb.transform.position, Bulb.transform.rotation);
			}
		}
	}
	
	/// <summary>
	/// Draws the swipe as a 0.001-wide two-point line between the world points, replacing the
	/// previous line.
	/// </summary>
	private void CreateLine(Vector3 p1, Vector3 p2) {
		Destroy (lineRenderer);
		lineRenderer = new GameObject (); 
		lineRenderer.name = "LineRenderer";
		LineRenderer lr = (LineRenderer)lineRenderer.AddComponent (typeof(LineRenderer));
		lr.SetVertexCount (2);
		lr.SetWidth (0.001f, 0.001f);
		lr.SetPosition (0, p1);
		lr.SetPosition (1, p2);
	}
}
