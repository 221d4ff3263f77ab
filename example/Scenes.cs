/*
 * Builds every scene's objects in code, the way the editor's scene files would hold them. Start
 * registers one builder per scene name with Host, then loads the first scene with Managers run
 * ahead of its builder. Builders run while a load is marked in progress, so AddComponent does not
 * wake scripts yet. Fields and listeners assigned after AddComponent are therefore already in
 * place when Awake and OnEnable run, once the builder returns. Later loads call only the
 * registered builder, so Managers runs once.
 */
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Unity's part: each scene's objects, as the editor's scenes hold them, with just what the
/// scripts look up.
/// </summary>
public static class Scenes
{
	public static void Start(string firstScene)
	{
		// The splash scene's root holds the SplashScript object, while the loading scene is just a
		// camera and an empty root.
		Host.RegisterScene("SplashScene", () => New<SplashScript>("Splash", MainCamera()));
		Host.RegisterScene("LoadingScene", () => MainCamera());
		Host.RegisterScene("MainmenuScene", Mainmenu);
		Host.RegisterScene("OptionsScene", Options);
		Host.RegisterScene("GameplayScene", Gameplay);
		Host.RegisterScene("EndingScene", Ending);
		// A first-scene name that was never registered fails the builder lookup and throws
		// KeyNotFoundException.
		Host.LoadFirstScene(firstScene, Managers);
	}

	// The first scene holds the managers; each keeps itself across loads.
	private static void Managers()
	{
		GameObject managers = new GameObject("Managers");
		managers.AddComponent<GameData>();
		managers.AddComponent<AudioManager>();
		managers.AddComponent<EventManager>();
		managers.AddComponent<MultiLanguage>();
		// The black panel is a child of Managers and starts fully opaque (alpha 1). ScreenManager
		// receives it through its non-public field rather than a public one.
		Image blackPanel = New<Image>("BlackPanel", managers.transform);
		blackPanel.color = new Color(0, 0, 0, 1);
		SetField(managers.AddComponent<ScreenManager>(), "m_BlackPanel", blackPanel);
	}

	private static void Mainmenu()
	{
		MainmenuCanvasScript menu = New<MainmenuCanvasScript>("Canvas", MainCamera());
		New<Button>("Start", menu.transform).onClick.AddListener(menu.StartButtonClick);
		New<Button>("Options", menu.transform).onClick.AddListener(menu.OptionsButtonClick);
		New<Button>("Exit", menu.transform).onClick.AddListener(menu.ExitButtonClick);
		ModalPanel panel = New<ModalPanel>("ModalPanel", menu.transform);
		panel.gameObject.AddComponent<DeactivateMe>();
		panel.gameObject.AddComponent<BringToFront>();
		panel.m_Question = New<Text>("Question", panel.transform);
		panel.m_IconImage = New<Image>("Icon", panel.transform);
		// Each choice button gets a child Text named Title, because ModalPanel.SetButton writes
		// the button's title into the first Text it finds among the button's children.
		panel.m_Button1 = TitledButton("Button1", panel.transform);
		panel.m_Button2 = TitledButton("Button2", panel.transform);
		panel.m_Button3 = TitledButton("Button3", panel.transform);
	}

	private static void Options()
	{
		OptionsCanvasScript options = New<OptionsCanvasScript>("Canvas", MainCamera());
		options.m_MuteSFXToggle = New<Toggle>("MuteSFX", options.transform);
		options.m_MuteSFXToggle.onValueChanged.AddListener(options.MuteSFXValueChanged);
		options.m_MuteMusicToggle = New<Toggle>("MuteMusic", options.transform);
		options.m_MuteMusicToggle.onValueChanged.AddListener(options.MuteMusicValueChanged);
		New<Button>("Prev", options.transform).onClick.AddListener(options.PrevButtonClick);
		New<Button>("Next", options.transform).onClick.AddListener(options.NextButtonClick);
		New<Button>("Back", options.transform).onClick.AddListener(options.BackButtonClick);
	}

