// The host's build of each level: the plain objects its scene would hold, every script wired through its public fields.
using UnityEngine;

public static class Levels {
	/// <summary>
	/// The index of each name is the level number it stands for, and Build maps 0 to the menu, 1 to
	/// the city and any other number to the game-over scene, so these three entries must keep this
	/// order.
	/// </summary>
	public static readonly string[] names = { "MainMenu", "City", "GameOver" };

	/// <summary>
	/// Any number other than 0 or 1, negative ones included, builds the game-over scene.
	/// </summary>
	public static void Build(int level) {
		if (level == 0) MainMenuScene();
		else if (level == 1) City();
		else GameOverScene();
	}

	/// <summary>
	/// Each object starts unparented at that world position with the given tag, or "Untagged" when
	/// none is passed.
	/// </summary>
	static GameObject Make(string name, float x, float y, float z, string tag = "Untagged") {
		var g = new GameObject(name) { tag = tag };
		g.transform.position = new Vector3(x, y, z);
		return g;
	}

	// A collider box of that size
	static GameObject Box(GameObject g, float x, float y, float z, bool trigger) {
		g.transform.localScale = new Vector3(x, y, z);
		// Hospital, eraser and waypoint boxes are built as triggers; patient, car and ambulance
		// are built as solid colliders.
		g.AddComponent<Collider>().isTrigger = trigger;
		return g;
	}

	// A parent with children "0", "1", … at the points
	static Transform Points(string name, params float[] xyz) {
		Transform parent = Make(name, 0f, 0f, 0f).transform;
		// The numbers are read three at a time, so Points("X", 0, 0, 15, 0, 0, 30) gives child "0"
		// at (0, 0, 15) and child "1" at (0, 0, 30); the loop below relies on these index names to
		// find each waypoint.
		for (int i = 0; i < xyz.Length; i += 3) Make((i / 3).ToString(), xyz[i], xyz[i + 1], xyz[i + 2]).transform.parent = parent;
		return parent;
	}

	static void MainMenuScene() {
		GameObject panel = Make("HowToPlayPanel", 0f, 0f, 0f);
		panel.AddComponent<Rigidbody>();
		GameObject close = Make("Close", 0f, -2f, 0f);
		close.transform.parent = panel.transform;
		close.AddComponent<Rigidbody>();
		MainMenu closeButton = close.AddComponent<MainMenu>();
		closeButton.isClose = true;
		closeButton.htp = panel;
		// The close button is parented and wired to the panel before the panel goes to
		// Engine.Prefab, so the button is part of what Prefab receives.
		Engine.Prefab(panel);
		Make("Start", 0f, 2f, 0f).AddComponent<MainMenu>().isStart = true;
		MainMenu howToPlay = Make("HowToPlay", 0f, 0f, 0f).AddComponent<MainMenu>();
		howToPlay.isHTP = true;
		howToPlay.htp = panel;
		// The tests expect the cloned panel to appear at this spot's position.
		howToPlay.pos = Make("Spot", 0f, 0f, 5f);
		Make("Quit", 0f, -2f, 0f).AddComponent<MainMenu>().isQuit = true;
	}

