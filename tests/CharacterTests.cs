/*
 * Builds small scenes by hand inside Play.Start, runs them with Play.Type waits and moves objects
 * with MoveTo to check the game's NPC scripts. The scripts covered are searches that send a guard
 * after a target and back, guards that attack and hit what they touch, fear that halts a guard,
 * Billboard emotes, the woman's event points and a shape event. The helpers lay everything out
 * along the z axis, where every SphereCollider keeps its default 0.5 radius except the search
 * zones' 3, so two objects touch when their centres lie closer than the sum of their radii, 1 for
 * most pairs. Objects are found again by name through Play.Find.
 */
using UnityEngine;
using Xunit;

public class CharacterTests
{
	/// <summary>
	/// The camera starts here; tests read a shake as the camera leaving this point.
	/// </summary>
	private static readonly Vector3 s_CameraPlace = new Vector3(0, 10, -10);

	private static GameObject Thing(string name, float z, GameObject parent = null)
	{
		GameObject thing = new GameObject(name);
		thing.transform.SetParent(parent == null ? null : parent.transform, false);
		// z is set as a local offset, so a child given z 0 sits exactly on its parent.
		thing.transform.localPosition = new Vector3(0, 0, z);
		return thing;
	}

	private static void MainCamera()
	{
		GameObject camera = Thing("Main Camera", 0);
		camera.tag = "MainCamera";
		camera.transform.position = s_CameraPlace;
		camera.AddComponent<Camera>();
		camera.AddComponent<CameraShake>();
	}

	// A character as a level holds it: an agent, a solid collider, a Model with its Animator and
	// an Emoti with the Billboard and its five hidden icons.
	private static GameObject Character(string name, float z)
	{
		GameObject character = Thing(name, z);
		// The solid collider; with no Rigidbody on the character, its contacts report the
		// character itself.
		character.AddComponent<SphereCollider>();
		character.AddComponent<NavMeshAgent>();
		Thing("Model", 0, character).AddComponent<Animator>();
		Billboard billboard = Thing("Emoti", 0, character).AddComponent<Billboard>();
		billboard.m_Heart = Icon("Heart", billboard);
		billboard.m_Z = Icon("Z", billboard);
		billboard.m_Face = Icon("Face", billboard);
		billboard.m_Glass = Icon("Glass", billboard);
		billboard.m_Exclamation = Icon("Exclamation", billboard);
		return character;
	}

	private static GameObject Icon(string name, Billboard billboard)
	{
		GameObject icon = Thing(name, 0, billboard.gameObject);
		// Icons start hidden; Billboard activates one to show an emote, and that is what Shown
		// then reads.
		icon.SetActive(false);
		return icon;
	}

	// A guard: it attacks what its trigger touches, chases what it is sent after and fears fearName.
	private static FollowAttack Guard(string name, float z, string fearName = null)
	{
		GameObject guard = Character(name, z);
		// A second collider, a trigger of the same 0.5 radius; a body whose centre comes within 1
		// unit sets off the guard's trigger messages.
		guard.AddComponent<SphereCollider>().isTrigger = true;
		guard.AddComponent<Fear>().fearName = fearName;
		FollowAttack follow = guard.AddComponent<FollowAttack>();
		// The wait point sits at the guard's start, so a guard created at z 10 is sent back to (0,
		// 0, 10).
		follow.pointToWait = Thing(name + "Wait", z).transform;
		follow.timeAttack = 0.5f;
		return follow;
	}

	// A body that moves as one: hit by the root's name, seen by searches through a child's collider.
	private static GameObject Body(string name, float z)
	{
		GameObject body = Thing(name, z);
		body.AddComponent<Rigidbody>();
		body.AddComponent<SphereCollider>();
		// With the Rigidbody on the root, this child collider's contacts report the root, and the
		// two colliders of one body never touch each other.
		Thing("Collider", 0, body).AddComponent<SphereCollider>();
		Thing("Model", 0, body).AddComponent<Animator>();
		return body;
	}