	// The Guard walks through the opening trigger to point A; a frightened Jailer stands ahead
	// of the player.
	private static void Gameplay()
	{
		// MainCamera must run before Camera.main is read, since it creates the one camera tagged
		// MainCamera; its result is the root the other objects hang from.
		Transform scene = MainCamera();
		GameObject camera = Camera.main.gameObject;
		CameraController follow = camera.AddComponent<CameraController>();
		camera.AddComponent<CameraShake>();

		GameObject rat = new GameObject("Rat") { tag = "Player" };
		rat.AddComponent<Rigidbody>();
		rat.AddComponent<ParticleSystem>();
		rat.AddComponent<SphereCollider>();
		rat.AddComponent<PlayerMovement>().movementSpeed = 2f;
		PlayerShapeshifting shapeshifting = rat.AddComponent<PlayerShapeshifting>();
		// The two button animators are separate objects under the scene root, not children of the
		// Rat.
		shapeshifting.m_AButtonAnimator = New<Animator>("AButton", scene);
		shapeshifting.m_BButtonAnimator = New<Animator>("BButton", scene);
		// Respawn sits at (0, 0, -2), behind the Jailer placed at z = 2.2.
		rat.AddComponent<LevelControl>().respawn = Point("Respawn", scene, 0, 0, -2);
		Model(rat.transform);

		IAJump guard = New<IAJump>("Guard", scene);
		guard.gameObject.AddComponent<NavMeshAgent>();
		guard.transform.position = new Vector3(5, 0, 0);
		New<SphereCollider>("Body", guard.transform);
		// The camera follows the Guard, which starts at (5, 0, 0). Walking +z to PointA at (5, 0,
		// 10), it crosses OpeningTrigger at z = 4 on the way.
		follow.target = guard.transform;
		Point("OpeningTrigger", scene, 5, 0, 4).gameObject.AddComponent<OpeningCameraScript>();
		guard.defaultGoal = Point("PointA", scene, 5, 0, 10);
		// The same PointA transform is both the Guard's goal and the carrier of the event script
		// on its trigger.
		guard.defaultGoal.gameObject.AddComponent<EventSoldierToPointA>();

		Fear jailer = New<Fear>("Jailer", scene);
		jailer.tag = "Enemy";
		jailer.fear = true;
		jailer.transform.position = new Vector3(0, 0, 2.2f);
		jailer.gameObject.AddComponent<SphereCollider>();
		Model(jailer.transform);
	}

	/// <summary>
	/// Each marker is a trigger sphere at a world position under parent. Respawn and PointA use it
	/// only as a location, while OpeningTrigger uses it as a zone carrying a script.
	/// </summary>
	private static Transform Point(string name, Transform parent, float x, float y, float z)
	{
		SphereCollider trigger = New<SphereCollider>(name, parent);
		trigger.isTrigger = true;
		trigger.transform.position = new Vector3(x, y, z);
		return trigger.transform;
	}

	// A character's shape: the child "Model" with its Animator and Avatar.
	private static void Model(Transform character)
	{
		New<Animator>("Model", character).avatar = new Avatar();
	}

	private static void Ending()
	{
		GameObject canvas = New<EndingScript>("Canvas", MainCamera()).gameObject;
		canvas.AddComponent<VerticalLayoutGroup>();
		canvas.AddComponent<CanvasRenderer>();
		canvas.AddComponent<MightiestRichText>();
	}

	// Every scene has one; it returns the scene's root, for the scene's other objects.
	private static Transform MainCamera()
	{
		// The camera is its own root at (0, 10, -10), not a child of the returned Scene object.
		GameObject camera = new GameObject("Main Camera") { tag = "MainCamera" };
		camera.AddComponent<Camera>();
		camera.transform.position = new Vector3(0, 10, -10);
		return new GameObject("Scene").transform;
	}

	private static Button TitledButton(string name, Transform parent)
	{
		Button button = New<Button>(name, parent);
		New<Text>("Title", button.transform);
		return button;
	}

	/// <summary>
	/// With a null parent the new object stays a root. Passing false to SetParent keeps the
	/// object's local values as they are.
	/// </summary>
	private static T New<T>(string name, Transform parent = null) where T : Component, new()
	{
		GameObject g = new GameObject(name);
		g.transform.SetParent(parent, false);
		return g.AddComponent<T>();
	}

	// Sets a serialized private field, as a scene file does.
	private static void SetField(object target, string field, object value)
	{
		// Only non-public instance fields declared on target's own type are found. If none has
		// that name, GetField returns null and the call throws NullReferenceException.
		target.GetType().GetField(field, BindingFlags.Instance | BindingFlags.NonPublic).SetValue(target, value);
	}
}
