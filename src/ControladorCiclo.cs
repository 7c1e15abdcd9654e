/*
 * MonoBehaviour whose Start and Update hooks are empty, so it adds no behavior to its GameObject.
 */
using UnityEngine;

public class ControladorCiclo : MonoBehaviour
{
	private void Start()
	{
	}

	private void Update()
	{
	}
}
