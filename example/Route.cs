// The placeholder route that Resources "CheckPoints/CheckPoint1".."25" load: one factory for all levels. Level has
// placed the active bus before it loads the route, so the route is laid out from the bus's place P and heading h:
// checkpoints straight ahead, the objects beside the route off to the sides, the ground under it all.
using UnityEngine;
using static Build;

static class Route
{
	static Vector3 f, r, up = Vector3.up;

	public static Object Load()
	{
		var bus = GameObject.FindGameObjectWithTag("Player").transform;
		float h = bus.eulerAngles.y;
		Quaternion heading = Quaternion.Euler(0, h, 0);
		f = heading * Vector3.forward;
		r = heading * Vector3.right;
		var male = Engine.Asset(() => Passenger(true));
		var female = Engine.Asset(() => Passenger(false));

		var root = Make("Route");
		root.transform.position = bus.position;

		// The route's children named "CheckPoint", in order: checkpoint, pick-up, checkpoint, drop-off.
		Box(Part(root, "CheckPoint", f * 20 + up * 2, heading), new Vector3(8, 4, 2), true);

		var take = Part(root, "CheckPoint", f * 50, heading, "TakePassenger");
		Stand(take, "TakePassenger");
		foreach (float ahead in new[] { 1f, 2.5f })
			Make("Spot", take, new Vector3(3.5f, 0, ahead)).AddComponent<GenerateCharacters>().Characters = new[] { male, female };

		Box(Part(root, "CheckPoint", f * 80 + up * 2, heading), new Vector3(8, 4, 2), true);

		var drop = Part(root, "CheckPoint", f * 110, heading, "OutPassenger");
		Stand(drop, "OutPassenger");
		drop.AddComponent<DropPassenger>().Out_PassengerNo = 2;
		for (int i = 0; i < 3; i++)
			Box(Make("DropPoint", drop, new Vector3(4, 0, -2 + 2 * i), (i + 1) + "P"), new Vector3(1, 2, 1), true);

		// The ground: its top exactly at the bus's height.
		Box(Part(root, "Ground", up * -0.5f, Quaternion.identity), new Vector3(400, 1, 400));

		// Beside the route, out of the way of a straight drive ahead.
		Pedestrian(root, true, r);
		Pedestrian(root, false, -r);

		var carPath = Part(root, "AICarPath", -f * 15 + up, heading);
		Make("Point", carPath, Vector3.zero);
		Make("Point", carPath, new Vector3(0, 0, -45));
		var car = Part(root, "AICar", -f * 15 + up, heading, "AI_Car");
		var carBody = car.AddComponent<Rigidbody>();
		carBody.isKinematic = true;
		Box(car, new Vector3(2, 2, 4));
		var ai = car.AddComponent<AI_Car>();
		ai.path = carPath.transform;
		ai.speed = 8;
		var zone = Part(root, "AICarStart", -f * 15 + up * 2, heading, "AI_Car_Pos");
		Box(zone, new Vector3(8, 4, 8), true);
		zone.AddComponent<TriggerAI>().AICAR = ai;

		Box(Part(root, "Pole", (f + r).normalized * 15 + up * 3, heading, "CityPolls"), new Vector3(0.5f, 6, 0.5f));
		Box(Part(root, "Building", (f - r).normalized * 20 + up * 5, heading, "City"), new Vector3(8, 10, 8));
		Box(Part(root, "Water", (r - f).normalized * 20 + up, heading, "Water"), new Vector3(8, 2, 8), true);
		Part(root, "Flag", f * 130, heading, "Flag");
		return root;
	}

	/// A child of the route at a world offset from P (the route root is unturned), turned to the bus's heading.
	static GameObject Part(GameObject root, string name, Vector3 offset, Quaternion turn, string tag = "Untagged")
	{
		var g = Make(name, root, offset, tag);
		g.transform.localRotation = turn;
		return g;
	}

	/// A stand's solid pad (top 0.05 above the ground, scaled by CheckScale) and its ST_Stand trigger.
	static void Stand(GameObject stand, string padTag)
	{
		var pad = Make("Pad", stand, Vector3.zero, padTag);
		Box(pad, new Vector3(10, 0.1f, 10));
		pad.AddComponent<CheckScale>();
		Box(Make("StandTrigger", stand, new Vector3(0, 2, 0), "ST_Stand"), new Vector3(6, 4, 12), true);
	}

	/// A pedestrian walking a path from 12 to 25 m out to one side; the path's own place is its first point.
	static void Pedestrian(GameObject root, bool male, Vector3 side)
	{
		string name = male ? "Male" : "Female";
		var path = Part(root, name + "Path", side * 12, Quaternion.identity);
		path.AddComponent<Resetpoints>();
		Make("Point", path, Vector3.zero);
		Make("Point", path, side * 13);

		var g = Part(root, name, side * 12, Quaternion.identity, male ? "Character_Male" : "Character_FeMale");
		var walk = Walker(g, male);
		walk.pathGroup = path.transform;
		walk.Current_Mode = CharacterWalking.Character_Mode.Walk;
		walk.distance = 0.5f;
		walk.speed = 2;
	}

	/// A passenger prefab that GenerateCharacters copies onto its spot.
	static GameObject Passenger(bool male)
	{
		var g = Make(male ? "Passenger_Male" : "Passenger_Female", null, default, "Character");
		Walker(g, male);
		return g;
	}

	static CharacterWalking Walker(GameObject g, bool male)
	{
		var walk = g.AddComponent<CharacterWalking>();
		walk.Male = male;
		g.AddComponent<Animation>();
		g.AddComponent<Rigidbody>();
		g.AddComponent<CapsuleCollider>().size = new Vector3(0.6f, 1.8f, 0.6f);
		var trigger = Make("Trigger", g, Vector3.zero);
		trigger.AddComponent<TriggerAICharacter>();
		Box(trigger, new Vector3(3, 2, 3), true);
		return walk;
	}
}
