// Does the engine's part. Builds one scene of the game's real components, runs frames,
// presses input and prints what each component gives; each URL on the command line is fetched by KCWeb.
using PriviVio;
using SolvaLor;
using UnityEngine;
using UnityEngine.EventSystems;

GameObject globals = new GameObject("GlobalVariables", typeof(GlobalVariables));
// DontDestroyOnLoad sets the kept flag, so the scene load at the end leaves this object in place.
GameObject.DontDestroyOnLoad(globals);
About about = new GameObject("About").AddComponent<About>();
GameObject camera = new GameObject("Main Camera", typeof(Camera), typeof(AudioSource));
GameObject generator = new GameObject("MoreObjectsGenerator", typeof(Rigidbody), typeof(Collider));
generator.transform.position = new Vector3(0, 0, 5);
// The clip is set after AddComponent has already sent Awake and OnEnable, so only code that runs
// from Start onward can see it.
generator.AddComponent<minimizeAllObjects>().bombSound1 = new AudioClip { name = "bomb" };
new GameObject("HandLevel1");
new GameObject("HandLevel2").SetActive(false);
GameObject fish = new GameObject("Fish", typeof(AudioSource), typeof(Animator));
// An inactive object gets no Start or Update from Engine.Frame, and GameObject.Find and
// Physics.Raycast skip it until SetActive(true).
fish.SetActive(false);
AnimationEvent fishEvents = fish.AddComponent<AnimationEvent>();
fishEvents.PopUpSound = new AudioClip { name = "pop-up" };
fishEvents.PopOutSound = new AudioClip { name = "pop-out" };
PressedButton button = new GameObject("Button").AddComponent<PressedButton>();
int clicks = 0;
button.onClick.AddListener(() => clicks++);
LoadScene loader = new GameObject("Loader").AddComponent<LoadScene>();
Engine.Frame();
Console.WriteLine($"About: alltogether={about.alltogether} patchVersion()={about.patchVersion()}");
Console.WriteLine($"GlobalVariables: Screen.sleepTimeout={Screen.sleepTimeout} (NeverSleep={SleepTimeout.NeverSleep})");

button.OnPointerDown(new PointerEventData());
for (int i = 0; i < 3; i++)
	Engine.Frame();
button.OnPointerUp(new PointerEventData());
Engine.Frame();
Console.WriteLine($"PressedButton: held 3 frames, {clicks} clicks");

// Turning the fish on sends OnEnable to the behaviours that were added while it was inactive.
fish.SetActive(true);
fishEvents.TapFish();
Console.WriteLine($"Fish: PopOut trigger set={fish.GetComponent<Animator>().GetBool("PopOut")}, heard: {string.Join(", ", fish.GetComponent<AudioSource>().played.Select(clip => clip.name))}");

// The screen centre (540, 960) gives a zero offset, so the ray leaves the camera at the origin
// along +z and meets the generator's sphere at 5 - 0.5 = 4.5.
Engine.Press("Fire1", new Vector3(Screen.width / 2, Screen.height / 2, 0));
Engine.Frame();
Console.WriteLine($"Generator tapped; active now: {Active()}");

foreach (string url in args) {
	KCWeb web = KCWeb.Instance;
	web.retrieveText(url, null, 0, 5);
	// The download runs on an HttpClient task, and running frames keeps behaviours and coroutines
	// advancing while this loop waits for status.
	while (!web.status) {
		Engine.Frame();
		Thread.Sleep(10);
	}
	Console.WriteLine($"KCWeb {url}: status={web.status} error={web.error} filename={web.filename} text={web.textResult}");
}

loader.LoadSceneName("Next");
// This frame removes whatever the load marked for destruction, so Active shows only what survived.
Engine.Frame();
Console.WriteLine($"Scene loaded; objects left: {Active()}");

// FindObjectsOfTypeAll also returns inactive objects, so the activeSelf filter is what drops them.
static string Active() => string.Join(", ", Resources.FindObjectsOfTypeAll(typeof(GameObject)).Cast<GameObject>().Where(go => go.activeSelf).Select(go => go.name));
