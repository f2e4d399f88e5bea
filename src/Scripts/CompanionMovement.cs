/*
 * A BasicMovement subclass whose Start and Update bodies are empty.
 */
using UnityEngine;

public class CompanionMovement : BasicMovement
{
	void Start()
	{

	}

	void Update()
	{

	}
}