	private static SearchForNPC Search(FollowAttack npc, float z, string nameObjective)
	{
		GameObject zone = Thing("Search" + npc.name, z);
		// Radius 3 against a 0.5 collider: a target is inside while its centre is under 3.5 from
		// the zone. A mouse moved from z 20 to z 1 beside a zone at 0 therefore enters, and leaves
		// again once moved back to 20.
		zone.AddComponent<SphereCollider>().radius = 3;
		zone.GetComponent<SphereCollider>().isTrigger = true;
		SearchForNPC search = zone.AddComponent<SearchForNPC>();
		search.NPC = npc.transform;
		search.nameObjective = nameObjective;
		search.actived = true;
		return search;
	}

	private static bool Shown(string icon) { return Play.Find(icon) != null; }
	private static Animator Model(GameObject character) { return character.GetComponentInChildren<Animator>(); }
	private static void MoveTo(string name, float z) { Play.Find(name).transform.position = new Vector3(0, 0, z); }

	[Fact]
	public void ASearchSendsItsNpcAfterTheTargetAndBackToWaitWhenItLeaves()
	{
		FollowAttack cat = null;
		Play.Start(() =>
		{
			MainCamera();
			cat = Guard("Cat", 10);
			cat.rotateTo = new Vector3(0, 90, 0);
			Search(cat, 0, "Mouse");
			Body("Mouse", 20);
		});
		// Lets the scene start before the mouse is moved; at z 20 the mouse is far outside the
		// zone.
		Play.Type("wait 0.1");
		MoveTo("Mouse", 1);
		Play.Type("wait 0.1");
		// Entering the zone sets the cat's agent destination to the mouse's place and brings the
		// Face emote with the gritogato cry.
		Assert.Equal(new Vector3(0, 0, 1), cat.GetComponent<NavMeshAgent>().destination);
		Assert.True(Shown("Face"));
		Assert.NotNull(Play.Find("SFX: gritogato"));

		MoveTo("Mouse", 20);
		Play.Type("wait 0.1");
		// Once the mouse leaves, the cat is sent back to its wait point at z 10.
		Assert.Equal(new Vector3(0, 0, 10), cat.GetComponent<NavMeshAgent>().destination);
		Assert.False(Shown("Face"));
		Play.Type("wait 4");
		// The range 85 to 90 accepts a turn that is still closing on the rotateTo yaw of 90.
		Assert.InRange(cat.transform.eulerAngles.y, 85, 90);
	}

	[Fact]
	public void ATouchingNpcAttacksAndTheHitPlayerIsShakenAndTeleported()
	{
		Transform respawn = null;
		Play.Start(() =>
		{
			MainCamera();
			Guard("Jailer", 0);
			// At z 0.8 the rat is 0.8 from the jailer, under the 1 unit that two 0.5 radii allow,
			// so contact begins on the first step.
			GameObject rat = Body("Rat", 0.8f);
			rat.AddComponent<ParticleSystem>();
			rat.AddComponent<HittableScript>().timeHit = 0.3f;
			respawn = Thing("Respawn", -10).transform;
			rat.AddComponent<LevelControl>().respawn = respawn;
		});
		GameObject player = Play.Find("Rat");
		// The waits add up: the attack and hit are under way by 0.06 s, the camera has shaken by
		// 0.40 s, the rat stands on the respawn point by 0.50 s and the attack has ended by 1.00
		// s.
		Play.Type("wait 0.06");
		Assert.True(Model(Play.Find("Jailer")).GetBool("Attack"));
		Assert.True(player.GetComponent<HittableScript>().hit);
		Assert.True(player.GetComponent<ParticleSystem>().isPlaying);
		Assert.Equal(s_CameraPlace, Camera.main.transform.position);
		Play.Type("wait 0.34");
		Assert.NotEqual(s_CameraPlace, Camera.main.transform.position);
		Play.Type("wait 0.1");
		Assert.Equal(respawn.position, player.transform.position);
		Play.Type("wait 0.5");
		Assert.False(Model(Play.Find("Jailer")).GetBool("Attack"));
	}

