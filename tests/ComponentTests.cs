using SolvaLor;
using UnityEngine;
using UnityEngine.EventSystems;
using Xunit;

// The engine stand-in's objects are shared by all tests, so they run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class ComponentTests {
	[Fact]
	public void AboutBuildsTheQueryAndThePatchVersion() {
		About about = new GameObject("About").AddComponent<About>();
		// No frame has run yet, so this value can only come from field initialisers or from the
		// Awake and OnEnable that AddComponent sends.
		Assert.Equal("vakc=131&vaam=1021and7160GoogleADv313&vaac=20161216Unity306&vaym=171019&vaap=UnityServices&vakcva=121&vawa=20160105&vagps=1021", about.alltogether);
		about.verQualatra = 120;
		Assert.Equal(131, about.patchVersion());
		about.verQualatra = 140;
		Assert.Equal(140, about.patchVersion());
	}

	[Fact]
	public void GlobalVariablesKeepsTheScreenAwake() {
		// Screen.sleepTimeout is static and shared with other tests, so it is reset first;
		// otherwise a NeverSleep left by earlier code would make the assertion pass anyway.
		Screen.sleepTimeout = SleepTimeout.SystemSetting;
		new GameObject("Globals", typeof(GlobalVariables));
		Assert.Equal(SleepTimeout.NeverSleep, Screen.sleepTimeout);
	}

	[Fact]
	public void FishPopsUpAndOutAndIsDestroyed() {
		GameObject fish = new GameObject("Fish", typeof(AudioSource), typeof(Animator));
		AnimationEvent events = fish.AddComponent<AnimationEvent>();
		events.TapFish();
		List<AudioClip> heard = fish.GetComponent<AudioSource>().played;
		// With no clips assigned, TapFish is expected to play nothing but still set the PopOut
		// trigger.
		Assert.Empty(heard);
		Assert.True(fish.GetComponent<Animator>().GetBool("PopOut"));
		events.PopUpSound = new AudioClip();
		events.PopOutSound = new AudioClip();
		// SetActive sends OnEnable only on a change from inactive to active, so this toggle sends
		// it again now that the clips are set.
		fish.SetActive(false);
		fish.SetActive(true);
		events.TapFish();
		Assert.Equal(new[] { events.PopUpSound, events.PopOutSound }, heard);
		events.DestroyeObject();
		// Destroy only marks the object, so it still reads as live until Frame works through the
		// marked list.
		Assert.True(fish);
		Engine.Frame();
		Assert.False(fish);
	}

	[Fact]
	public void LoadSceneReplacesTheOpenScene() {
		GameObject old = new GameObject("Old");
		GameObject kept = new GameObject("Kept");
		GameObject.DontDestroyOnLoad(kept);
		new GameObject("Loader").AddComponent<LoadScene>().LoadSceneName("Next");
		Engine.Frame();
		Assert.False(old);
		Assert.True(kept);
	}

	[Fact]
	public void PressedButtonClicksEachFrameWhileHeld() {
		PressedButton button = new GameObject("Button").AddComponent<PressedButton>();
		int clicks = 0;
		button.onClick.AddListener(() => clicks++);
		button.OnPointerDown(new PointerEventData());
		for (int i = 0; i < 3; i++)
			Engine.Frame();
		button.OnPointerUp(new PointerEventData());
		Engine.Frame();
		Assert.Equal(3, clicks);
	}

	[Fact]
	public void TappingTheGeneratorHidesTheHandLevels() {
		GameObject camera = new GameObject("Main Camera", typeof(Camera), typeof(AudioSource));
		GameObject generator = new GameObject("MoreObjectsGenerator", typeof(Rigidbody), typeof(Collider), typeof(minimizeAllObjects));
		AudioClip bomb = generator.GetComponent<minimizeAllObjects>().bombSound1 = new AudioClip();
		GameObject hand = new GameObject("HandLevel1");
		new GameObject("HandLevel2").SetActive(false);
		generator.transform.position = new Vector3(0, 0, 10);
		// At the screen centre the ray starts at the origin and meets the sphere at 10 - 0.5 =
		// 9.5; the assertions below expect this tap to change nothing.
		Tap(540, 960);
		generator.transform.position = new Vector3(0, 0, 5);
		// At (0, 0) the ray starts at (-2.8125, -5, 0). The sphere's centre lies about 5.74 off
		// the ray, beyond the 0.5 radius, so the square root is NaN and Raycast reports no hit.
		Tap(0, 0);
		Assert.True(generator);
		Assert.True(hand.activeSelf);
		Assert.Empty(camera.GetComponent<AudioSource>().played);
		// The generator is now at z = 5, so the ray meets the sphere at 5 - 0.5 = 4.5.
		Tap(540, 960);
		Assert.False(generator);
		Assert.False(hand.activeSelf);
		Assert.Equal(bomb, camera.GetComponent<AudioSource>().played.Single());
	}

	static void Tap(float x, float y) {
		Engine.Press("Fire1", new Vector3(x, y, 0));
		Engine.Frame();
	}
}
