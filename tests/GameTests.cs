// What the game does, played through the example's levels and commands on the stand-in's frame loop.
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

// The stand-in's scene is global
[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class GameTests {
	/// <summary>
	/// The constructor points Console.Out at this writer, so tests can search everything the game
	/// printed, such as "aha" or "Here we go!".
	/// </summary>
	readonly StringWriter log = new StringWriter();

	public GameTests() {
		System.Console.SetOut(log);
		// A fixed seed makes spawn places, conditions and rolls repeat from run to run; Kill
		// reseeds later to choose the roll.
		Random.seed = 1;
		// xUnit builds a new instance for each test, so every test starts from a freshly loaded
		// main menu.
		Game.Start();
	}

	static void Play(params string[] commands) {
		foreach (string command in commands) Game.Command(command);
	}

	static GameObject Find(string name) { return GameObject.Find(name); }
	static GameObject[] Tagged(string tag) { return GameObject.FindGameObjectsWithTag(tag); }
	static Transform Ambulance { get { return Find("Ambulance").transform; } }
	/// <summary>
	/// The score label is the first thing GUILayout drew, in the form "Score:N".
	/// </summary>
	static string Score { get { return GUILayout.drawn[0]; } }
	static GameObject[] Wounds() { return Enumerable.Range(1, 18).Select(i => Find("Wound" + i)).ToArray(); }

	static void Near(Vector3 expected, Vector3 actual) {
		Assert.True(Vector3.Distance(expected, actual) < 1e-3f, expected + " != " + actual);
	}

	static void City() {
		Play("click Start", "run 1");
	}

	// Drives straight ahead until the ambulance meets the patient
	static void HitPatient() {
		Play("click Start", "run 1", "axis Vertical 1");
		// The loop stops on the frame time freezes, which marks the hit; the drive test shows 0.2
		// units a frame, so even the far spawn point at z 30 is reached well within 300 frames.
		for (int i = 0; i < 300 && Time.timeScale > 0f; i++) Engine.Frame();
	}

	static void Kill(int seed) {
		HitPatient();
		// Reseeding after the hit fixes the roll that E makes: seed 1 gives the high roll and seed
		// 2 the low one, as the two kill tests assume.
		Random.seed = seed;
		Play("key E", "run 1");
	}

	[Fact]
	public void StartLoadsTheCity() {
		City();
		Assert.Equal(1, Application.loadedLevel);
		Assert.NotNull(Find("Ambulance"));
	}

	[Fact]
	public void HowToPlayPanelAppearsAtItsSpot() {
		Play("click HowToPlay");
		Assert.Equal(Find("Spot").transform.position, Find("HowToPlayPanel(Clone)").transform.position);
	}

	[Fact]
	public void CloseLogsAndPushesThePanelAwayFromTheButton() {
		Play("click HowToPlay", "click Close", "run 5");
		Assert.Contains("aha", log.ToString());
		// The close button sits below the panel, so a panel pushed away from it ends up higher.
		Assert.True(Find("HowToPlayPanel(Clone)").transform.position.y > 1f);
	}

	[Fact]
	public void QuitEndsTheRun() {
		Play("click Quit");
		Assert.True(Engine.quit);
	}

	[Fact]
	public void AmbulanceDrivesAtItsSpeedAndTurnsAtItsRate() {
		City();
		Play("axis Vertical 1", "run 50");
		// Fifty frames at full throttle move the ambulance 10 units along +z, that is 0.2 units a
		// frame.
		Near(new Vector3(0f, 0f, 10f), Ambulance.position);
		Play("axis Vertical 0", "axis Horizontal 1", "run 45");
		// A 90-degree turn in 45 frames means 2 degrees a frame.
		Assert.Equal(90f, Ambulance.rotation.eulerAngles.y, 2);
	}

	[Fact]
	public void ScoreIsOnScreen() {
		City();
		Play("run 1");
		Assert.Equal(new[] { "Score:0" }, GUILayout.drawn);
	}

	[Fact]
	public void HittingThePatientShowsOneWoundAndFreezesTime() {
		HitPatient();
		Vector3 at = Ambulance.position;
		Play("run 10");
		Assert.Equal(0f, Time.timeScale);
		Assert.Single(Wounds(), w => w.renderer.enabled);
		// With the time scale at 0, the ten extra frames must not move the ambulance.
		Assert.Equal(at, Ambulance.position);
	}

	[Fact]
	public void TreatingTakesThePatientAboardAndTimeRunsAgain() {
		HitPatient();
		Play("key Q", "run 1");
		Assert.Equal(Find("Piilo").transform.position, Tagged("Patient").Single().transform.position);
		Assert.Equal(1f, Time.timeScale);
		Assert.DoesNotContain(Wounds(), w => w.renderer.enabled);
	}

	[Fact]
	public void NoNewPatientSpawnsWhileOneIsOnBoard() {
		HitPatient();
		Play("key Q", "run 1", "key Space", "run 5");
		Assert.Empty(Tagged("Patient"));
	}

	[Fact]
	public void DeliveringAtTheHospitalScoresAndANewPatientSpawns() {
		HitPatient();
		// At 0.2 units a frame, 250 frames cover 50 units, enough to carry the ambulance from the
		// patient to the hospital at z 50.
		Play("key Q", "run 250");
		Assert.Equal("Score:8999", Score);
		Assert.Contains("Here we go!", log.ToString());
		Assert.NotEqual(Find("Piilo").transform.position, Tagged("Patient").Single().transform.position);
	}

	[Fact]
	public void HospitalDoesNothingWithNoPatientOnBoard() {
		City();
		Play("run 1");
		// The ambulance is placed onto the hospital with no patient aboard, so neither a score nor
		// the message may follow.
		Ambulance.position = Find("Hospital").transform.position;
		Play("run 1");
		Assert.Equal("Score:0", Score);
		Assert.DoesNotContain("Here we go!", log.ToString());
	}

	// r in [10, 75) beat r01 in [0, 100): 100·r01 − r is added, and the patient goes 1.5 s later
	[Fact]
	public void KillingOnAHighRollScores() {
		Kill(1);
		int score = int.Parse(Score.Substring("Score:".Length));
		// Only some r in that range has to fit: if r is 40 and r01 is 30, then 3000 − 40 = 2960,
		// and 2960 + 40 = 3000 is a multiple of 100 whose quotient 30 is below 40.
		Assert.Contains(Enumerable.Range(10, 65), r => score + r >= 0 && (score + r) % 100 == 0 && (score + r) / 100 < r);
		Assert.Equal(1f, Time.timeScale);
		Assert.DoesNotContain(Wounds(), w => w.renderer.enabled);
		GameObject patient = Tagged("Patient").Single();
		// The killed patient must still be there after 70 frames of waiting and gone after 80.
		Play("run 70");
		Assert.Contains(patient, Engine.scene);
		Play("run 10");
		Assert.DoesNotContain(patient, Engine.scene);
	}

	[Fact]
	public void KillingOnALowRollEndsTheGame() {
		Kill(2);
		Assert.Equal(2, Application.loadedLevel);
	}

	[Fact]
	public void TreatAndKillKeysDoNothingWhileTimeRuns() {
		City();
		Play("run 2");
		GameObject patient = Tagged("Patient").Single();
		Vector3 at = patient.transform.position;
		// Eighty frames is longer than the wait after a kill, so a kill that wrongly went through
		// would already have removed the patient.
		Play("key Q", "run 1", "key E", "run 80");
		Assert.Equal(at, patient.transform.position);
		Assert.Contains(patient, Engine.scene);
		Assert.Equal("Score:0", Score);
	}

	[Fact]
	public void CitySpawnsAPatientPeopleAndACarEveryThreeSeconds() {
		City();
		Play("run 10");
		Transform patient = Tagged("Patient").Single().transform;
		// The two patient spawn points lie at z 15 and z 30.
		Assert.Contains(patient.position.z, new[] { 15f, 30f });
		Assert.NotEqual(Quaternion.identity, patient.rotation);
		Assert.Equal(10, Tagged("Person").Length);
		// Counting from the click, one car exists after 146 frames and a second one has appeared
		// by 156.
		Play("run 135");
		Assert.Single(Tagged("Car"));
		Play("run 10");
		Assert.Equal(2, Tagged("Car").Length);
	}

	[Fact]
	public void SpawningStopsAtFiveHundredPeopleAndSeventyCars() {
		City();
		Play("run 1");
		LevelManager spawner = Find("LevelManager").GetComponent<LevelManager>();
		// Together with what the city has already spawned, these copies fill up to the cap, so 200
		// more frames must add no one.
		for (int i = 0; i < 499; i++) Object.Instantiate(spawner.personPrefab, Vector3.zero, Quaternion.identity);
		// The cars are placed 10 units apart along z at x 200, away from the loop and from one
		// another.
		for (int i = 0; i < 69; i++) Object.Instantiate(spawner.carPrefab, new Vector3(200f, 0f, 10f * i), Quaternion.identity);
		Play("run 200");
		Assert.Equal(500, Tagged("Person").Length);
		Assert.Equal(70, Tagged("Car").Length);
	}

	[Fact]
	public void PatientHealthFallsAtItsConditionAndRunsOutIntoGameOver() {
		City();
		Play("run 51");
		Patient patient = Tagged("Patient").Single().GetComponent<Patient>();
		float condition = 150f - patient.health;
		// Health starts at 150 here, so a condition of 2.5 means 147.5 is left; the allowed drains
		// run from 1 to 4 in steps of 0.5.
		Assert.Contains(new[] { 1f, 1.5f, 2f, 2.5f, 3f, 3.5f, 4f }, c => System.Math.Abs(c - condition) < 1e-3f);
		// The bar is as wide as the share of health left times a third of the screen width.
		Assert.Equal(patient.health / 150f * Screen.width / 3, GUI.drawn.Single().width, 3);
		// A health this small runs out within the next frame.
		patient.health = 0.001f;
		Play("run 1");
		Assert.Equal(2, Application.loadedLevel);
	}

	[Fact]
	public void PatientHealthHoldsWhileTimeIsFrozen() {
		HitPatient();
		Patient patient = Tagged("Patient").Single().GetComponent<Patient>();
		float health = patient.health;
		Play("run 50");
		Assert.Equal(health, patient.health);
	}

	[Fact]
	public void GameOverContinuesOrGoesBackToTheMenu() {
		Engine.LoadLevel(2);
		Play("click Continue", "run 1");
		Assert.Equal(1, Application.loadedLevel);
		Engine.LoadLevel(2);
		Play("click Quit", "run 1");
		Assert.Equal(0, Application.loadedLevel);
		// "yay" and "jaj" are printed by the two game-over buttons.
		Assert.Contains("yay", log.ToString());
		Assert.Contains("jaj", log.ToString());
	}

	// Along +x on the loop's second side, then on round the last waypoint and back to the first
	[Fact]
	public void CarsGoRoundTheWaypointsAndWrapToTheFirst() {
		City();
		Play("run 2");
		GameObject car = Tagged("Car")[0];
		Vector3 first = Find("WP_Parent").transform.Find("0").position;
		// The car's x speed nears 10 only on the loop's second side; from there, the next loop
		// waits until the car is within 2 units of waypoint 0.
		for (int i = 0; i < 1000 && car.rigidbody.velocity.x < 9f; i++) Engine.Frame();
		for (int i = 0; i < 1500 && Vector3.Distance(first, car.transform.position) > 2f; i++) Engine.Frame();
		Assert.True(Vector3.Distance(first, car.transform.position) <= 2f);
	}

	[Fact]
	public void CarsSlowDownBehindANonWaypointColliderOnly() {
		City();
		Play("run 2");
		GameObject car = Tagged("Car")[0];
		Assert.Equal(10f, car.rigidbody.velocity.magnitude, 3);
		Transform hospital = Find("Hospital").transform;
		hospital.position = car.transform.position + new Vector3(0f, 0f, 10f);
		Play("run 1");
		// The gap is how far the hospital's near face lies ahead along the car's forward; with a
		// gap of 8 the car should slow to 10 × 8 / 20 = 4.
		float gap = (hospital.position.z - hospital.localScale.z / 2f - car.transform.position.z) / car.transform.forward.z;
		Assert.Equal(10f * gap / 20f, car.rigidbody.velocity.magnitude, 3);
		// The car looks along its own forward: here +x, on the loop's second side
		hospital.position = new Vector3(0f, 0f, 50f);
		for (int i = 0; i < 1000 && car.rigidbody.velocity.x < 9.9f; i++) Engine.Frame();
		// After the hospital is sent back to z 50, it is placed 10 units ahead along +x, where the
		// car now points.
		hospital.position = car.transform.position + new Vector3(10f, 0f, 0f);
		Play("run 1");
		gap = (hospital.position.x - hospital.localScale.x / 2f - car.transform.position.x) / car.transform.forward.x;
		Assert.Equal(10f * gap / 20f, car.rigidbody.velocity.magnitude, 3);
	}

	[Fact]
	public void NamedWaypointCarTakesTheNextWaypointAndLoops() {
		City();
		Play("run 3");
		trafficMovement car = Find("trafficMovement").GetComponent<trafficMovement>();
		Assert.Equal(1, car.currentwaypoint);
		// The traffic waypoints rise straight up, so after heading for waypoint 1 the object faces
		// +y.
		Near(Vector3.up, car.transform.forward);
		car.transform.position = Find("TrafficWaypoints").transform.Find("2").position;
		// Standing on the last waypoint, index 2, the next frame wraps back to index 0.
		car.currentwaypoint = 2;
		Play("run 1");
		Assert.Equal(0, car.currentwaypoint);
	}

	[Fact]
	public void PeopleGetARandomPushForwardOrBackEachStep() {
		City();
		Play("run 3");
		Rigidbody person = Tagged("Person")[0].rigidbody;
		float before = person.velocity.z;
		Play("run 1");
		float push = person.velocity.z - before;
		Assert.NotEqual(0f, push);
		// The push stays within two fixed steps' worth of z speed, and x speed stays zero.
		Assert.InRange(push, -2f * Time.fixedDeltaTime, 2f * Time.fixedDeltaTime);
		Assert.Equal(0f, person.velocity.x);
	}

	[Fact]
	public void EraserRemovesWhatEntersIt() {
		City();
		// At 0.2 units a frame, 150 frames backwards cover 30 units, enough to reach the eraser
		// centred at z -30.
		Play("axis Vertical -1", "run 150");
		Assert.Null(Find("Ambulance"));
	}

	[Fact]
	public void MiniMapBlipsStandAboveTheAmbulanceAndThePatientAndRenew() {
		City();
		Play("run 3");
		GameObject blip = GameObject.FindGameObjectWithTag("mapIcon2");
		// Each map blip floats 40 units above what it marks.
		Near(Ambulance.position + new Vector3(0f, 40f, 0f), blip.transform.position);
		Near(Tagged("Patient").Single().transform.position + new Vector3(0f, 40f, 0f), GameObject.FindGameObjectWithTag("mapIcon").transform.position);
		Play("run 20");
		// The same blip is still there 23 frames after the click, but it has been replaced by
		// frame 33.
		Assert.Same(blip, GameObject.FindGameObjectWithTag("mapIcon2"));
		Play("run 10");
		Assert.NotSame(blip, GameObject.FindGameObjectWithTag("mapIcon2"));
	}

	[Fact]
	public void FollowersKeepToTheAmbulance() {
		City();
		Play("axis Vertical 1", "axis Horizontal 1", "run 10");
		Vector3 at = Ambulance.position;
		// Each follower keeps its own offset and scale relative to the ambulance after ten frames
		// of driving and turning.
		Near(at + new Vector3(-1.7f, 0.5f, 1.9f), Find("PositionOffset").transform.position);
		Near(new Vector3(0.4f, 0.5f, 0.2f), Find("PositionOffset").transform.localScale);
		Near(at, Find("positionrestore").transform.position);
		Assert.Equal(Ambulance.rotation, Find("positionrestore").transform.rotation);
		Near(at + new Vector3(0f, 5f, 0f), Find("PositionAbove").transform.position);
		Near(new Vector3(3f, 3f, 0f), Find("PositionAbove").transform.localScale);
		Assert.Equal(120f, Find("rotator").transform.rotation.eulerAngles.y, 2);
	}

	[Fact]
	public void SpaceSkipsThePatient() {
		HitPatient();
		Play("key Space", "run 1");
		Assert.Empty(Tagged("Patient"));
		Assert.Equal(1f, Time.timeScale);
		Assert.DoesNotContain(Wounds(), w => w.renderer.enabled);
	}
}