	[Fact]
	public void ADestroyableHittableGoesAndLeavesItsParticles()
	{
		Play.Start(() =>
		{
			MainCamera();
			Guard("Dog", 0);
			// At z 0.8 the crate is touched by the dog from the first step; with timeHit 0.2 it is
			// still there at 0.1 s and gone by 0.3 s.
			HittableScript crate = Body("Ratticate", 0.8f).AddComponent<HittableScript>();
			crate.destroy = true;
			crate.timeHit = 0.2f;
			Thing("ParticleGen", 0, crate.gameObject).AddComponent<ParticleSystem>();
		});
		ParticleSystem particles = Play.Find("ParticleGen").GetComponent<ParticleSystem>();
		Play.Type("wait 0.1");
		Assert.NotNull(Play.Find("Ratticate"));
		Play.Type("wait 0.2");
		Assert.Null(Play.Find("Ratticate"));
		Assert.True(particles.isPlaying);
		// The particles are expected to be unparented, so they outlive the destroyed crate.
		Assert.Null(particles.transform.parent);
		Assert.NotNull(Play.Find("ParticleGen"));
	}

	[Fact]
	public void AnNpcHitByWhatItFearsSleepsAndNeitherAttacksNorChases()
	{
		FollowAttack jailer = null;
		Play.Start(() =>
		{
			MainCamera();
			jailer = Guard("Jailer", 0, "WomanDungeon");
			// The jailer is given somewhere to walk, so that holding still later shows fear
			// stopped its agent.
			jailer.GetComponent<NavMeshAgent>().destination = new Vector3(0, 0, -20);
			Body("WomanDungeon", 20);
			Search(jailer, 10, "Rat");
			Body("Rat", 30).AddComponent<HittableScript>();
		});
		Play.Type("wait 0.1");
		// At the agent's default 3.5 units a second, the jailer has gone about 0.35 toward z -20
		// after 0.1 s. The woman at 0.5 then lies about 0.85 away, inside the 1 unit that sets off
		// contact.
		MoveTo("WomanDungeon", 0.5f);
		Play.Type("wait 0.04");
		Assert.True(Model(jailer.gameObject).GetBool("Fear"));
		Assert.True(jailer.GetComponent<Fear>().fear);
		Assert.NotNull(Play.Find("SFX: caida"));
		Assert.NotEqual(s_CameraPlace, Camera.main.transform.position);
		Assert.True(Shown("Z"));
		Vector3 stopped = jailer.transform.position;
		Play.Type("wait 0.6");
		Assert.Equal(stopped, jailer.transform.position);

		// The woman leaves and comes back; no second caida sound plays, while the Z stays shown.
		MoveTo("WomanDungeon", 20);
		Play.Type("wait 0.1");
		MoveTo("WomanDungeon", 0.5f);
		Play.Type("wait 0.04");
		Assert.Null(Play.Find("SFX: caida"));
		Assert.True(Shown("Z"));

		// At z 10 the rat enters the search zone, yet the frightened jailer is not sent after it,
		// and touching it at 0.5 brings no attack or hit.
		MoveTo("Rat", 10);
		Play.Type("wait 0.1");
		Assert.NotEqual(new Vector3(0, 0, 10), jailer.GetComponent<NavMeshAgent>().destination);
		MoveTo("Rat", 0.5f);
		Play.Type("wait 0.1");
		Assert.False(Model(jailer.gameObject).GetBool("Attack"));
		Assert.False(Play.Find("Rat").GetComponent<HittableScript>().hit);
	}