	// The patient spawn points, then the hospital, lie straight ahead of the ambulance
	static void City() {
		GameObject manager = Make("LevelManager", 0f, 0f, 0f);
		LevelManager spawner = manager.AddComponent<LevelManager>();
		GameObject patient = Box(Make("Patient", 0f, 0f, 0f, "Patient"), 1f, 2f, 1f, false);
		patient.AddComponent<Patient>();
		spawner.patientPrefab = Engine.Prefab(patient);
		GameObject car = Box(Make("Car", 0f, 0f, 0f, "Car"), 2f, 1f, 4f, false);
		car.AddComponent<AI_Movement>();
		spawner.carPrefab = Engine.Prefab(car);
		GameObject person = Make("Person", 0f, 0f, 0f, "Person");
		person.AddComponent<Rigidbody>();
		person.AddComponent<PersonController>();
		spawner.personPrefab = Engine.Prefab(person);
		spawner.patientSpawnpointParent = Points("PatientSpawnpoints", 0f, 0f, 15f, 0f, 0f, 30f);
		// The car spawn points lie below the loop, whose corners sit at z -20 and z 20.
		spawner.carSpawnpointParent = Points("CarSpawnpoints", 80f, 0f, -40f, 120f, 0f, -40f);
		spawner.personSpawnpointParent = Points("PersonSpawnpoints", -20f, 0f, 0f, -20f, 0f, 20f, -20f, 0f, 40f);

		// The cars' loop
		Transform loop = Points("WP_Parent", 80f, 0f, -20f, 80f, 0f, 20f, 120f, 0f, 20f, 120f, 0f, -20f);
		// The corners run (80, -20), (80, 20), (120, 20), (120, -20), so the second side heads
		// along +x; each corner gets the "WP" tag, which the tests use to tell waypoints from
		// other colliders.
		loop.gameObject.tag = "WP_Parent";
		// Finding the children by their index names works only because Points named them "0", "1"
		// and so on.
		for (int i = 0; i < loop.childCount; i++) Box(loop.Find(i.ToString()).gameObject, 4f, 4f, 4f, true).tag = "WP";

		GameObject ambulance = Box(Make("Ambulance", 0f, 0f, 0f, "Player"), 2f, 2f, 4f, false);
		Ambulance driver = ambulance.AddComponent<Ambulance>();
		driver.LevelManager = manager;
		// Placed 1000 units below the level; the treat test expects the patient to end up at this
		// object's position.
		driver.Piilo = Make("Piilo", 0f, -1000f, 0f).transform;
		PatientSkipper skipper = Make("PatientSkipper", 0f, 0f, 0f).AddComponent<PatientSkipper>();
		for (int i = 1; i <= 18; i++) {
			GameObject wound = Make("Wound" + i, 0f, 1.5f, 0f, "Wound");
			wound.transform.parent = ambulance.transform;
			wound.AddComponent<Renderer>().enabled = false;
			// Both scripts get the same eighteen hidden objects through public fields named
			// Wounds_Renderer1 to Wounds_Renderer18; if either class lacks one of those fields,
			// GetField returns null and SetValue throws.
			typeof(Ambulance).GetField("Wounds_Renderer" + i).SetValue(driver, wound);
			typeof(PatientSkipper).GetField("Wounds_Renderer" + i).SetValue(skipper, wound);
		}
		Box(Make("Hospital", 0f, 0f, 50f, "Hospital"), 8f, 4f, 4f, true);
		// The eraser lies behind the ambulance's start, so driving backwards for long enough runs
		// the ambulance into it.
		Box(Make("Eraser", 0f, 0f, -30f), 8f, 4f, 4f, true).AddComponent<EraserScript>();

		miniMap map = Make("miniMap", 0f, 0f, 0f).AddComponent<miniMap>();
		map.mapIconPrefab = Engine.Prefab(Make("mapIcon", 0f, 0f, 0f, "mapIcon"));
		map.mapIcon2Prefab = Engine.Prefab(Make("mapIcon2", 0f, 0f, 0f, "mapIcon2"));
		// These waypoints are stacked up the y axis at x -100, so the object that follows them
		// faces straight up.
		Make("trafficMovement", -100f, 0f, 0f).AddComponent<trafficMovement>().waypointObject = Points("TrafficWaypoints", -100f, 0f, 0f, -100f, 0.5f, 0f, -100f, 1f, 0f).gameObject;
		// This object and the next two each get the ambulance through a field of their own.
		Make("PositionOffset", 0f, 0f, 0f).AddComponent<PositionOffset>().getpossu = ambulance;
		Make("positionrestore", 0f, 0f, 0f).AddComponent<positionrestore>().orig_pos = ambulance;
		Make("PositionAbove", 0f, 0f, 0f).AddComponent<PositionAbove>().lkasjd = ambulance;
		Make("rotator", 0f, 3f, 0f).AddComponent<rotator>();
		Make("showscript", 0f, 0f, 0f).AddComponent<showscript>();
	}

	static void GameOverScene() {
		Make("Continue", 0f, 1f, 0f).AddComponent<GameOver>().isContinue = true;
		Make("Quit", 0f, -1f, 0f).AddComponent<GameOver>().isQuit = true;
	}
}
