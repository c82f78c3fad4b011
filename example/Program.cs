// The start: plays the engine's part. It builds the scene named on the command line, holds each
// key that the command line names for the seconds it gives (one frame without), then runs five
// seconds more, and prints once a second the scene, the drone and the texts on the screen.
//   dotnet run --project example -- <scene 0|1|2> [key[:seconds]]...
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using UnityEngine;

public static class Program
{
	private static readonly HashSet<Collider> touching = new HashSet<Collider>();

	public static void Main(string[] args)
	{
		Scenes.Register();
		int scene = args.Length > 0 ? int.Parse(args[0]) : 0;
		if (scene == 2)
		{
			// The way into a level: the menu seeds the settings, and its level button picks the first start.
			Engine.Load(1);
			Engine.Frame();
			PlayerPrefs.SetInt("CurrentSelectLevel", 1);
		}
		Engine.Load(scene);
		foreach (string[] key in args.Skip(1).Select(a => a.Split(':')))
		{
			Input.held.Add(key[0]);
			Play(key.Length > 1 ? float.Parse(key[1], CultureInfo.InvariantCulture) : Time.fixedDeltaTime);
			Input.held.Remove(key[0]);
		}
		Play(5);
	}

	private static void Play(float seconds)
	{
		for (int i = (int)Math.Round(seconds / Time.fixedDeltaTime); i > 0; i--)
		{
			GameObject drone = GameObject.Find("Drone");
			Vector3 before = drone ? drone.transform.position : Vector3.zero;
			Engine.Frame();
			if (drone) Contacts(drone, before);
			if (Time.frameCount % 50 == 0) Print();
		}
	}

	/// <summary>
	/// The engine's contact pass for the drone, taken as a ball of half a unit: a trigger box gets
	/// OnTriggerEnter, OnTriggerStay and OnTriggerExit, sent to both sides; a solid box sends the
	/// drone OnCollisionEnter when first touched, and stops it where it was before the step.
	/// </summary>
	private static void Contacts(GameObject drone, Vector3 before)
	{
		Collider self = drone.GetComponent<Collider>();
		Rigidbody body = drone.GetComponent<Rigidbody>();
		Collider[] now = Physics.OverlapSphere(drone.transform.position, 0.5f).Where(c => c != self).ToArray();
		foreach (Collider other in touching.Union(now).ToArray())
		{
			bool inside = now.Contains(other), was = touching.Remove(other);
			if (inside) touching.Add(other);
			if (other.isTrigger)
			{
				string message = !inside ? "OnTriggerExit" : was ? "OnTriggerStay" : "OnTriggerEnter";
				drone.SendMessage(message, other, SendMessageOptions.DontRequireReceiver);
				if (other) other.SendMessage(message, self, SendMessageOptions.DontRequireReceiver);
				continue;
			}
			if (!inside) continue;
			if (!was)
			{
				var point = new ContactPoint { point = other.ClosestPointOnBounds(drone.transform.position) };
				drone.SendMessage("OnCollisionEnter", new Collision { collider = other, contacts = new[] { point } }, SendMessageOptions.DontRequireReceiver);
			}
			drone.transform.position = before;
			body.velocity = Vector3.zero;
		}
	}

	private static void Print()
	{
		string line = "scene " + Application.loadedLevel + FormattableString.Invariant($" t={Time.time:F0}");
		GameObject drone = GameObject.Find("Drone");
		if (drone)
			line += " drone " + drone.transform.position + FormattableString.Invariant($" battery {drone.GetComponent<FPSPlayerDrone>().hitPoints:F0}");
		foreach (GUIText text in Engine.Live<GUIText>().Where(t => t.enabled && t.text != ""))
			line += " | " + text.name + ": " + text.text;
		Console.WriteLine(line);
	}
}