	[Fact]
	public void TheBillboardShowsOneEmoteForItsTimeAndFacesTheCamera()
	{
		Play.Start(() =>
		{
			MainCamera();
			Character("Cat", 0);
		});
		Billboard billboard = Play.Find("Emoti").GetComponent<Billboard>();
		Play.Type("wait 0.02");
		// The heart, asked for after the face, is the only one shown, and after the 1 s wait it is
		// hidden.
		billboard.EmotiActivation(EmotiKind.face, 0);
		billboard.EmotiActivation(EmotiKind.heart, 1);
		Assert.True(Shown("Heart"));
		Assert.False(Shown("Face"));
		Play.Type("wait 1");
		Assert.False(Shown("Heart"));
		// Given 0, the glass is still shown after two seconds.
		billboard.EmotiActivation(EmotiKind.glass, 0);
		Play.Type("wait 2");
		Assert.True(Shown("Glass"));
		Vector3 up = billboard.transform.rotation * Vector3.up;
		// A zero cross product means the billboard's up axis lies along the line to the camera.
		Assert.Equal(Vector3.zero, Vector3.Cross(up, (s_CameraPlace - billboard.transform.position).normalized));
	}

	// The woman of the dungeon: she jumps on Event and is seen by triggers through a child's collider.
	private static IAJump Woman(float z)
	{
		IAJump woman = Character("WomanDungeon", z).AddComponent<IAJump>();
		woman.timeJump = 3;
		woman.defaultGoal = Thing("WomanStart", z).transform;
		// The Rigidbody makes both the character's collider and the child collider below report
		// the woman's root in contacts.
		woman.gameObject.AddComponent<Rigidbody>();
		Thing("Collider", 0, woman.gameObject).AddComponent<SphereCollider>();
		return woman;
	}

	private static T Trigger<T>(string name, float z) where T : Component, new()
	{
		GameObject trigger = Thing(name, z);
		// A trigger of the default 0.5 radius: a character touches it when its centre comes within
		// 1 unit.
		trigger.AddComponent<SphereCollider>().isTrigger = true;
		return trigger.AddComponent<T>();
	}

	[Fact]
	public void TheWomanIsSnappedToHerPointThenScaresTheJailerAtPointA()
	{
		IAJump woman = null;
		EventWomanToPointA pointA = null;
		SearchForNPC next = null;
		Play.Start(() =>
		{
			MainCamera();
			FollowAttack jailer = Guard("Jailer", 0);
			woman = Woman(20);
			EventWomanToPointWoman pointWoman = Trigger<EventWomanToPointWoman>("PointWoman", 10);
			pointWoman.point = Thing("WomanSpot", 12).transform;
			pointA = Trigger<EventWomanToPointA>("PointA", -10);
			next = Search(jailer, -30, "Rat");
			next.actived = false;
			pointA.nextEvent = next.transform;
			pointA.timeAttack = 0.5f;
		});
		Play.Type("wait 0.1");
		// Turned to yaw 90, so that the zero angles asserted below show the event resetting her
		// rotation.
		woman.transform.eulerAngles = new Vector3(0, 90, 0);
		// At 10.3 the woman is 0.3 from PointWoman at 10, well inside 1 unit, and far from both
		// the jailer at 0 and PointA at -10.
		MoveTo("WomanDungeon", 10.3f);
		Play.Type("wait 0.04");
		Assert.Equal(new Vector3(0, 0, 12), woman.goal);
		Assert.Equal(Vector3.zero, woman.transform.eulerAngles);
		Assert.Equal("WomanDungeon", Play.Find("Jailer").GetComponent<Fear>().fearName);
		Play.Type("wait 0.2");
		// By 0.24 s after entering the trigger she stands on the WomanSpot, (0, 0, 12).
		Assert.Equal(new Vector3(0, 0, 12), woman.transform.position);

		// -9.7 is 0.3 from PointA at -10, so she enters it.
		MoveTo("WomanDungeon", -9.7f);
		Play.Type("wait 0.04");
		Assert.True(Shown("Heart"));
		Assert.True(Model(woman.gameObject).GetBool("Jump"));
		Assert.NotNull(Play.Find("SFX: sustoMujer"));
		// With timeAttack 0.5, the next search is still off just after the scare and is on by 0.64
		// s, while she holds still.
		Assert.False(next.actived);
		Vector3 stopped = woman.transform.position;
		Play.Type("wait 0.6");
		Assert.True(next.actived);
		Assert.Equal(stopped, woman.transform.position);
		// The jump has ended by 1.14 s after the scare.
		Play.Type("wait 0.5");
		Assert.False(Model(woman.gameObject).GetBool("Jump"));
	}

