/*
 * Describes one game event as data: its kind, taken from the enum below, and the lines the guide
 * says; Resources.LoadAll fills these fields from a saved asset.
 */
using System.Collections.Generic;
using UnityEngine;

public enum GameEventType { Touch, Companion, OpenHUD, SelectTarget, ActionButton };

// One game event that the guide plays; saved under Resources/GameEvents
public class GameEvent : ScriptableObject
{
	public GameEventType eventType;
	[Tooltip("Said when the event begins")]
	public string introduction;
	[Tooltip("Said after the action button, when the event becomes active")]
	public string instructions;
	public string right;
	public string wrong;
	[Tooltip("The names of the objects that answer this event")]
	public List<string> acceptableInput = new List<string>();
}
