using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class CameraShake : MonoBehaviour {

	private Transform m_Transform;
	private Vector3 LastPosition;
	private float m_ShakeLength;

	public void StartShake(float inShakeLength){
		// A shake still running is stopped first, so its rest position is kept.
		StopShake();
		m_ShakeLength = inShakeLength;
		m_Transform = transform;
		LastPosition = m_Transform.position;
		// Started by name, so it can be stopped by name.
		StartCoroutine("ShakeProcess");
	}

	private IEnumerator ShakeProcess(){
		while (true) {
			// Jumps up and down every 0.03 s, one full cycle per 0.06 s, until stopped.
			m_Transform.position = LastPosition + new Vector3(0, m_ShakeLength, 0);
			yield return new WaitForSeconds(.03f);
			m_Transform.position = LastPosition + new Vector3(0, -m_ShakeLength, 0);
			yield return new WaitForSeconds(.03f);
		}
	}

	public void StopShake(){
		StopCoroutine("ShakeProcess");
		// Guards against a stop with no shake running.
		if (m_Transform != null) {
			m_Transform.position = LastPosition;
			m_Transform = null;
		}
	}
}