	[Fact]
	public void DestroyingEventBSendsTheCameraPointBackAndTheWomanToPointB()
	{
		IAJump woman = null;
		Play.Start(() =>
		{
			MainCamera();
			woman = Woman(20);
			EventWomanToPointB pointB = Thing("EventB", 0).AddComponent<EventWomanToPointB>();
			pointB.woman = woman.transform;
			pointB.pointB = Thing("PointB", 5).transform;
			pointB.cameraOpeningTransitionPoint = Thing("CameraOpening", -5).transform;
			pointB.cameraOriginTransitionPoint = Thing("CameraOrigin", -8).transform;
			pointB.cameraOriginTransitionPoint.gameObject.AddComponent<NavMeshAgent>();
			// The camera origin starts with a solid collider; the first assert expects
			// EventWomanToPointB to have made it a trigger.
			pointB.cameraOriginTransitionPoint.gameObject.AddComponent<SphereCollider>();
		});
		Play.Type("wait 0.02");
		Assert.True(Play.Find("CameraOrigin").GetComponent<Collider>().isTrigger);
		// Destroying the event is what sends the camera origin to the opening point at -5 and the
		// woman's goal to PointB at 5.
		Object.Destroy(Play.Find("EventB"));
		Play.Type("wait 0.02");
		Assert.Equal(new Vector3(0, 0, -5), Play.Find("CameraOrigin").GetComponent<NavMeshAgent>().destination);
		Assert.Equal(new Vector3(0, 0, 5), woman.goal);
	}

	[Fact]
	public void AShapeEventMakesItsNpcJumpThenWalkOnceTheCharacterIsARat()
	{
		ShapeEvent shapeEvent = null;
		Play.Start(() =>
		{
			MainCamera();
			shapeEvent = Character("Cat", 0).AddComponent<ShapeEvent>();
			shapeEvent.character = Thing("Jailer", 5).transform;
			shapeEvent.pointToMove = Thing("Door", 10).transform;
		});
		Play.Type("wait 0.1");
		Assert.False(Model(shapeEvent.gameObject).GetBool("Jump"));
		// The character is a bare object named Jailer; renaming it to Rat is what starts the
		// event.
		shapeEvent.character.name = "Rat";
		Play.Type("wait 0.02");
		Assert.True(Model(shapeEvent.gameObject).GetBool("Jump"));
		Assert.True(Shown("Exclamation"));
		Play.Type("wait 1");
		// After the 1 s jump, the cat's agent is sent to the door at z 10.
		Assert.False(Model(shapeEvent.gameObject).GetBool("Jump"));
		Assert.Equal(new Vector3(0, 0, 10), shapeEvent.GetComponent<NavMeshAgent>().destination);
	}

	[Fact]
	public void AnimatedNpcsWalkWhileTheirAgentHasPathAndStandingOnesStayPut()
	{
		Play.Start(() =>
		{
			MainCamera();
			Character("Cat", 0).AddComponent<AnimationNPC>();
			IAStand soldier = Character("Soldier", 5).AddComponent<IAStand>();
			soldier.defaultGoal = Thing("Post", 20).transform;
		});
		GameObject cat = Play.Find("Cat");
		Play.Type("wait 0.1");
		Assert.False(Model(cat).GetBool("Walking"));
		// At 3.5 units a second, the one unit to z 1 takes about 0.29 s. The cat is therefore
		// walking at 0.1 s and has arrived, with its path cleared, by 0.4 s.
		cat.GetComponent<NavMeshAgent>().destination = new Vector3(0, 0, 1);
		Play.Type("wait 0.1");
		Assert.True(Model(cat).GetBool("Walking"));
		Play.Type("wait 0.3");
		Assert.False(Model(cat).GetBool("Walking"));
		// The soldier's defaultGoal at 20 does not move it from its start at 5.
		Assert.Equal(new Vector3(0, 0, 5), Play.Find("Soldier").transform.position);
	}
}
