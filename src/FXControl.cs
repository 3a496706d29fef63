using UnityEngine;
using System.Collections.Generic;


public class FXControl : MonoBehaviour
{

	List<ParticleSystem> _particles = new List<ParticleSystem> ();

	// Use this for initialization
	void Start ()
	{
		var p = GetComponent<ParticleSystem> ();

		if (p != null) {
			_particles.Add (p);
		}

		_particles.AddRange (GetComponentsInChildren<ParticleSystem> ());
	}

	// Update is called once per frame
	void Update ()
	{
		// The object is destroyed only when no collected system is alive. With no systems found,
		// that happens on the first Update.
		foreach (var p in _particles) {

			if (p.IsAlive ()) {
				return;
			}

		}
		Destroy (gameObject);


	}
}
